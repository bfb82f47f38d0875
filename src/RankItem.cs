using UnityEngine;
using System.Collections.Generic;
using System;
using Com.Data;
using Com.Game.Data;
using Random = UnityEngine.Random;

/// <summary>
/// 这只是单个 排行榜界面元素
/// </summary>
public class RankItem : MonoBehaviour
{
    private const int MAX_STARSHOW = 7;

    /// <summary>
    /// The last record passed to SetData. SetName, SetHead, UpdateFollow and both click handlers
    /// read its id, so they always act on the record shown most recently.
    /// </summary>
    public RankData rankData;

    UISprite m_spRank;//1、2、3的图片指示
    UILabel m_labRank;//排名
    HeadItem m_headItem;
    Transform m_iconHead;
    UISprite m_spHead;//皇冠头像
    UITexture m_texHead;//玩家头像
    UISprite m_spSex;//性别
    UISprite m_spGuild;//帮会，和性别显示是叠加使用的
    //等级区域
    Transform m_trGrade;
    GameObject m_goStarImg;
    GameObject m_goStarBgImg;
    GameObject m_goStarMore;
    UISprite m_spGradeIcon;
    UILabel m_lblStarNum;
    UILabel m_lblGrade;

    UISprite m_upTag;
    UILabel m_upRank;
    UILabel m_labName;//玩家名字
    UILabel m_labLocation;//玩家直播间地址
    UILabel m_labFansNum;//玩家粉丝
    UISprite m_spGarland;

    //标志相关
    Button btnAddFollow;//关注按键
    Button btnPersonCenter;//个人名片
    UISprite spAddFollow;//已关注
    UISprite spAddFollowHighLight;//关注高亮


    /// <summary>
    /// Awake fills these with StarFg0..StarFg6 and StarBg0..StarBg6, in that order. Index i
    /// therefore matches star i in UpdateGrade and UpdateShowStarBg.
    /// </summary>
    List<GameObject> m_starList = new List<GameObject>();
    List<GameObject> m_starBgList = new List<GameObject>();
    /// <summary>
    /// This is set only at the end of Awake. Until then SetData and SetRank return without doing
    /// anything, because the child references are still null.
    /// </summary>
    bool isInited = false;

    AddFollowButton addFollowButton;

    void Awake()
    {
        // Each child is found by a fixed path name. If a name is missing from the prefab,
        // GetComponent or .gameObject fails at that point, so the hierarchy must keep these names.
        m_spRank = transform.FindChild("ImgRank").GetComponent<UISprite>();
        m_labRank = transform.FindChild("LblRank").GetComponent<UILabel>();
        m_iconHead = transform.FindChild("IconHead");
        m_spHead = m_iconHead.FindChild("HeadFg").GetComponent<UISprite>();
        m_texHead = m_iconHead.FindChild("PcHeadTex").GetComponent<UITexture>();
        // The head sprite and texture are wrapped together so that SetHead can hand both to
        // HeadItem.
        m_headItem = new HeadItem(m_spHead, m_texHead);
        m_spSex = transform.FindChild("ImgSex").GetComponent<UISprite>();
        m_spGuild = transform.FindChild("ImgGuild").GetComponent<UISprite>();
        m_labName = transform.FindChild("LblName").GetComponent<UILabel>();
        m_labLocation = transform.FindChild("LblLocation").GetComponent<UILabel>();

        m_trGrade = transform.FindChild("GoGrade");
        m_goStarImg = m_trGrade.FindChild("GoStarImg").gameObject;
        m_goStarBgImg = m_trGrade.FindChild("GoStarBgImg").gameObject;
        m_goStarMore = m_trGrade.FindChild("GoStarMore").gameObject;
        m_spGradeIcon = m_trGrade.FindChild("ImgGradeIcon").GetComponent<UISprite>();
        m_lblStarNum = m_trGrade.FindChild("GoStarMore/StarNum").GetComponent<UILabel>();
        m_lblGrade = m_trGrade.FindChild("LblGrade").GetComponent<UILabel>();

        m_labFansNum = transform.FindChild("LblFansNum").GetComponent<UILabel>();
        m_upTag = transform.FindChild("ImgUp").GetComponent<UISprite>();
        m_upRank = transform.FindChild("LblUp").GetComponent<UILabel>();
        m_spGarland = transform.FindChild("HeadGarland").GetComponent<UISprite>();
        btnAddFollow = transform.FindChild("BtnAddFollow").GetComponent<Button>();
        btnPersonCenter = transform.FindChild("BtnPersonCenter").GetComponent<Button>();

        for (int i = 0; i < MAX_STARSHOW; i++)
        {
            m_starList.Add(transform.FindChild("GoGrade/GoStarImg/StarFg" + i).gameObject);
            m_starBgList.Add(transform.FindChild("GoGrade/GoStarBgImg/StarBg" + i).gameObject);
        }

        // The follow button starts with id 0. SetData and UpdateFollow later give it the id of the
        // record being shown.
        addFollowButton = AddFollowButton.Decorate(btnAddFollow, 0);

        // The player texture and the garland start hidden. SetHead and SetName pass them to other
        // modules, which fill them in for each record.
        NGUITools.SetActive(m_texHead, false);
        NGUITools.SetActive(m_spGarland, false);
        isInited = true;
    }

