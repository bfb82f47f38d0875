/*
 * Fills one row of the in-game rank list, either for a single player or for a team, by writing
 * rank, name and length into one of two label sets. The "my" set is used for the local player or
 * their team and the "other" set for everyone else, and only one of the two is shown at a time.
 * The constructor caches all labels and the parent's vertical position. Both SetData overloads
 * then reuse that position and finish through SetRankImg, which swaps the rank number for a medal
 * sprite for the top three. UpdateTheme recolours both sets from the theme table.
 */
using Com.Data;
using System.Text;
using UnityEngine;
using DORVOZA.Common;

public class MainRankItem : ItemView
{
    #region 自己变量
    UILabel lblIndex;
    UILabel lblName;
    UILabel lblLength;
    UILabel lblMore;
    UISprite imgRank;

    UILabel lblMyIndex;
    UILabel lblMyName;
    UILabel lblMyLength;
    UILabel lblMyMore;
    UISprite imgMyRank;

    GameObject me;
    GameObject other;

    /// <summary>
    /// Shared by every text build below; each use clears it first by setting Length to 0.
    /// </summary>
    StringBuilder sb = new StringBuilder();
    /// <summary>
    /// Indexed directly by rank, so slot 0 repeats "rank1" and ranks 1 to 3 map to "rank1", "rank2"
    /// and "rank3".
    /// </summary>
    private static string[] rankImg = new string[] { "rank1", "rank1", "rank2", "rank3" };
    static float teamRankOffectX = 0;
    static float teamRankOffectY = 60f;
    float rankImgPosX;
    float rankPosY;
    Vector3 sourPos;
    #endregion

    public MainRankItem(Transform parent, GameObject go)
    {
        this.transform = go.transform;
        this.transform.parent = parent;

        //贪吃蛇顶部
        FillNameData(transform);
        lblIndex = FindComponent<UILabel>("lblIndex");
        lblName = FindComponent<UILabel>("lblName");
        lblLength = FindComponent<UILabel>("lblLength");
        lblMore = FindComponent<UILabel>("lblMore");
        imgRank = FindComponent<UISprite>("imgRank");

        //我自己
        lblMyIndex = FindComponent<UILabel>("lblMyIndex");
        lblMyName = FindComponent<UILabel>("lblMyName");
        lblMyLength = FindComponent<UILabel>("lblMyLength");
        lblMyMore = FindComponent<UILabel>("lblMyMore");
        imgMyRank = FindComponent<UISprite>("imgMyRank");

        me = FindTransform("my").gameObject;
        other = FindTransform("other").gameObject;
        rankImgPosX = imgRank.transform.localPosition.x;
        // Read once here so each SetData call can restore the same base height; the team overload
        // adds its offset to this value.
        rankPosY = this.transform.parent.localPosition.y;
        sourPos = new Vector3(rankImgPosX, 0, 0);
    }

    public void SetData(MainRankData data, bool showMore, bool isKillMode, bool isMe)
    {
        // Moves the parent back to the base height in case the team overload raised it earlier.
        this.transform.parent.localPosition = new Vector3(0, rankPosY, 0);
        if (isMe)
        {
            // The activeInHierarchy checks mean SetActive is only called when the row's visibility
            // actually changes.
            if (!me.activeInHierarchy) me.SetActive(true);
            if (other.activeInHierarchy) other.SetActive(false);
            lblMyMore.gameObject.SetActive(showMore);
            lblMyIndex.text = data.rank.ToString();
            lblMyName.text = data.name;
            sb.Length = 0;
            sb.Append(data.length).Append("米");
            // Kill mode shows the bare number. Other modes add the 米 suffix, so a length of 120
            // reads "120米".
            lblMyLength.text = isKillMode ? data.length.ToString() : sb.ToString();
        }
        else
        {
            if (me.activeInHierarchy) me.SetActive(false);
            if (!other.activeInHierarchy) other.SetActive(true);
            lblMore.gameObject.SetActive(showMore);
            lblIndex.text = data.rank.ToString();
            lblName.text = data.name;
            sb.Length = 0;
            sb.Append(data.length).Append("米");
            lblLength.text = isKillMode ? data.length.ToString() : sb.ToString();
        }
        SetRankImg(isMe, data.rank);
    }
    /// <summary>
    /// 排名1-3才有。
    /// </summary>
    /// <param name="rank">排行=1、2或3时才有图标</param>
    void SetRankImg(bool isMe, int rank)
    {
        // Any rank of 3 or less shows the sprite and hides the numeric label, and any higher rank
        // does the opposite.
        bool isImg = rank <= 3;
        if (isMe)
        {
            imgMyRank.gameObject.SetActive(isImg);
            lblMyIndex.gameObject.SetActive(!isImg);
            if (rank <= 3) imgMyRank.spriteName = rankImg[rank];
        }
        else
        {
            imgRank.gameObject.SetActive(isImg);
            lblIndex.gameObject.SetActive(!isImg);
            if (rank <= 3) imgRank.spriteName = rankImg[rank];
        }
    }


