/*
 * Shows the player's grade result after a match. On open it reads the current and previous grade
 * from PersonCenterModule, animates the change, and closes itself after six seconds or when the
 * mask is clicked. UpdateView chooses the animation: a text star-count panel for high star counts,
 * or the seven-slot star row with icon tweens run by PlayNoGradeChange and PlayGradeChange. The
 * start and end fields set by ShowStarAndBgNum decide which slots are visible, and delayed timer
 * callbacks read them later. Closing hands off to the MVP view or the fight result view.
 */
using Com.Data;
using UnityEngine;
using System.Collections.Generic;
using DORVOZA.Common;

/***
 *	新玩法等级评定界面
 */
public class FightGradeView : BaseView<FightGradeView>
{
    /// <summary>
    /// Number of star slots in the prefab, looked up as ImgStar0..ImgStar6 and
    /// ImgStarBg0..ImgStarBg6 in Init.
    /// </summary>
    const int MAX_STARSHOW = 7;
    // 界面组件
    private UILabel m_lblTitle;
    private UILabel m_lblGrade;
    private UISprite m_spGradeBg;
    private UISprite m_spGradeIcon;
    private TweenAlpha m_twaIcon;
    private TweenScale m_twsIcon;
    private GameObject m_goStarBg;
    private GameObject m_goStarFg;
    private GameObject m_goStarMore;
    private TweenPosition m_tpMoreStar;
    private UILabel m_lblMoreStar0;
    private UILabel m_lblMoreStar1;
    private UILabel m_lblMoreStar2;
    private GameObject m_goFx;
    /// <summary>
    /// Parallel lists indexed by star slot: entry i of each list refers to slot i, so all five are
    /// filled together in Init and cleared together in Destory.
    /// </summary>
    private List<GameObject> starBgList = new List<GameObject>();
    private List<GameObject> starFgList = new List<GameObject>();
    private List<TweenAlpha> starFgTwaList = new List<TweenAlpha>();
    private List<TweenPosition> starFgTwpList = new List<TweenPosition>();
    private List<TweenScale> starFgTwsList = new List<TweenScale>();
    // 临时变量
    private int grade = 1;      // 实际当前等级
    private int lastGrade = 0;  // 上一等级
    /// <summary>
    /// Handle of the auto-close timer, kept so that a click or a reopen can cancel it before
    /// another is added.
    /// </summary>
    private uint timerClose = uint.MaxValue; // 定时关闭界面定时器
    /// <summary>
    /// First and last visible star slot, rewritten by ShowStarAndBgNum; for example, start 1 and
    /// end 5 show the middle five of seven slots.
    /// </summary>
    private int start = 0;		// 界面星星开始下标
    private int end = MAX_STARSHOW - 1;			// 界面星星结束下标
    // Getters//
    public override string prefabName
    {
        get
        {
            return "FightGradeView";
        }
    }
    public override bool isFullUI
    {
        get
        {
            return false;
        }
    }
    /// <summary>
    /// 背景可否使用用颜色填充
    /// </summary>
    public override bool isNeedShowBg
    {
        get
        {
            return true;
        }
    }
    public override ViewType viewType
    {
        get
        {
            return ViewType.NormalView;
        }
    }
    public override ViewLayer layerType
    {
        get
        {
            return ViewLayer.UI2;
        }
    }
    // Handlers//

    protected override void Init()
    {
        // 界面组件
        FindComponent<Button>("FightGradeViewMask").onClick += ClickClose;
        m_lblTitle = FindComponent<UILabel>("FightGradeViewTitle");
        m_lblGrade = FindComponent<UILabel>("GradeName");
        m_spGradeBg = FindComponent<UISprite>("GradeIconBg");
        m_spGradeIcon = FindComponent<UISprite>("GradeIcon");
        m_twaIcon = FindComponent<TweenAlpha>("GradeIcon");
        m_twsIcon = FindComponent<TweenScale>("GradeIcon");
        m_goStarBg = FindTransform("GoStarBgList").gameObject;
        m_goStarFg = FindTransform("GoStarList").gameObject;
        // Adds one entry per slot to every star list and hides each foreground star until a grade
        // is drawn.
        for (int i = 0; i < MAX_STARSHOW; i++)
        {
            starFgList.Add(FindTransform("ImgStar" + i).gameObject);
            starBgList.Add(FindTransform("ImgStarBg" + i).gameObject);
            starFgTwaList.Add(FindComponent<TweenAlpha>("ImgStar" + i));
            starFgTwpList.Add(FindComponent<TweenPosition>("ImgStar" + i));
            starFgTwsList.Add(FindComponent<TweenScale>("ImgStar" + i));
            starFgList[i].SetActive(false);
        }
        m_goStarMore = FindTransform("GoMoreStar").gameObject;
        m_tpMoreStar = FindComponent<TweenPosition>("GoMoreStarTween");
        m_lblMoreStar0 = FindComponent<UILabel>("LblMoreStar0");
        m_lblMoreStar1 = FindComponent<UILabel>("LblMoreStar1");
        m_lblMoreStar2 = FindComponent<UILabel>("LblMoreStar2");
        // The effect object starts hidden on the UIModel layer; PlayGradeChange turns it on when
        // the new tier appears.
        m_goFx = FindTransform("GoFx").gameObject;
        m_goFx.SetActive(false);
        UIUtils.SetLayer(m_goFx, ViewLayer.UIModel);
    }

