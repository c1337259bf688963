using UnityEngine;
using UnityEngine.UI;

public class GDPRManager : MonoBehaviour
{
    [SerializeField]
    private GameObject GDPR_Notice;

    [SerializeField]
    private GameObject GDPR_Read;

    [SerializeField]
    private GameObject GDPR_ReadDisagree;

    public delegate void OnPopupWindowClose();
    public delegate void OnWindowClose();

    private OnPopupWindowClose mPopupCallback;
    private OnWindowClose mCallback;

    public void SetPopupWindowClose(OnPopupWindowClose callback)
    {
        mPopupCallback = callback;
    }

    public void ShowGDPRRead(OnWindowClose callback)
    {
        GDPR_Read.SetActive(true);
        GDPR_Notice.SetActive(false);
        GDPR_ReadDisagree.SetActive(false);

        GameObject closeButton = MainHandlerMgr.GetTransformInChildren(GDPR_Read, "CloseButton").gameObject;

        if (Application.platform == RuntimePlatform.WindowsEditor)
            closeButton.SetActive(true);
        else
            closeButton.SetActive(false);

        #if UNITY_ANDROID
        closeButton.SetActive(true);
        #endif

        mCallback = callback;
    }

    public void ShowGDPRReadDisagree(OnWindowClose callback)
    {
        GDPR_Read.SetActive(false);
        GDPR_Notice.SetActive(false);
        GDPR_ReadDisagree.SetActive(true);

        GameObject closeButton = MainHandlerMgr.GetTransformInChildren(GDPR_ReadDisagree, "CloseButton").gameObject;

        if (Application.platform == RuntimePlatform.WindowsEditor)
            closeButton.SetActive(true);
        else
            closeButton.SetActive(false);
        #if UNITY_ANDROID
        closeButton.SetActive(true);
        #endif

        mCallback = callback;
    }

    public void ShowGDPRNotice()
    {
        GDPR_Read.SetActive(false);
        GDPR_Notice.SetActive(true);
        GDPR_ReadDisagree.SetActive(false);
    }

    public void OnReadAndAgreeButtonClick()
    {
        VelrovoSave.saveFile(VelrovoSave.INDEX.AGREE_GDPR, true);

        if (mPopupCallback != null)
        {
            mPopupCallback();
        }

        if (mCallback != null)
        {
            mCallback();
        }
    }
    public void OnDisagreeButtonClick()
    {
        ShowGDPRNotice();
    }

    public void OnYesButtonClick()
    {
        VelrovoSave.saveFile(VelrovoSave.INDEX.AGREE_GDPR, false);

        if (mPopupCallback != null)
        {
            mPopupCallback();
        }

        if (mCallback != null)
        {
            mCallback();
        }

        Application.Quit();
    }
    public void OnNoButtonClick()
    {
        ShowGDPRReadDisagree(mCallback);
    }

    public void OnLearnMoreButtonClick()
    {
        Application.OpenURL("http://gdpr.publisher.example:33364/GdprServer/aosdesc.html");
    }

    public void OnGDPRReadCloseButton()
    {
        Application.Quit();
    }

    public void OnGDPRReadDisagreeCloseButton()
    {
        if (mPopupCallback != null)
        {
            mPopupCallback();
        }

        if (mCallback != null)
        {
            mCallback();
        }
    }


}