    public void SetActive(bool isShow)
    {
        gameObject.SetActive(isShow);
    }

    /// <summary>
    /// 设置数据
    /// </summary>
    /// <param name="data">Data.</param>
    /// <param name="type">Rank ViewType Index</param>
    public void SetData(RankData data, int type)
    {
        if (!isInited)
            return;

        // A null record is only logged. rankData and all the visuals keep what the previous record
        // set.
        if (data == null)
        {
            OutLog.Error(this, "RankItem SetData ERROR:data=null");
        }
        else
        {
            rankData = data;
            // Types 6 and 7 show a guild. The score goes into the location label; the sex, grade,
            // head and rank-change views are hidden; the follow button gets id 0; and the card
            // button opens the guild view. The early return skips the player settings at the end
            // of the method.
            if (type == 6 || type == 7)
            {
                m_labName.text = data.name;
                m_labFansNum.text = "";
                SetGuild(data.flag);
                NGUITools.SetActive(m_spSex, false);
                m_labLocation.text = data.score.ToString();
                m_trGrade.gameObject.SetActive(false);
                m_iconHead.gameObject.SetActive(false);
                addFollowButton.SetId(0);
                NGUITools.SetActive(m_upTag, false);
                NGUITools.SetActive(m_upRank, false);
                btnPersonCenter.onClick = ClickGuildCenter;
                return;
            }
            else if (type <= 2)
            {
                // Types 2 and below show the location text, plus grade stars computed from the
                // score.
                m_labLocation.text = data.location;
                NGUITools.SetActive(m_labFansNum, false);
                NGUITools.SetActive(m_upTag, false);
                NGUITools.SetActive(m_upRank, false);
                UpdateGrade();
            }
            else if (type > 2 && type <= 10)
            {
                if (type == 5)
                {
                    m_labFansNum.text = "";
                    // Type 5 shows the total fan count in the location label and hides the
                    // rank-change marks.
                    m_labLocation.text = data.totalFans.ToString();
                    NGUITools.SetActive(m_upTag, false);
                    NGUITools.SetActive(m_upRank, false);
                }
                else if (type == 9 || type == 10)
                {
                    // Types 9 and 10 show the gift count. The SetActive call below hides the fans
                    // label for these types.
                    m_labLocation.text = data.gift.ToString();
                    SetUpTag(data.upTag, data.changeRank);
                }
                else
                {
                    // The remaining types in this range (3, 4 and 8) show the first extInfo value
                    // as the fan count and the added fans in the location label. extInfo must hold
                    // at least one entry here.
                    m_labFansNum.text = data.extInfo[0].ToString();
                    m_labLocation.text = data.addFans.ToString();
                    SetUpTag(data.upTag, data.changeRank);
                }
                m_trGrade.gameObject.SetActive(false);
                NGUITools.SetActive(m_labFansNum,type != 9 && type != 10);
            }

            // This tail runs for every non-guild type, including types above 10, which reach it
            // without passing through any branch above. The placeholder head comes from the id: id
            // 7 gives 7 % 3 = 1, so "friendhead2". Ids cycle through friendhead1 to friendhead3.
            m_spHead.spriteName = "friendhead" + ((data.id % 3) + 1);
            m_labName.text = data.name;
            SetSex(data.sex);
            // Hides any guild flag that an earlier guild record set on this item.
            NGUITools.SetActive(m_spGuild, false);
            m_iconHead.gameObject.SetActive(true);
            addFollowButton.SetId(data.id);
            btnPersonCenter.onClick = ClickPersonCenter;
        }
    }

