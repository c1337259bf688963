/*
 * Drives a game-over panel: Animator triggers fade it in and out, a continue price is stored and
 * shown on two text labels, and one of three child layouts is made active. Awake must run before
 * Show or Hide, since both use the cached Animator.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOver : MonoBehaviour {
    [SerializeField] Text mContinueButtonPrice;
    [SerializeField] Text mContinueButtonPrice2;
    Animator mAnimator;
    /// <summary>
    /// The price is kept as an int so GetContinuePrice returns the value last set, apart from the
    /// label text.
    /// </summary>
    int mContinuePrice;

    public enum LAYOUT{
        CONTINUE_MAINMENU,
        MAINMENU,
        CONTINUE_RESULT
    }

    void Awake()
    {
        mAnimator = GetComponent<Animator>();
    }

    public void Show()
    {
        mAnimator.SetTrigger("FadeIn");
    }

    public void Hide()
    {
        mAnimator.SetTrigger("FadeOut");
    }

    public void SetContinuePrice(int price)
    {
        mContinuePrice = price;
        mContinueButtonPrice.text = mContinuePrice + "";
        mContinueButtonPrice2.text = mContinuePrice + "";
    }

    public int GetContinuePrice()
    {
        return mContinuePrice;
    }

    public void SetLayout(LAYOUT layout)
    {
        // All three layouts are turned off first so only the chosen one remains active after the
        // switch.
        GameProcess.GetTransformInChildren(gameObject, "Continue MainMenu").gameObject.SetActive(false);
        GameProcess.GetTransformInChildren(gameObject, "MainMenu").gameObject.SetActive(false);
        GameProcess.GetTransformInChildren(gameObject, "Continue Result").gameObject.SetActive(false);
        switch (layout)
        {
            case LAYOUT.CONTINUE_MAINMENU :
                GameProcess.GetTransformInChildren(gameObject, "Continue MainMenu").gameObject.SetActive(true);
                break;
            case LAYOUT.MAINMENU :
                GameProcess.GetTransformInChildren(gameObject, "MainMenu").gameObject.SetActive(true);
                break;
            case LAYOUT.CONTINUE_RESULT:
                GameProcess.GetTransformInChildren(gameObject, "Continue Result").gameObject.SetActive(true);
                break;
        }
    }
}
