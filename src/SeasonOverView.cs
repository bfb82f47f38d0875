/*
 * Shows a season-end result panel in two stages: ShowView opens it with the season score, a reward
 * count and a button leading to the reset stage. ResetView converts the score with TGrade's reset
 * rule, hides the second reward, narrows the backgrounds and turns the button into a close button.
 * Both stages end in InitView, which looks up the grade row for the score, sets icon and name, and
 * lays out up to seven star slots centred by the grade's star capacity, or a count label when the
 * stars exceed seven. Init caches the original reward position and background widths so ShowView
 * can restore what ResetView changed.
 */
using System.Collections; using System.Collections.Generic; using UnityEngine; using System;
public class SeasonOverView : BaseView<SeasonOverView>
{
    public override string prefabName { get { return "SeasonOverView"; } }
    public override bool isFullUI { get { return false; } }
    public override bool isNeedShowBg { get { return false; } }
    public override bool isHideFxWhenOpen { get { return true; } }
    public override ViewType viewType { get { return ViewType.NormalView; } }
    public override ViewLayer layerType { get { return ViewLayer.TopUI; } }

    /// <summary>
    /// Star slots 0 to 6 come from the prefab; start and end give the inclusive range of slots used
    /// for the current grade.
    /// </summary>
    private const int MAX_STARSHOW = 7;
    private int start = 0;
    private int end = 6;
    private int SeasonScore;

    private List<GameObject> pcStarBgList = new List<GameObject>();
    private List<GameObject> pcStarFgList = new List<GameObject>();
    private Button btnOk;

    private UISprite UIBg1;
    private UISprite UIBg2;

    int Bg1Width;
    int Bg2Width;

    UISprite RewardBg1;
    UISprite RewardBg2;

    UISprite SpGradeIcon, SpGradeIconBg;
    UILabel LblRewardNum, LblGrade, LblGradeName, LblGradeTip, LblSeason, LblBtnOK;

    GameObject GoMoreStar, GoStarList, GoStarBgList;
    UILabel LblMoreStarNum;
    Vector3 ReferPos;

    protected override void Init()
    {
        btnOk = FindComponent<Button>("BtnOk");
        UIBg1 = FindComponent<UISprite>("ImgBg1");
        UIBg2 = FindComponent<UISprite>("ImgBg2");
        RewardBg1 = FindComponent<UISprite>("RewardBg1");
        RewardBg2 = FindComponent<UISprite>("RewardBg2");
        SpGradeIcon = FindComponent<UISprite>("GradeIcon");
        SpGradeIconBg = FindComponent<UISprite>("ItemBg");
        LblRewardNum = FindComponent<UILabel>("LblRewardNum");
        LblGrade = FindComponent<UILabel>("LblGrade");
        LblGradeName = FindComponent<UILabel>("GradeName");
        LblGradeTip = FindComponent<UILabel>("LblGradeTip");
        LblSeason = FindComponent<UILabel>("LblSeason");
        LblBtnOK = FindComponent<UILabel>("label");
        GoMoreStar = FindTransform("GoMoreStar").gameObject;
        LblMoreStarNum = FindComponent<UILabel>("LblMoreStar");
        GoStarList = FindTransform("GoStarList").gameObject;
        GoStarBgList = FindTransform("GoStarBgList").gameObject;
        for (int i = 0; i < MAX_STARSHOW; i++)
        {
            pcStarFgList.Add(FindTransform("ImgStar" + i).gameObject);
            pcStarBgList.Add(FindTransform("ImgStarBg" + i).gameObject);
        }
        // Captured once so each ShowView can restore the reward position and widths after a prior
        // ResetView changed them.
        ReferPos = RewardBg2.transform.localPosition;
        Bg1Width = UIBg1.GetComponent<UIWidget>().width;
        Bg2Width = UIBg2.GetComponent<UIWidget>().width;
    }


    public override void Destory()
    {
        base.Destory();
        pcStarBgList.Clear();
        pcStarFgList.Clear();
    }