    /// <summary>
    /// 设置名字颜色
    /// </summary>
    public void SetName()
    {
        // Does nothing until SetData has stored a record.
        if (rankData == null)
            return;
        PersonCenterModule.Instance.SetVIPName(rankData.id, m_labName, 1);
        PersonCenterModule.Instance.SetVIPGarland(rankData.id, m_spGarland);
        if (rankData.isGuild)
        {
            // Guild records get a fixed light blue (228, 246, 255) with no label effect. These are
            // written after the VIP calls, so they are the last values this method gives the
            // label.
            m_labName.color = new Color(228 / 255f, 246 / 255f, 1f);
            m_labName.effectStyle = UILabel.Effect.None;

        }
    }

    private void SetUpTag(sbyte upTag,sbyte changeRank)
    {
        // A tag of 0 hides both the arrow and the number.
        if (upTag == 0)
        {
            NGUITools.SetActive(m_upTag, false);
            NGUITools.SetActive(m_upRank, false);
            return;
        }
        else
        {
            if (upTag == 1)//升
            {
                m_upTag.spriteName = "panel-zhandoujiesuanshangsheng";
                m_upRank.color = Color.green;
                // On a rise the number is green and is shown only when changeRank is positive. For
                // example, upTag 1 with changeRank 0 shows the arrow alone.
                if (changeRank > 0)
                {
                    m_upRank.text = changeRank.ToString();
                    NGUITools.SetActive(m_upRank, true);
                }
                else
                {
                    NGUITools.SetActive(m_upRank, false);
                }
                
            }
            else if (upTag == -1)//降
            {
                m_upTag.spriteName = "panel-zhandoujiesuanxiajiang";
                // On a fall, changeRank is shown exactly as stored, sign included, in red.
                m_upRank.text = changeRank.ToString();
                m_upRank.color = Color.red;
                NGUITools.SetActive(m_upRank, true);
            }
            // Any other nonzero tag still shows the arrow, using whatever sprite it had last.
            NGUITools.SetActive(m_upTag, true);
        }
    }

    private void UpdateGrade()
    {
        //计算等级
        int nSocre = rankData.score;
        int nStar = Com.Data.TGrade.GetGradeStar(nSocre);

        //等级及图标
        m_trGrade.gameObject.SetActive(true);
        m_lblGrade.text = Com.Data.TGrade.GetGradeName(nSocre);
        m_spGradeIcon.spriteName = PersonCenterModule.GetGradeIcon(nSocre);

        // For example, 9 stars hides both star rows and shows GoStarMore with the text "9".
        if (nStar > MAX_STARSHOW)
        {
            //图标和星星两种处理;;星星超过7显示一个5角星和一个“数量”
            m_goStarImg.SetActive(false);
            m_goStarBgImg.SetActive(false);
            m_goStarMore.SetActive(true);
            m_lblStarNum.text = nStar.ToString();
        }
        else
        {
            m_goStarImg.SetActive(true);
            m_goStarBgImg.SetActive(true);
            m_goStarMore.SetActive(false);
            // For example, 3 stars activates StarFg0 to StarFg2 and hides StarFg3 to StarFg6.
            for (int i = 0; i < m_starList.Count; i++)
            {
                m_starList[i].SetActive((i < nStar) ? true : false);
            }
            UpdateShowStarBg(Com.Data.TGrade.GetGradeMaxStar(nSocre));
        }
    }

