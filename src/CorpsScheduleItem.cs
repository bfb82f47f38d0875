/*
 * Fills one row of the competition schedule list with its index, rest interval in minutes, start
 * time and war count. It wires a button that opens the match view for that index, and shows a
 * marker when the index equals the player's own schedule.
 */
using UnityEngine;
using Com.Data;
using DORVOZA.Common;

public class CorpsScheduleItem : ListItem<Com.Net.CompeteSchedule>
{
    public override void SetData(Com.Net.CompeteSchedule data)
    {
        base.SetData(data);
        SetText(data.compete_idx.ToString(), "LbId");
        // The rest interval is divided by 60 as an integer, so 150 becomes 2 before it is inserted
        // into language entry 240753.
        SetText(Com.Data.TLanguage.GetContent(240753, (int)data.rest_interval / 60), "LbSpace");
        SetText(CommonUtils.GetDateTimeBySecond(data.start_tick).ToString("yyyy-MM-dd HH:mm"), "LbTime");
        SetText(data.war_num.ToString(), "LbTurn");
        InitButton("BtnTeam", delegate(GameObject go)
        {
            Singleton<CorpsModel>.Instance.OpenMatchCorpsView((int)data.compete_idx);
        });

        GetComponentWithCache<UISprite>("SpMy").gameObject.SetActive(data.compete_idx == Singleton<CorpsModel>.Instance.MyScheduleIndex);
    }
}
