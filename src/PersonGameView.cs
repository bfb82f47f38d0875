/*
 * Shows the personal center's game statistics page. When the view opens, HanderAfterOpenView reads
 * totals from the PersonCenterModule singleton into labels, then calls UpdateGrade to draw the
 * rank icon, name and stars. Init must run first, because it caches the labels, the seven
 * foreground and background star objects and the localized captions. Stars use one of two layouts:
 * up to MAX_STARSHOW separate icons, or a single counter label for larger counts. UpdateHead is
 * public and loads the head picture on demand, skipping the load when the URL has not changed.
 */
using UnityEngine;
using System.Collections.Generic;
using Com.Data;
using DORVOZA.Common;

public class PersonGameView : BaseView<PersonGameView> 
{
    /// <summary>
    /// Number of star slots in the prefab. Init looks up StarFg0..StarFg6 and StarBg0..StarBg6, and
    /// any grade with more stars switches to the counter layout.
    /// </summary>
    private const int MAX_STARSHOW = 7;

    private Button m_btnHead;
    private UITexture m_texHead;
	private UILabel m_lblKillAll;						//总击杀
	private UILabel m_lblAllTime;						//总时长
	private UILabel m_lblFreeLong;						//自由局总时长
    private UILabel m_lblAllFirst;                      //一血总数
    private UILabel m_lblLimitLong;						//排位局总时长
    private UILabel m_lblMaxKill;						//最大击杀数
	private UILabel m_lblMyPid;
    private UILabel m_lblMvp;                           //MVP次数
    private UILabel m_lblSendGift;                      //送出礼物
	
    private GameObject   m_goStarImg;
    private GameObject   m_goStarBgImg;
    private GameObject m_goStarMore;
    private UISprite m_spGradeIcon;
    private UILabel  m_lblStarNum;
    private UILabel m_lblGrade;

    /// <summary>
    /// Init fills these in index order, so index i matches StarFg i and StarBg i. UpdateGrade
    /// indexes them up to MAX_STARSHOW - 1.
    /// </summary>
    private List<GameObject> m_starList = new List<GameObject>();
    private List<GameObject> m_starBgList = new List<GameObject>();

	//-----------------------------------------------------//
	public override string prefabName { get { return "PersonGameView"; } }
	public override bool isFullUI { get { return false; } }
	public override bool isNeedShowBg { get { return false; } }
	public override ViewType viewType { get { return ViewType.NormalView; } }
	public override ViewLayer layerType { get { return ViewLayer.UI2; } }
	
	//-----------------------------------------------------//
	protected override void Init() 
	{
        m_btnHead = FindComponent<Button>("GoHead");
        m_btnHead.onClick = ClickHead;
        m_texHead = FindComponent<UITexture>("HeadTex");
		m_lblKillAll = FindComponent<UILabel>("LblAllKill");
		m_lblAllTime = FindComponent<UILabel>("LblAllTime");
		m_lblFreeLong= FindComponent<UILabel>("LblFreeLong");
        m_lblAllFirst= FindComponent<UILabel>("LblAllFirst");
        m_lblLimitLong = FindComponent<UILabel>("LblLimitLong");
		m_lblMaxKill = FindComponent<UILabel>("LblMaxKill");
		m_lblMyPid = FindComponent<UILabel>("LbMyId");
        m_lblMvp   = FindComponent<UILabel>("LblMvp");
        m_lblSendGift = FindComponent<UILabel>("LblSendGift");

        m_goStarImg = FindTransform("GoStarImg").gameObject;
        m_goStarBgImg = FindTransform("GoStarBgImg").gameObject;
        m_goStarMore = FindTransform("GoStarMore").gameObject;
        m_spGradeIcon = FindComponent<UISprite>("ImgGradeIcon");
        m_lblStarNum = FindComponent<UILabel>("StarNum");
        m_lblGrade= FindComponent<UILabel>("LblGrade");
        for (int i = 0; i < MAX_STARSHOW; i++)
        {
            m_starList.Add( FindTransform("StarFg" + i).gameObject);
            m_starBgList.Add( FindTransform("StarBg" + i).gameObject);
        }

        FindComponent<UILabel>("LblGradeDesc").text = TLanguage.GetContent(230007);
        FindComponent<UILabel>("LblAllKillDesc").text = TLanguage.GetContent(240198);
        FindComponent<UILabel>("LblAllTimeDesc").text = TLanguage.GetContent(240199);
        FindComponent<UILabel>("LblFreeLongDesc").text = TLanguage.GetContent(240202);
        FindComponent<UILabel>("LblAllFirstDesc").text = TLanguage.GetContent(240200);
        FindComponent<UILabel>("LblLimitLongDesc").text = TLanguage.GetContent(240203);
        FindComponent<UILabel>("LblMaxKillDesc").text = TLanguage.GetContent(240201);
        FindComponent<UILabel>("LblMvpDesc").text = TLanguage.GetContent(240723);
	}
	