    private void UpdateShowStarBg(int showStar)
    {
        //将数字转换为下标
        showStar -= 1;

        for (int i = 0; i < m_starBgList.Count; i++)
        {
            if (showStar > i)
                m_starBgList[i].SetActive(true);
            else
                m_starBgList[i].SetActive(false);
        }
    }

    public void UpdateFollow()
    {
        // Passes the current record's id to the follow button again. SetData must have set
        // rankData first.
        addFollowButton.SetId(rankData.id);
    }

    /// <summary>
    /// 设置排行
    /// </summary>
    /// <param name="rank">Rank.</param>
    public void SetRank(int rank)
    {
        if (!isInited)
            return;

        // -1 means no rank: the medal sprite is hidden and the label shows "--".
        if (rank == -1)
        {
            m_spRank.gameObject.SetActive(false);
            m_labRank.text = "--";
        }
        else if (rank < 4)
        {
            m_spRank.gameObject.SetActive(true);
            m_spRank.spriteName = "NO" + rank;
            m_labRank.text = "";
        }
        else
        {
            m_spRank.gameObject.SetActive(false);
            m_labRank.text = rank.ToString();
        }
    }

    public void SetSex(int sex)
    {
        NGUITools.SetActive(m_spSex, true);
        // A value of 1 shows the boy icon; any other value shows the girl icon.
        if (sex == 1)
            m_spSex.spriteName = "icon_boy";
        else
            m_spSex.spriteName = "icon_girl";
    }

    public void SetGuild(int flag)
    {
        NGUITools.SetActive(m_spGuild, true);
        m_spGuild.spriteName = FamilyModel.GetFamilyFlagIconName(flag);
    }

    public void SetHead(string headUrl)
    {
        if (rankData == null)
            return;
        // For the local player (World.pid equals the record id), the headUrl argument is ignored
        // and the player's own stored head URL is used.
        if (World.pid == rankData.id)
            m_headItem.SetData(rankData.id, PersonCenterModule.Instance.myPcData.headUrl, false);
        else
            m_headItem.SetData(rankData.id, headUrl, false);
    }

    private void ClickPersonCenter(GameObject go)
    {
        PersonCenterModule.Instance.OpenCenterView(rankData.id);
    }

    private void ClickGuildCenter(GameObject go)
    {
        FamilyModel.Instance.OpenOtherFamilyView(rankData.id);
    }
}

/// <summary>
/// Holds one row of either a player ranking or a guild ranking, built from the matching network
/// item. isGuild tells which constructor built it.
/// </summary>
public class RankData
{
    public RankData(Com.Net.PRankingItem msg)
    {
        id = msg.id;
        name = msg.account;
        rank = msg.rank;
        sex = msg.gender;
        location = msg.location;
        // The single sort_value is copied into score, addFans, totalFans and gift.
        // RankItem.SetData picks which of these fields to read based on the list type, so all of
        // them hold the same number.
        score = msg.sort_value;
        addFans = msg.sort_value;
        totalFans = msg.sort_value;
        gift = msg.sort_value;
        // For player records the grade text is derived from the score.
        grade = PersonCenterModule.GetGradeNameAndStar(score);
        upTag = msg.up_flag;
        changeRank = msg.change_rank;
        extInfo = msg.ext_show_info;
        isGuild = false;
    }

