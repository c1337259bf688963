/*
 * Puts a sprite on this object's Image that is built from the whole main background texture, with
 * its pivot at the centre.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoreGameBGManager : MonoBehaviour
{
    public void SetMoreGame()
    {
        var rect = new Rect(0, 0, MoreGameManager.Instance.mainBGTexture.width, MoreGameManager.Instance.mainBGTexture.height);

        GetComponent<Image>().sprite = Sprite.Create(MoreGameManager.Instance.mainBGTexture, rect, new Vector2(0.5f, 0.5f));
    }
}
