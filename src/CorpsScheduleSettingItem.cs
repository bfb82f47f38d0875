/*
 * Shows one schedule row on the admin settings screen with the same fields and own-schedule marker
 * as the plain schedule row. A change button opens the group settings for this row's index. A
 * delete button asks for confirmation before sending a delete request.
 */
using UnityEngine;
using Com.Data;
using DORVOZA.Common;

public class CorpsScheduleSettingItem : ListItem<Com.Net.CompeteSchedule>
{
    public override void SetData(Com.Net.CompeteSchedule data)
    {
        base.SetData(data);

        SetText(data.compete_idx.ToString(), "LbId");
        SetText(Com.Data.TLanguage.GetContent(240753, (int)data.rest_interval / 60), "LbSpace");
        SetText(CommonUtils.GetDateTimeBySecond(data.start_tick).ToString("yyyy-MM-dd HH:mm"), "LbTime");
        SetText(data.war_num.ToString(), "LbTurn");
        InitButton("BtnChange", delegate(GameObject go)
        {
            Singleton<CorpsGroupSettingView>.Instance.OpenGroup((int)data.compete_idx);
        });
		

        GetComponentWithCache<UISprite>("SpMy").gameObject.SetActive(data.compete_idx == Singleton<CorpsModel>.Instance.MyScheduleIndex);
        InitButton("BtnDelete", OnClickDelete);
    }

    /// <summary>
    /// The confirm callback reads curData when the user confirms, not when the button was wired.
    /// </summary>
    void OnClickDelete(GameObject go)
    {
        // The row index is narrowed to a byte for request 2415. The settings view sends 0 on the
        // same request for its delete-all button.
        Singleton<ConfirmView>.Instance.ShowSureCancel(
            Com.Data.TLanguage.GetContent(241109),
            ConfirmBtnType.Sure,
            () => { Singleton<CorpsControl>.Instance.Send2415_DeleteSchedule((byte)curData.compete_idx); },
            ConfirmBtnType.Cancel, null);
    }
}