    public override void Destory()
    {
        base.Destory();
        // Emptying the lists makes ShowStarBgNeed, ShowStarNeed and their pending star callbacks
        // return early if they run after teardown.
        starBgList.Clear();
        starFgList.Clear();
        starFgTwaList.Clear();
        starFgTwpList.Clear();
        starFgTwsList.Clear();
    }

    protected override void HanderAfterOpenView()
    {
        base.HanderAfterOpenView();
        // grade is the current grade star value and lastGrade the value before the match;
        // UpdateView compares the two.
        grade = Singleton<PersonCenterModule>.Instance.myPcData.gradeStar;
        lastGrade = PersonCenterModule.Instance.GetPersonGradeStarLast();
        UpdateView();
        // Cancels any earlier close timer before adding a new one, so each opening has a single
        // six-second auto close pending.
        TimerHeap.DelTimer(timerClose);
        timerClose = TimerHeap.AddTimer(6000, 0, CloseDo);
    }

    protected override void HanderBeforeCloseView()
    {
        base.HanderBeforeCloseView();
    }
    // Methods//
    void ClickClose(GameObject go)
    {
        TimerHeap.DelTimer(timerClose);
        CloseDo();
    }
    /// <summary>
    /// Used by both the click and the timer: closes this view, then opens MvpView when mvpNum is
    /// above zero and otherwise the fight result view.
    /// </summary>
    void CloseDo()
    {
        CloseView();
        if (PersonCenterModule.Instance.mvpNum > 0)
        {
            MvpView.Instance.OpenView();
        }
        else
        {
            Singleton<FightModeManager>.Instance.OpenResultView();
        }
    }
    /// <summary>
    /// 更新界面显示
    /// </summary>
    public void UpdateView()
    {
        #region 等级评定
        // curGradeId is the tier of the new grade and nextGradeId the tier of the old one; further
        // down they decide between the same-tier and the tier-change animation. The label starts
        // on the old grade name, and whichever animation runs switches it to the new one.
        int curGradeId = TGrade.GetGradeId(grade);
        int nextGradeId = TGrade.GetGradeId(lastGrade);
        m_lblGrade.text = TGrade.GetGradeName(lastGrade);
        // Equal grades fall into the else branch and so get the drop title.
        if (grade > lastGrade)	// 等级晋升
        {
            m_lblTitle.text = TLanguage.GetContent(241003);
            // 跨级了
            if (TGrade.GetGradeStar(grade) > 7)
            {
                // A new grade above 7 stars cannot fit in the row, so the row is hidden. The panel
                // shows the new and old counts as text, slides up at one second and swaps the
                // label at two seconds.
                PlayLastGrade();
                m_goStarBg.SetActive(false);
                m_goStarFg.SetActive(false);
                m_goStarMore.SetActive(true);
                m_lblMoreStar0.text = TLanguage.GetContent(240218, TGrade.GetGradeStar(grade));
                m_lblMoreStar1.text = TLanguage.GetContent(240218, TGrade.GetGradeStar(lastGrade));
                m_lblMoreStar2.text = "";
                m_tpMoreStar.to = new Vector3(0, -30, 0);
                TimerHeap.AddTimer(1000, 0, () =>
                {
                    // Timer callbacks can fire after the view is gone; a null gameObject or
                    // component makes them do nothing.
                    if (gameObject == null || m_tpMoreStar == null)
                        return;
                    m_tpMoreStar.Replay(true);
                });
                TimerHeap.AddTimer(2000, 0, () =>
                {
                    if (gameObject == null || m_lblGrade == null)
                        return;
                    m_lblMoreStar1.text = "";
                    m_lblGrade.text = TGrade.GetGradeName(grade);
                });
                return;
            }
        }
        else    // 等级下降
        {
            m_lblTitle.text = TLanguage.GetContent(241004);
            // 跨级下降
            if (TGrade.GetGradeStar(lastGrade) > 8)
            {
                // For a drop from more than 8 stars, the text panel slides down once immediately
                // and again at one second, showing the old and new counts.
                PlayLastGrade();
                m_goStarBg.SetActive(false);
                m_goStarFg.SetActive(false);
                m_goStarMore.SetActive(true);
                m_lblMoreStar0.text = "";
                m_lblMoreStar1.text = TLanguage.GetContent(240218, TGrade.GetGradeStar(lastGrade));
                m_lblMoreStar2.text = TLanguage.GetContent(240218, TGrade.GetGradeStar(grade));
                m_tpMoreStar.to = new Vector3(0, 30, 0);
                m_tpMoreStar.Replay(true);
                TimerHeap.AddTimer(1000, 0, () =>
                {
                    if (gameObject == null || m_tpMoreStar == null)
                        return;
                    m_tpMoreStar.Replay(true);
                });
                TimerHeap.AddTimer(2000, 0, () =>
                {
                    if (gameObject == null || m_lblGrade == null)
                        return;
                    m_lblMoreStar1.text = "";
                    m_lblGrade.text = TGrade.GetGradeName(grade);
                });
                return;
            }
            else if (TGrade.GetGradeStar(lastGrade) == 8)
            {
                // 跨等阶级(钻石1、无)
                PlayLastGrade();
                // A drop from exactly 8 stars shows the old count as text for one second, then
                // returns to the star row drawn for the new grade.
                m_goStarBg.SetActive(false);
                m_goStarFg.SetActive(false);
                m_goStarMore.SetActive(true);
                m_lblMoreStar0.text = "";
                m_lblMoreStar1.text = TLanguage.GetContent(240218, TGrade.GetGradeStar(lastGrade));
                m_lblMoreStar2.text = "";
                TimerHeap.AddTimer(1000, 0, () =>
                {
                    if (gameObject == null || m_lblGrade == null)
                        return;
                    m_goStarBg.SetActive(true);
                    m_goStarFg.SetActive(true);
                    m_goStarMore.SetActive(false);
                    ShowStarAndBgNum(grade);
                    m_lblGrade.text = TGrade.GetGradeName(grade);
                });
                return;
            }
        }

        // Reached when no text-panel case applied: a promotion to at most 7 stars, or a drop from
        // at most 7. The same tier id plays the single-star animation; different ids play the icon
        // swap.
        if (curGradeId == nextGradeId)
        {
            PlayNoGradeChange();
        }
        else
        {
            PlayGradeChange();
        }
        #endregion
    }
    /// <summary>
    /// Draws the old grade's stars, then at 1.7 seconds animates the one slot that changes. That
    /// slot is star count + start - 1, using the start left by ShowStarAndBgNum(lastGrade); for
    /// example, start 1 and a new count of 3 give slot 3, shown scaled from 3 by its tween. On a
    /// drop, the old top star fades from alpha 1 to 0 instead. An index past the last slot skips
    /// both the animation and the label update.
    /// </summary>
    public void PlayNoGradeChange()
    {
        PlayLastGrade();
        ShowStarAndBgNum(lastGrade);
        TimerHeap.AddTimer(1700, 0, () =>
        {
            if (gameObject == null)
                return;

            int index;
            if (grade > lastGrade)
            {
                index = TGrade.GetGradeStar(grade) + start - 1;
                if (index >= starFgTwsList.Count)
                    return;
                starFgTwsList[index].from = new Vector3(3, 3, 1);
                starFgList[index].transform.localScale = new Vector3(3, 3, 1);
                starFgList[index].SetActive(true);
                starFgTwsList[index].Replay(true);
            }
            else
            {
                index = TGrade.GetGradeStar(lastGrade) + start - 1;
                if (index < 0 || index >= starFgTwsList.Count)
                    return;
                starFgTwsList[index].from = new Vector3(1, 1, 1);
                starFgTwsList[index].from = new Vector3(3, 3, 1);
                starFgTwaList[index].from = 1;
                starFgTwaList[index].to = 0;
                starFgList[index].SetActive(true);
                starFgTwsList[index].Replay(true);
                starFgTwaList[index].Replay(true);
            }
            m_lblGrade.text = TGrade.GetGradeName(grade);
        });
    }
    /// <summary>
    /// Draws the old tier and its stars. At one second it shrinks and fades the old icon out. At
    /// two seconds it puts in the new tier's icon, growing and fading in, redraws the stars for the
    /// new grade, updates the label and shows the effect object.
    /// </summary>
    public void PlayGradeChange()
    {
        PlayLastGrade();
        ShowStarAndBgNum(lastGrade);
        TimerHeap.AddTimer(1000, 0, () =>
        {
            if (gameObject == null)
                return;
            TGrade curGradeData = TData<TGrade>.GetData(TGrade.GetGradeId(lastGrade));

            m_spGradeIcon.spriteName = curGradeData.icon;
            m_spGradeBg.spriteName = curGradeData.iconBg;

            m_twsIcon.from = Vector3.one;
            m_twsIcon.to = Vector3.zero;
            m_twaIcon.from = 1;
            m_twaIcon.to = 0;

            m_twsIcon.Replay(true);
            m_twaIcon.Replay(true);
        });

        TimerHeap.AddTimer(2000, 0, () =>
        {
            if (m_spGradeIcon == null)
                return;
            TGrade curGradeData = TData<TGrade>.GetData(TGrade.GetGradeId(grade));

            m_spGradeIcon.spriteName = curGradeData.icon;
            m_spGradeBg.spriteName = curGradeData.iconBg;

            m_twsIcon.from = Vector3.zero;
            m_twsIcon.to = Vector3.one;
            m_twaIcon.from = 0;
            m_twaIcon.to = 1;

            m_twsIcon.Replay(true);
            m_twaIcon.Replay(true);

            ShowStarAndBgNum(grade);
            m_lblGrade.text = TGrade.GetGradeName(grade);

            m_goFx.SetActive(true);
        });
    }
    /// <summary>
    /// Sets the icon and background from the previous grade's tier and replays their scale and
    /// alpha tweens from zero, leaving the target values as the tweens already hold them.
    /// </summary>
    private void PlayLastGrade()
    {
        TGrade lastGradeData = TData<TGrade>.GetData(TGrade.GetGradeId(lastGrade));

        m_spGradeIcon.spriteName = lastGradeData.icon;
        m_spGradeBg.spriteName = lastGradeData.iconBg;

        m_twsIcon.from = Vector3.zero;
        m_twaIcon.from = 0;

        m_twsIcon.Replay(true);
        m_twaIcon.Replay(true);
    }

