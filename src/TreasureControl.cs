/*
 * Handles the treasure-map messages 3200 to 3206: it sends requests and, on every reply, closes
 * the waiting view if it is open before acting on the data. Replies that carry a result code
 * mostly just show a notice for the listed codes. Success branches patch the matching TreasureData
 * in TreasureModel's list, refresh the treasure views, and, for rewards, work out whether the exp
 * gain reaches the next level before calling the model's GetTreasureInfo. Send_OpenPicMsg routes a
 * map by its state to 3203, to 3204, or to a local notice.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using Com.Net;
using Com.Data;
using DORVOZA.Common;



/// <summary>
/// 百宝阁消息
/// </summary>
public class TreasureControl : BaseControl<TreasureControl>
{
    #region 通用方法
    protected override void NetListener()
    {
        base.NetListener();
        // Each command id is bound to its private reply handler; the handlers run only through
        // these bindings.
        Com.Net.NetManager.Instance.AddCmd(3200, Rece3200_ClickPicStateMsg);
        Com.Net.NetManager.Instance.AddCmd(3201, Rece3201_ShowExplorePicInfoMsg);
        Com.Net.NetManager.Instance.AddCmd(3202, Rece3202_AddPicMsg);
        Com.Net.NetManager.Instance.AddCmd(3203, Rece3203_OpenPicMsg);
        Com.Net.NetManager.Instance.AddCmd(3204, Rece3204_GetPicRewardMsg);
        Com.Net.NetManager.Instance.AddCmd(3205, Rece3205_OpenSpecialPicMsg);
        Com.Net.NetManager.Instance.AddCmd(3206, Rece3206_GetSPPicRewardMsg);
    }

    #endregion

    #region 3200(发送请求UI的宝图状态)
    public void Send_ClickPicStateMsg()
    {
        Com.Net.Treasure_Picture_32.Send_3200(new MemoryStream());
    }

    private void Rece3200_ClickPicStateMsg(INetData data)
    {
        ClickPicStateMsg_3200 _data = new ClickPicStateMsg_3200(data);
        OutLog.Debug(null, _data.ToString());
        // The tip state and countdown are passed on only while the login view is open; otherwise
        // they are dropped.
        if (Singleton<WaitingView>.Instance.isOpened)
        {
            Singleton<WaitingView>.Instance.CloseView(0);
        }
        if (Singleton<LoginView>.Instance.isOpened == true)
        {
            Singleton<LoginView>.Instance.UpdateTreasureTips(_data.sc_ui_state, _data.sc_count_down);
        }
    }

    #endregion

    #region 3201(请求百宝阁数据)
    public void Send_ShowExplorePicInfoMsg()
    {
        Com.Net.Treasure_Picture_32.Send_3201(new MemoryStream());
    }

    private void Rece3201_ShowExplorePicInfoMsg(INetData data)
    {
        ShowExplorePicInfoMsg_3201 _data = new ShowExplorePicInfoMsg_3201(data);
        OutLog.Debug(null, _data.ToString());
        if (Singleton<WaitingView>.Instance.isOpened)
        {
            Singleton<WaitingView>.Instance.CloseView(0);
        }
        Singleton<TreasureModel>.Instance.TreasureExp = _data.sc_explore_exp;
        Singleton<TreasureModel>.Instance.TreasureLevel = _data.sc_explore_lv;
        List<TreasurePicInfo> bl = _data.sc_treasure_pic_list;
        List<TreasureData> tdl = new List<TreasureData>();
        // Reset before the loop, so the flag ends true only if some map in the new list has state
        // 1.
        Singleton<TreasureModel>.Instance.isOpening = false;
        for (int i = 0; i < bl.Count; i++)
        {
            if (bl[i].state == 1)
            {
                Singleton<TreasureModel>.Instance.isOpening = true;
            }
            // Each received record becomes a new TreasureData, and the model's list is replaced as
            // a whole rather than merged.
            tdl.Add(new TreasureData(bl[i]));
        }
        Singleton<TreasureModel>.Instance.TreasureList = tdl;
        Singleton<TreasureView>.Instance.UpdateView();
    }

    #endregion

    #region 3202(获取事件时刷新数据)
    private void Rece3202_AddPicMsg(INetData data)
    {
        AddPicMsg_3202 _data = new AddPicMsg_3202(data);
        OutLog.Debug(null, _data.ToString());
        if (Singleton<WaitingView>.Instance.isOpened)
        {
            Singleton<WaitingView>.Instance.CloseView(0);
        }
        // Replaces the model's info object; no view is refreshed here.
        Singleton<TreasureModel>.Instance.TreasureInfo = new TreasureInfoData(_data);
    }
    #endregion

    #region 3203(打开宝图响应)
    /// <summary>
    /// 发单次
    /// </summary>
    public void Send_OpenPicMsg(byte index, byte state)
    {
        // States 0 and 1 send 3203 with the state as the operation, state 2 sends 3204, state 3
        // only shows a notice, and any other value does nothing.
        if (state == 0 || state == 1)
        {
            Com.Net.Treasure_Picture_32.Send_3203(new MemoryStream(), state, index);
        }
        else if (state == 2)
        {
            Com.Net.Treasure_Picture_32.Send_3204(new MemoryStream(), index);
        }
        else if(state == 3)
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240903), 2f);
        }
    }

    private void Rece3203_OpenPicMsg(INetData data)
    {
        OpenPicMsg_3203 _data = new OpenPicMsg_3203(data);
        OutLog.Debug(null, _data.ToString());
        if (Singleton<WaitingView>.Instance.isOpened)
        {
            Singleton<WaitingView>.Instance.CloseView(0);
        }
        // Codes 1 to 3 show failure notices. Code 4 turns on the map effect and opens a recharge
        // prompt whose callback closes the picture view. Any other code is handled as success.
        if (_data.sc_result == 1)
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240904), 2f);
        }
        else if (_data.sc_result == 2)
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240905), 2f);
        }
        else if (_data.sc_result == 3)
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240906), 2f);
        }
        else if (_data.sc_result == 4)
        {
            Singleton<TreasurePicView>.Instance.SetPicFx(true);
            Singleton<MallModel>.Instance.OpenRechargeConfirmView(()=> {
                Singleton<TreasurePicView>.Instance.CloseView();
            });
        }
        else
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240907), 2f);
            List<TreasureData> tdl = Singleton<TreasureModel>.Instance.TreasureList;
            TreasureData td = null;
            foreach (TreasureData _td in tdl)
            {
                // pic_index is one-based while TreasureData.index is zero-based, so pic_index 3
                // matches index 2.
                if (_td.index == _data.pic_index - 1)
                {
                    // Operation 0 gives state 1 and operation 1 gives state 2. Any other operation
                    // gives op_type + 1, so 2 gives 3.
                    if (_data.op_type == 0)
                    {
                        _td.state = 1;
                    }
                    else if (_data.op_type == 1)
                    {
                        _td.state = 2;
                    }
                    else
                    {
                        _td.state = (byte)(_data.op_type + 1);
                    }
                    _td.remainSec = _data.sc_count_down;
                    td = _td;
                    break;
                }
            }
            // isOpening now reflects only the map just updated, true when it was set to state 1.
            Singleton<TreasureModel>.Instance.isOpening = (td.state == 1);
            Singleton<TreasureModel>.Instance.TreasureList = tdl;
            Singleton<TreasurePicView>.Instance.UpdateView(td);
            Singleton<TreasureView>.Instance.UpdateView();
        }
    }
    #endregion
    #region 3204(捐赠情缘响应)
    private void Rece3204_GetPicRewardMsg(INetData data)
    {
        GetPicRewardMsg_3204 _data = new GetPicRewardMsg_3204(data);
        OutLog.Debug(null, _data.ToString());
        if (Singleton<WaitingView>.Instance.isOpened)
        {
            Singleton<WaitingView>.Instance.CloseView(0);
        }
        if (_data.sc_result == 1)
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240908), 2f);
        }
        else if (_data.sc_result == 3)
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240909), 2f);
        }
        else
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240910), 2f);
            List<TreasureData> tdl = Singleton<TreasureModel>.Instance.TreasureList;
            TreasureData td = null;
            for (int i = 0; i < tdl.Count; i++)
            {
                td = tdl[i];
                if (td.index == _data.pic_index - 1)
                {
                    // Sets the matched map to state 3 and clears its countdown.
                    td.state = 3;
                    td.remainSec = 0;
                    break;
                }
            }
            // The exp gain is read from the TTreasure config row for the matched map's id.
            int addExp = Com.Data.TData<TTreasure>.GetData(td.id).get_exp;
            Singleton<TreasureModel>.Instance.TreasureRewardList = _data.sc_item_id_list;
            Singleton<TreasureModel>.Instance.TreasureAddExp = addExp;
            int exp1 = Com.Data.TData<TTreasureLevel>.GetData(Singleton<TreasureModel>.Instance.TreasureLevel).exp;
            int exp2 = (int)Singleton<TreasureModel>.Instance.TreasureExp;
            int exp3 = TTreasureLevel.GetMaxExp();
            // Level-up is flagged when current exp plus the gain reaches this level's requirement
            // without exceeding the overall maximum. For example, requirement 100, exp 80 and gain
            // 30 give 110, which counts as a level-up if the maximum is at least 110.
            Singleton<TreasureModel>.Instance.TreasureLevelUp = (exp1 <= exp2 + addExp && !(exp2 + addExp > exp3));
            Singleton<TreasurePicView>.Instance.UpdateView(td);
            //提示完再去刷新界面
            Singleton<TreasureModel>.Instance.GetTreasureInfo();
        }

    }
    #endregion
    #region 3205(突破限制重新生成宝图)
    public void Send_OpenSpecialPicMsg(byte pic_id)
    {
        Com.Net.Treasure_Picture_32.Send_3205(new MemoryStream(), pic_id);
    }

    private void Rece3205_OpenSpecialPicMsg(INetData data)
    {
        OpenSpecialPicMsg_3205 _data = new OpenSpecialPicMsg_3205(data);
        OutLog.Debug(null, _data.ToString());
        if (Singleton<WaitingView>.Instance.isOpened)
        {
            Singleton<WaitingView>.Instance.CloseView(0);
        }
        // Only codes 1 and 2 have handling here; any other code just closes the waiting view.
        if (_data.sc_result == 1)
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240911), 2f);
        }
        else if (_data.sc_result == 2)
        {
            Singleton<TreasurePicView>.Instance.SetPicFx(true);
            Singleton<MallModel>.Instance.OpenRechargeConfirmView(() => {
                Singleton<TreasurePicView>.Instance.CloseView();
            });
        }
    }
    #endregion
    #region 3206(突破限制响应)
    public void Send_GetSPPicRewardMsg(byte pic_id)
    {
        Com.Net.Treasure_Picture_32.Send_3206(new MemoryStream(), pic_id);
    }

    private void Rece3206_GetSPPicRewardMsg(INetData data)
    {
        GetSPPicRewardMsg_3206 _data = new GetSPPicRewardMsg_3206(data);
        OutLog.Debug(null, _data.ToString());
        if (Singleton<WaitingView>.Instance.isOpened)
        {
            Singleton<WaitingView>.Instance.CloseView(0);
        }
        if (_data.sc_result == 1)
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240908), 2f);
        }
        else
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240910), 2f);
            List<TreasureData> tdl = Singleton<TreasureModel>.Instance.TreasureList;
            TreasureData td = null;
            for (int i = 0; i < tdl.Count; i++)
            {
                td = tdl[i];
                // Here the map is matched by its config id, whereas 3203 and 3204 match it by
                // index.
                if (td.id == _data.pic_id)
                {
                    td.state = 3;
                    td.remainSec = 0;
                    break;
                }
            }
            int addExp = Com.Data.TData<TTreasure>.GetData(td.id).get_exp;
            Singleton<TreasureModel>.Instance.TreasureRewardList = _data.sc_item_id_list;
            Singleton<TreasureModel>.Instance.TreasureAddExp = addExp;
            int exp1 = Com.Data.TData<TTreasureLevel>.GetData(Singleton<TreasureModel>.Instance.TreasureLevel).exp;
            int exp2 = (int)Singleton<TreasureModel>.Instance.TreasureExp;
            int exp3 = TTreasureLevel.GetMaxExp();
            // Same level-up rule as in the 3204 reply: the total must reach the current level's
            // requirement and stay within the maximum.
            Singleton<TreasureModel>.Instance.TreasureLevelUp = (exp1 <= exp2 + addExp && !(exp2 + addExp > exp3));
            Singleton<TreasurePicView>.Instance.UpdateView(td);
            //提示完再去刷新界面
            Singleton<TreasureModel>.Instance.GetTreasureInfo();
        }
    }
    #endregion
}