	public override void Destory()
	{
        base.Destory();
        // Clearing the cached star references means a later Init starts from empty lists, so index
        // i again refers to the newly found StarFg i.
        m_starList.Clear();
        m_starBgList.Clear();
	}

    protected override void HanderAfterOpenView()
	{ 
        base.HanderAfterOpenView();
        m_lblMyPid.text = TLanguage.GetContent(240060, (object)Singleton<PersonCenterModule>.Instance.curPcPid);
        m_lblKillAll.text = Singleton<PersonCenterModule>.Instance.GetGameAllKill().ToString();
        // The module's total is divided by 3600 and rounded to one decimal, so 5400 shows as 1.5
        // and 100 shows as 0.
        double AllTime = System.Math.Round(Singleton<PersonCenterModule>.Instance.GetGameAllTime() / 3600.0, 1);
        m_lblAllTime.text = TLanguage.GetContent(240217, AllTime);
        m_lblAllFirst.text = Singleton<PersonCenterModule>.Instance.GetGameAllChampion().ToString();
        m_lblMaxKill.text =Singleton<PersonCenterModule>.Instance.GetGameMaxKill().ToString();
        m_lblFreeLong.text =TLanguage.GetContent(240076, Singleton<PersonCenterModule>.Instance.GetGameFreeLong());
        m_lblLimitLong.text = TLanguage.GetContent(240076, Singleton<PersonCenterModule>.Instance.GetGameLimitLong());
        m_lblMvp.text = Singleton<PersonCenterModule>.Instance.GetMvp().ToString();
        m_lblSendGift.text = Singleton<PersonCenterModule>.Instance.GetSendGift().ToString();

        UpdateGrade();
	}

    /// <summary>
    /// Last head URL requested by UpdateHead. Empty means no picture is shown or none has been
    /// requested yet.
    /// </summary>
    string m_strTmpHeadUrl = "";
    private void ClickHead(GameObject go)
    {
        Singleton<PersonCenterModule>.Instance.SwitchPhotoView();
    }

    private void UpdateGrade()
    {
        // TGrade decodes the module's single grade-star value into the star count within the
        // current grade, the grade name and, further down, the maximum stars for that grade.
        int gradeStar = Singleton<PersonCenterModule>.Instance.GetGameGradeStar();
        int starnum = TGrade.GetGradeStar(gradeStar);
        m_lblGrade.text = TGrade.GetGradeName(gradeStar);
        m_spGradeIcon.spriteName = PersonCenterModule.GetGradeIcon(gradeStar);

        // Above seven stars the separate icons cannot fit, so both star rows are hidden and the
        // count is shown as text; 9 stars shows the label 9.
        if (starnum > MAX_STARSHOW)
        {
            m_goStarImg.SetActive(false);
            m_goStarBgImg.SetActive(false);
            m_goStarMore.SetActive(true);
            m_lblStarNum.text = starnum.ToString();
        }
        else
        {
            m_goStarImg.SetActive(true);
            m_goStarBgImg.SetActive(true);
            m_goStarMore.SetActive(false);

            // Turns on the first starnum foreground stars. With starnum 3, slots 0, 1 and 2 are
            // active and 3 to 6 are hidden; starnum 0 hides them all.
            for (int i = 0; i < MAX_STARSHOW; i++)
            {
                m_starList[i].SetActive((starnum > i) ? true : false);
            }
            UpdateShowStarBg(TGrade.GetGradeMaxStar(gradeStar));
        }

    }
    void UpdateShowStarBg(int showStar)
    {
        // The background row shows one slot fewer than the value passed in. With 5 the loop
        // activates slots 0 to 3; a value of 1 or less hides every slot.
        showStar--;
        for (int i = 0; i < MAX_STARSHOW; i++)
        {
            if (showStar > i) m_starBgList[i].SetActive(true);
            else m_starBgList[i].SetActive(false);
        }
    }

    //头像
    public void UpdateHead()
    {
        // If Init has not found the texture yet, the call does nothing.
        if (m_texHead == null) return;
        string strUrl = Singleton<PersonCenterModule>.Instance.GetGameHeadUrl();
        // An empty URL clears both the picture and the cached URL, so the next non-empty URL
        // always triggers a load.
        if (string.IsNullOrEmpty(strUrl))
        {
            m_texHead.mainTexture = null;
            m_strTmpHeadUrl = "";
        }
        else
        {
            // The URL is cached before the load completes, so a second call with the same URL
            // while the first load is running returns here instead of loading again.
            if (m_strTmpHeadUrl == strUrl) return;
            m_strTmpHeadUrl = strUrl;
            LoadAssetFinish<Object> finish = null;
            AssetManager.Instance.LoadHead(
                strUrl,
                finish = (Object obj) =>
                {
                    // If the loaded asset is not a Texture2D, the cast yields null and the picture
                    // is cleared.
                    Texture2D tx = obj as Texture2D;
                    m_texHead.mainTexture = tx;
                }
                );
        }
    }
}