    public void ResetView(int score)
    {
        // SeasonScore afterwards holds the converted reset score rather than the original.
        SeasonScore = Com.Data.TGrade.GetResetStar(score);

        NGUITools.SetActive(RewardBg2, false);
        NGUITools.SetActive(LblGrade, true);
        NGUITools.SetActive(LblGradeTip, true);
        NGUITools.SetActive(LblSeason, false);
        LblBtnOK.text = Com.Data.TLanguage.GetContent(240216);
        btnOk.onClick = ClickBtnClose;

        LblGrade.text = PersonCenterModule.GetGradeNameAndStar(SeasonScore);

        // The remaining reward is centred horizontally and raised 15 units above the reference
        // position while RewardBg2 is hidden.
        RewardBg1.transform.localPosition = new Vector3(0, ReferPos.y + 15, ReferPos.z);
        UIBg1.GetComponent<UIWidget>().width = 500;
        UIBg2.GetComponent<UIWidget>().width = 400;

        InitView();
    }

    // 显示排位赛大赛季结算
    public void ShowView(ushort season, uint score, int ballon)
    {
        // Setup runs in the OpenView callback; RewardBg1 is placed at the x mirrored from
        // RewardBg2 and the cached widths are restored.
        OpenView(0f, delegate ()
        {
            NGUITools.SetActive(RewardBg2, true);
            NGUITools.SetActive(LblGrade, false);
            NGUITools.SetActive(LblGradeTip, false);
            NGUITools.SetActive(LblSeason, true);

            SeasonScore = (int)score;

            LblRewardNum.text = "X" + ballon;
            LblBtnOK.text = Com.Data.TLanguage.GetContent(240215);
            btnOk.onClick = ClickBtnReset;

            RewardBg1.transform.localPosition = new Vector3(-ReferPos.x, ReferPos.y, ReferPos.z);
            UIBg1.GetComponent<UIWidget>().width = Bg1Width;
            UIBg2.GetComponent<UIWidget>().width = Bg2Width;

            InitView();
        });
    }

    private void InitView()
    {
        Com.Data.TGrade data = Com.Data.TData<Com.Data.TGrade>.GetData(Com.Data.TGrade.GetGradeId(SeasonScore));
        SpGradeIcon.spriteName = data.icon;
        SpGradeIconBg.spriteName = data.iconBg;
        LblGradeName.text = data.name;
        // roundCount is the grade's max star count minus one; example: max 4 gives 3 and slots 2
        // to 4, max 6 gives 5 and slots 1 to 5, and any other value uses all slots 0 to 6.
        int roundCount = Com.Data.TGrade.GetGradeMaxStar(SeasonScore) - 1;
        int grade = Com.Data.TGrade.GetGradeStar(SeasonScore);
        if (roundCount == 3)
        {
            start = 2;
            end = 4;
        }
        else if (roundCount == 5)
        {
            start = 1;
            end = 5;
        }
        else
        {
            start = 0;
            end = 6;
        }

        // More than seven stars cannot fit the slots, so a text count replaces both star rows.
        if (grade > MAX_STARSHOW)
        {
            GoMoreStar.SetActive(true);
            GoStarList.SetActive(false);
            GoStarBgList.SetActive(false);
            LblMoreStarNum.text = Com.Data.TLanguage.GetContent(240218, grade);
        }
        else
        {
            GoMoreStar.SetActive(false);
            GoStarList.SetActive(true);
            GoStarBgList.SetActive(true);
            ShowStarBgNeed();
            ShowStarNeed(grade);
        }
    }
    void ShowStarBgNeed()
    {
        // Background slots from start through end inclusive are shown and the rest hidden.
        for (int i = 0; i < MAX_STARSHOW; i++)
        {
            if (i >= start && i <= end)
            {
                pcStarBgList[i].SetActive(true);
            }
            else
            {
                pcStarBgList[i].SetActive(false);
            }
        }
    }
    void ShowStarNeed(int star)
    {
        // Filled stars begin at the first visible slot; example: start 1 and star 3 give endIndex
        // 4, lighting slots 1, 2 and 3, while star 0 lights none.
        int endIndex = start + star;
        for (int i = 0; i < MAX_STARSHOW; i++)
        {
            pcStarFgList[i].SetActive(false);
            if (i >= start && i < endIndex && star > 0)
            {
                pcStarFgList[i].SetActive(true);
            }
        }
    }

    void ClickBtnReset(GameObject go)
    {
        // Passes the current score, which ResetView converts; ResetView also rebinds the button to
        // close, so this runs once per ShowView.
        ResetView(SeasonScore);
    }

    void ClickBtnClose(GameObject go)
    {
        CloseView(0f);
    }
}
