/*
 * Shows a card level-up: the two source cards appear in the upper and side slots, and a third
 * card's level climbs as an exp bar fills toward the result card's total exp. startEvent sets up
 * every view and the exp range. Update then calls stepExpBar once per frame while the bar is
 * active, until the drawn exp reaches the target. SetClose stores a callback that the OK button
 * invokes after playing its sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class CardLevelUpEventMgr : MonoBehaviour
{
    [SerializeField]
    Text Card1Explain = null;
    [SerializeField]
    Text Card2Explain = null;
    public delegate void OnWindowClose();
    OnWindowClose mCallback;


    GameObject mExpBar;
    int iDrawExp;
    int iDestExp;
    int iExpUnit;
    CardDataUnit mDestCardData;
    GameObject mDestCard;
    public void SetClose(OnWindowClose callback)
    {
        mCallback = callback;
    }
    public void OnOKButtonClick()
    {
        GlobalData.getOptionData().playEffect(MenuSound.SOUND.SOUND_SELECT);
        if (mCallback != null)
        {
            mCallback();
        }
    }

    public void startEvent(CardDataUnit lottery_card, CardDataUnit have_card, CardDataUnit levelup_card)
    {

        // If the drawn card outranks the held card (higher class level, or the same class with a
        // higher level), the two are swapped. The higher card therefore always becomes have_card,
        // whose id and exp drive the animated card.
        if (lottery_card.getClassLevel() > have_card.getClassLevel() ||
            (lottery_card.getClassLevel() == have_card.getClassLevel() &&
            lottery_card.getLevel() > have_card.getLevel()))
        {
            CardDataUnit temp_card = lottery_card;
            lottery_card = have_card;
            have_card = temp_card;
        }

        CardMgr card1 = MainHandlerMgr.GetTransformInChildren(this.gameObject, "Card1").gameObject.GetComponent<CardMgr>();
        card1.UpdateContent(lottery_card.getCardID(), lottery_card.getClassLevel(), lottery_card.getLevel());
        CardMgr card_left = MainHandlerMgr.GetTransformInChildren(this.gameObject, "LeftCard").gameObject.GetComponent<CardMgr>();
        card_left.UpdateContent(lottery_card.getCardID(), lottery_card.getClassLevel(), lottery_card.getLevel());

        CardMgr card2 = MainHandlerMgr.GetTransformInChildren(this.gameObject, "Card2").gameObject.GetComponent<CardMgr>();
        card2.UpdateContent(have_card.getCardID(), have_card.getClassLevel(), have_card.getLevel());
        CardMgr card_right = MainHandlerMgr.GetTransformInChildren(this.gameObject, "RightCard").gameObject.GetComponent<CardMgr>();
        card_right.UpdateContent(have_card.getCardID(), have_card.getClassLevel(), have_card.getLevel());

        iDrawExp = have_card.getTotalExp();
        iDestExp = levelup_card.getTotalExp();
        // The per-frame step is a twentieth of the exp gap, capped at 20. For example, a gap of
        // 100 gives a step of 5, and a gap of 1000 is capped at 20.
        iExpUnit = Mathf.Min((iDestExp - iDrawExp) / 20, 20);

        // The animated card starts from have_card's total exp with class level 0. stepExpBar reads
        // its class level and level back after each setTotalExp.
        mDestCardData = new CardDataUnit(have_card.getCardID(), 0, iDrawExp);

        mExpBar = MainHandlerMgr.GetTransformInChildren(this.gameObject, "ExpBar").gameObject;
        mExpBar.GetComponent<ExpBarMgr>().updateBar(mDestCardData);

        mDestCard = MainHandlerMgr.GetTransformInChildren(this.gameObject, "Card3").gameObject;
        mDestCard.GetComponent<CardMgr>().UpdateContent(mDestCardData.getCardID(), mDestCardData.getClassLevel(), mDestCardData.getLevel());

        // Only the first explanation is filled here. Card2Explain follows the animated card inside
        // stepExpBar.
        if(Card1Explain != null)
        {
            Card1Explain.text = MenuString.getCardText(have_card.getCardID(), have_card.getClassLevel(), have_card.getLevel());
        }
    }



    private void stepExpBar()
    {
        // The class level is captured before the exp changes so a class change can be detected. On
        // a change the whole card is redrawn; otherwise only its level is updated.
        int classLevel = mDestCardData.getClassLevel();
        iDrawExp += iExpUnit;
        // The clamp makes the last step land exactly on iDestExp, which also stops Update from
        // stepping again.
        if (iDrawExp > iDestExp)
        {
            iDrawExp = iDestExp;
        }
        mDestCardData.setTotalExp(iDrawExp);
        mExpBar.GetComponent<ExpBarMgr>().updateBar(mDestCardData);

        if (classLevel != mDestCardData.getClassLevel())
        {
            mDestCard.GetComponent<CardMgr>().UpdateContent(mDestCardData.getCardID(), mDestCardData.getClassLevel(), mDestCardData.getLevel());
        }
        else
        {
            mDestCard.GetComponent<CardMgr>().setLevel(mDestCardData.getLevel());
        }

        if(Card2Explain != null)
        {
            Card2Explain.text = MenuString.getCardText(mDestCardData.getCardID(), mDestCardData.getClassLevel(), mDestCardData.getLevel());
        }

    }

    void Update()
    {
        // mExpBar stays null until startEvent runs, so nothing animates before then.
        if (mExpBar != null && mExpBar.activeSelf)
        {
            if (iDrawExp < iDestExp)
            {
                stepExpBar();
            }
        }
    }
}