    /// <summary>
    /// Guild records set flag and take their grade from the level. sex, location and gift are never
    /// assigned, so they keep their defaults of 0, null and 0.
    /// </summary>
    public RankData(Com.Net.PRankingGuildItem msg)
    {
        id = msg.id;
        name = msg.name;
        rank = msg.rank;
        flag = msg.flag;
        score = msg.sort_value;
        addFans = msg.sort_value;
        totalFans = msg.sort_value;
        grade = msg.level.ToString();
        upTag = msg.up_flag;
        changeRank = msg.change_rank;
        extInfo = msg.ext_show_info;
        isGuild = true;
    }

    public ulong id { get; set; }
    public string name { get; set; }
    public int rank { get; set; }

    public int sex { get; set; }//性别
    public byte flag { get; set; }

    public string location { get; set; }//所在地
    public int score { get; set; }//魅力值
    public int addFans { get; set; }//新增粉丝
    public int totalFans { get; set; }//总粉丝数
    public int gift { get; set; }//总鲜花数
    public string grade { get; set; }//等级

    public sbyte upTag { get; set; }//升降标签:0=不显示，1=上升，-1=下降
    public List<int> extInfo { get; set; }//扩展信息列表:7日所有排行榜=关注人数
    public sbyte changeRank { get; set; }//升降名次，上升大于0，不升降=0，下降小于0

    public bool isGuild { get; set; }//是否是家族榜
}


/// <summary>
/// 排行榜数据对象
/// </summary>
public class RankModel : BaseModel<RankModel>
{
    /// <summary>
    /// The constructor adds keys 0 to 11, each with an empty list. myRankVo gets 12 placeholder
    /// records, built from empty PRankingItem instances, at the matching indexes.
    /// </summary>
    public Dictionary<int, List<RankData>> listRankVo = new Dictionary<int, List<RankData>>();
    public List<RankData> myRankVo = new List<RankData>();

    //界面参数
    public int areaType = 0;//区域编号
    public int rankType = 0;//区域排行编号
    public int secondType = 0;//记录当前是否是切换了内容区的排行榜：限时排行榜。

    public RankModel()
    {
        // ResetAreaType reads PersonCenterModule.Instance.gpsLocation, so that module must be
        // available when RankModel is constructed.
        ResetAreaType();

        //初始化数据
        for (int i = 0; i < 12; i++)
        {
            listRankVo.Add(i, new List<RankData>());
            myRankVo.Add(new RankData(new Com.Net.PRankingItem()));
        }
    }

    public void ResetAreaType()
    {
        areaType = 0;
        areaType = TAreaRank.GetAreaIDByLocation(PersonCenterModule.Instance.gpsLocation);
    }

    /// <summary>
    /// Turns a view index into a request code. Index 0 becomes the area code areaType + 80; for
    /// example, areaType 3 gives 83.
    /// </summary>
    public void GetRankList(int index)
    {
        if (index == 0)
        {
            index = areaType + 80;
        }
        if (index == 6 || index == 7)//家族排行
        {
            // Indexes 6 and 7 become 51 and 52 and are sent as a byte through the guild rank
            // request.
            index += 45;
            RankControl.Instance.Send1301_ReqGuildRankMsg((byte)index);
        }
        else
        {
            if (index == 9 || index == 10)//家族周排行/月排行
            {
                // Indexes 9 and 10 are sent as 6 and 7 through the global list request.
                index -= 3;
            }
            if (index > 150 && index < 200)
            {
                // Indexes 151 to 199 are reduced by 150; for example, 160 is sent as 10. This step
                // runs after the 9/10 step, so the reduced value is not mapped any further.
                index -= 150;
            }
            RankControl.Instance.Send1300_RequestGlobalList((ushort)index);
        }
    }

    public string GetAreaName()
    {
        // With areaType 0 the name comes from the GPS location; otherwise it comes from the area
        // id. Both paths append 榜.
        if (areaType == 0)
            return TAreaRank.GetAreaNameByLocation(PersonCenterModule.Instance.gpsLocation) + "榜";//所在地
        else
            return TAreaRank.GetAreaNameByID(areaType) + "榜";
    }
}
