/*
 * Builds one stage row of an achievement's detail panel by cloning a template object beside it and
 * filling its labels and sprites. The constructor copies the template under the same parent,
 * indexes every descendant by name, and caches the widgets. SetData then looks up the
 * achievement's table row by id and writes the name, stage text, icon, stage background, locked
 * mask, score and either a completion date or a progress line.
 */
using Com.Data;
using UnityEngine;
using DORVOZA.Common;

public class AchieveDetailItem : ItemView
{
    private AchievementData adata;

    private UISprite spHead;
    private UISprite bgHead;
    private UISprite itemMask;
    private UILabel lblName;
    private UILabel lblTime;
    private UILabel lblScore;
    private UILabel lblDesc;


    public AchieveDetailItem(GameObject go)
    {
        // The clone keeps the template's parent, local position and unit scale, so callers only
        // shift it along x afterwards.
        transform = UnityEngine.GameObject.Instantiate(go).transform;
        transform.parent = go.transform.parent;
        transform.localScale = UnityEngine.Vector3.one;
        transform.localPosition = go.transform.localPosition;
        // Must run before the FindComponent calls below, which look names up in the index this
        // fills.
        FillNameData(transform);

        lblName = FindComponent<UILabel>("LblName");
        lblTime = FindComponent<UILabel>("LblTime");
        lblScore = FindComponent<UILabel>("LblScore");
        lblDesc = FindComponent<UILabel>("LblDesc");
        spHead = FindComponent<UISprite>("SpHead");
        bgHead = FindComponent<UISprite>("BgHead");
        itemMask = FindComponent<UISprite>("ItemMask");
    }

    public void SetData(AchievementData data, int level)
    {
        TAchievement aData = TData<TAchievement>.GetData(data.id);
        if (aData == null)
        {
            OutLog.Error(null , "error AchievementDetail id:" + data.id);
            // Returning here leaves adata and the labels from any earlier call unchanged.
            return;
        }
        adata = data;
        lblName.text = aData.name;
        lblDesc.text = aData.stage_desc[level];
        spHead.spriteName = aData.image;
        bgHead.spriteName = Singleton<AchievementModel>.Instance.GetBgByLevel(level);
        // The mask covers stages above the level already reached; with data.level 1, stages 2 and
        // 3 are masked.
        NGUITools.SetActive(itemMask, level > this.adata.level);
        lblScore.text = TLanguage.GetContent(241217) + aData.score[level];

        int tickCount = data.tick.Count;
        // With two ticks, stages 1 and 2 show the date of the most recent tick, while stage 3
        // shows achieve_num against that stage's target.
        if (tickCount >= level)
            lblTime.text = CommonUtils.GetDateTimeBySecond(data.tick[tickCount - 1]).ToString("yyyy.MM.dd") + TLanguage.GetContent(241224);
        else
            lblTime.text = TLanguage.GetContent(241218, data.achieve_num, aData.achieve[level]);

    }
}
