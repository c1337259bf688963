/*
 * Shows one package in the more-games grid. It uses the shared back sprite and the package's own
 * icon texture. When the package's app is reported as installed, it also shows a got-it badge and
 * a dark overlay. A click opens the store page for the package id.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoreGameIcon : MonoBehaviour
{
	[SerializeField]
	private Image BackImage;

	[SerializeField]
	private Image IconImage;

	[SerializeField]
	private Image GotItImage;

    [SerializeField]
    private Image IconDark;

	private MoreGamePackage moreGamePackage;

	public void SetItem(MoreGamePackage moreGamePackage)
    {
		this.moreGamePackage = moreGamePackage;

		var rect = new Rect(0, 0, MoreGameManager.Instance.itemBackBGTexture.width, MoreGameManager.Instance.itemBackBGTexture.height);

		BackImage.sprite = Sprite.Create(MoreGameManager.Instance.itemBackBGTexture, rect, new Vector2(0.5f, 0.5f));

		rect = new Rect(0, 0, moreGamePackage.itemBGTexture.width, moreGamePackage.itemBGTexture.height);

		IconImage.sprite = Sprite.Create(moreGamePackage.itemBGTexture, rect, new Vector2(0.5f, 0.5f));

		// The installed check is made twice, here for the badge and below for the overlay. Both
		// states come from the same query.
		if (PlatformToolsManager.Instance.IsAppInstalled(moreGamePackage.aosPackage))
        {
			GotItImage.gameObject.SetActive(true);

			rect = new Rect(0, 0, MoreGameManager.Instance.gotItTexture.width, MoreGameManager.Instance.gotItTexture.height);

			GotItImage.sprite = Sprite.Create(MoreGameManager.Instance.gotItTexture, rect, new Vector2(0.5f, 0.5f));
		}
        else
        {
			GotItImage.gameObject.SetActive(false);
		}

        IconDark.gameObject.SetActive(PlatformToolsManager.Instance.IsAppInstalled(moreGamePackage.aosPackage));
    }

    public void OnIconClick()
    {
        Log.Print("OnIconClick() AAAAAAAAA");
        Application.OpenURL("market://details?id=" + moreGamePackage.aosPackage);

    }
}