    /// <summary>
    /// 团队排名显示
    /// </summary>
    /// <param name="data"></param>
    public void SetData(MainTeamRankData data)
    {

        EntityUtils.ActiveByPos(lblMyMore.gameObject, false);
        EntityUtils.ActiveByPos(lblMore.gameObject, false);

        // The team row sits 60 units above the base height used by the player overload.
        this.transform.parent.localPosition = new Vector3(0, rankPosY + teamRankOffectY, 0);

        // This is the fallback name, kept when the team table has no entry for the id.
        string teamName = "未知";
        //判断是不是我的队伍
        bool isMyTeam = data.teamId == World.myself.camp;
        if (TData<TTeam>.Contains(data.teamId))
        {
            teamName = TData<TTeam>.GetData(data.teamId).name;
        }
        else
        {
            OutLog.Error(this, "MainRankItem SetData ERROR:team.xml not exist id=" + data.teamId);
        }

        if (isMyTeam)
        {
            if (!me.activeInHierarchy) me.SetActive(true);
            if (other.activeInHierarchy) other.SetActive(false);
            lblMyIndex.text = data.rank.ToString();
            sb.Length = 0;
            sb.Append(data.length).Append("米");
            lblMyLength.text = sb.ToString();
            // In match mode the name comes from data.teamName. Otherwise it is the table name plus
            // 队, for example a table name X with count 4 gives "X队（4）".
            if (Singleton<FightModel>.Instance.mode == FightMode.Match)
            {
                sb.Length = 0;
                sb.Append(data.teamName).Append("（").Append(data.count).Append("）");
                lblMyName.text = sb.ToString();
            }
            else
            {
                sb.Length = 0;
                sb.Append(teamName).Append("队（").Append(data.count).Append("）");
                lblMyName.text = sb.ToString();
            }

        }
        else
        {
            // Same layout as the own-team branch, but written to the "other" labels.
            if (me.activeInHierarchy) me.SetActive(false);
            if (!other.activeInHierarchy) other.SetActive(true);
            lblIndex.text = data.rank.ToString();
            sb.Length = 0;
            sb.Append(data.length).Append("米");
            lblLength.text = sb.ToString();

            if (Singleton<FightModel>.Instance.mode == FightMode.Match)
            {
                sb.Length = 0;
                sb.Append(data.teamName).Append("（").Append(data.count).Append("）");
                lblName.text = sb.ToString();
            }
            else
            {
                sb.Length = 0;
                sb.Append(teamName).Append("队（").Append(data.count).Append("）");
                lblName.text = sb.ToString();
            }

        }
        SetRankImg(isMyTeam, data.rank);
    }
    /// <summary>
    /// 更新主题
    /// </summary>
    public void UpdateTheme()
    {
        //我的排名主题
        Color cMy = TData<TUITheme>.GetData(2).GetColor();
        // Theme 2 colours the player's own row and theme 1 colours the others; the More labels
        // keep their colour.
        lblMyIndex.color = cMy;
        lblMyName.color = cMy;
        lblMyLength.color = cMy;
        //别人的主题
        Color cOther = TData<TUITheme>.GetData(1).GetColor();
        lblIndex.color = cOther;
        lblName.color = cOther;
        lblLength.color = cOther;
    }
}