    /// <summary>
    /// Picks the visible slot range from the grade's maximum star count minus one: 3 gives slots 2
    /// to 4, 5 gives slots 1 to 5, and anything else gives all slots 0 to 6. It then shows those
    /// backgrounds and fills in the earned stars from start.
    /// </summary>
    private void ShowStarAndBgNum(int curGrade)
    {
        int max = TGrade.GetGradeMaxStar(curGrade) - 1;
        int star = TGrade.GetGradeStar(curGrade);
        if (max == 3)
        {
            start = 2;
            end = 4;
        }
        else if (max == 5)
        {
            start = 1;
            end = 5;
        }
        else
        {
            start = 0;
            end = 6;
        }
        ShowStarBgNeed();
        ShowStarNeed(star);
    }

    private void ShowStarBgNeed()
    {
        if (starBgList.Count == 0)
            return;
        for (int i = 0; i < MAX_STARSHOW; i++)
        {
            if (i >= start && i <= end)
            {
                starBgList[i].SetActive(true);
            }
            else
            {
                starBgList[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Hides every foreground star, then schedules slots start to start+star-1 to appear 100 ms
    /// apart; for example, start 2 and star 2 show slot 2 at 0 ms and slot 3 at 100 ms. The slot
    /// number is passed as the timer argument, so each callback gets its own index instead of the
    /// loop variable. A star count of 0 or less shows nothing.
    /// </summary>
    private void ShowStarNeed(int star)
    {
        if (starFgList.Count == 0)
            return;
        int index = start + star;
        for (int i = 0; i < MAX_STARSHOW; i++)
        {
            starFgList[i].SetActive(false);
            if (i >= start && i < index && star > 0)
            {
                // Resets the alpha tween to start from transparent, so the replay fades the star
                // in.
                starFgTwaList[i].from = 0;
                TimerHeap.AddTimer<int>((uint)(100 * (i - start)), 0, (int starIndex) =>
                {
                    if (gameObject == null || starFgList.Count == 0)
                        return;
                    starFgList[starIndex].SetActive(true);
                    starFgTwaList[starIndex].Replay(true);
                    starFgTwpList[starIndex].Replay(true);
                },i);
            }
        }
    }
}
