/*
 * Fills a more-games panel. It builds the three button sprites from the shared textures, picks up
 * to twelve distinct random packages and creates an icon prefab under GameIcons for each one.
 * Close and start both run the stored callback.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoreGameContainer : MonoBehaviour
{
	[SerializeField]
	private Image CloseButtonImage;

	[SerializeField]
	private Image MoreButtonImage;

	[SerializeField]
	private Image StartButtonImage;

	[SerializeField]
	private GameObject GameIcons;

	public delegate void OnWindowClose();
	private OnWindowClose mCallback;

    public void SetMoreGame(OnWindowClose callback)
    {
		mCallback = callback;

		var rect = new Rect(0, 0, MoreGameManager.Instance.closeBGTexture.width, MoreGameManager.Instance.closeBGTexture.height);
		CloseButtonImage.sprite = Sprite.Create(MoreGameManager.Instance.closeBGTexture, rect, new Vector2(0.5f, 0.5f));

		rect = new Rect(0, 0, MoreGameManager.Instance.moreBGTexture.width, MoreGameManager.Instance.moreBGTexture.height);
		MoreButtonImage.sprite = Sprite.Create(MoreGameManager.Instance.moreBGTexture, rect, new Vector2(0.5f, 0.5f));

		rect = new Rect(0, 0, MoreGameManager.Instance.startBGTexture.width, MoreGameManager.Instance.startBGTexture.height);
		StartButtonImage.sprite = Sprite.Create(MoreGameManager.Instance.startBGTexture, rect, new Vector2(0.5f, 0.5f));
		
		int[] rands;

		// The number of slots is capped at 12. With 5 packages there are 5 slots, and with 0
		// packages there are none, so no icons are made.
		if (MoreGameManager.Instance.moreGamePackages.Count >= 12)
		{
			rands = new int[12];
		}
		else
		{
			rands = new int[MoreGameManager.Instance.moreGamePackages.Count];
		}

		for (int i = 0 ; i < rands.Length ; i++)
        {
			// This is rejection sampling. Earlier slots always hold distinct values, so a new draw
			// can match at most one of them. A match runs i-- once, and the outer loop then
			// redraws the same slot.
			rands[i] = Random.Range(0, MoreGameManager.Instance.moreGamePackages.Count);

            for(int j = 0 ; j < i ; j++)
            {
				if (rands[i] == rands[j])
				{
					i--;
				}
			}
		}

		for (int i = 0 ; i < rands.Length ; i++)
        {
			// The prefab is loaded on each pass, and each instance gets its own package from the
			// chosen indices.
			UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Velrovo/MoreGameIcon") as GameObject, GameIcons.transform).GetComponent<MoreGameIcon>().SetItem(MoreGameManager.Instance.moreGamePackages[rands[i]]);

		}
	}

	public void OnCloseButtonClick()
	{
		// The flag is set before the callback runs, so the callback already sees it as true.
		VelrovoCommon.isFirstShowMoreGame = true;

        if (mCallback != null)
		{
			mCallback();
        }
    }

    public void OnStartButtonClick()
    {
		OnCloseButtonClick();
	}

    public void OnMoreButtonClick()
    {
		PlatformToolsManager.Instance.OpenMoregame();
    }

	public void destory()
	{
		Destroy(gameObject);
	}
}
