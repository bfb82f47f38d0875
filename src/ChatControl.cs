/*
 * Routes private-chat network traffic. NetListener binds the reply handlers for commands 3600 to
 * 3606, and each Send method writes its request through PriviateChat_36 into a new MemoryStream.
 * Each reply is parsed into its message type, logged, and then passed to ChatModel or shown on a
 * view. Where replies carry sc_result, 0 means success and 1 or 2 show a notice by text id.
 */
using System.IO;
using Com.Net;
using Com.SDK;
using DORVOZA.Common;
using UnityEngine;

/// <summary>
/// 聊天controller
/// </summary>
public class ChatControl : BaseControl<ChatControl>
{
    /// <summary>
    /// The base listeners are kept, and each command number matches the Send method of the same
    /// number.
    /// </summary>
    protected override void NetListener()
    {
        base.NetListener();
        NetManager.Instance.AddCmd(3600, Rece3600_TalkToPerson);
        NetManager.Instance.AddCmd(3601, Rece3601_GetMessageList);
        NetManager.Instance.AddCmd(3602, Rece3602_SendMessage);
        NetManager.Instance.AddCmd(3603, Rece3603_NewMessageNotice);
        NetManager.Instance.AddCmd(3604, Rece3604_DeletePerson);
        NetManager.Instance.AddCmd(3605, Rece3605_SetAutoPlayVoice);
        NetManager.Instance.AddCmd(3606, Rece3606_UpdatePlayVoice);
    }

    /// <summary>
    /// 私聊
    /// </summary>
    /// <param name="pid"></param>
    public void Send3600_TalkToPerson(ulong pid)
    {
        // The waiting view opened here is closed only in Rece3600_TalkToPerson.
        Singleton<WaitingView>.Instance.OpenView();
        PriviateChat_36.Send_3600(new MemoryStream(), pid);
    }

    private void Rece3600_TalkToPerson(INetData data)
    {
        var msg = new ShowPrivatePlayerInfoMsg_3600(data);
        OutLog.Debug(this, msg);
        // Any result other than 0, 1 or 2 shows nothing, but the waiting view still closes below.
        if (msg.sc_result == 0)
            Singleton<ChatModel>.Instance.TalkToPersonHandle(msg);
        else if (msg.sc_result == 1)
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(241235);
        else if (msg.sc_result == 2)
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(241236);

        Singleton<WaitingView>.Instance.CloseView();
    }

    /// <summary>
    /// 拉取消息列表
    /// </summary>
    /// <param name="isNew">0: 否 1：是</param>
    /// <param name="pid"></param>
    public void Send3601_GetMessageList(ulong pid, int isNew = 0, int chanel = 0)
    {
        // Both values are narrowed to byte, so callers should keep them within 0–255.
        PriviateChat_36.Send_3601(new MemoryStream(), pid, (byte) isNew, (byte)chanel);
    }

    private void Rece3601_GetMessageList(INetData data)
    {
        var msg = new GetPlayerChatInfoMsg_3601(data);
        OutLog.Debug(this, msg);

        Singleton<ChatModel>.Instance.UpdateMsgList(msg);
    }

    /// <summary>
    /// 发送消息
    /// </summary>
    /// <param name="msg"></param>
    public void Send3602_SendMessage(SendMsgData msg)
    {
        PriviateChat_36.Send_3602(new MemoryStream(), msg.pid, msg.chanel, msg.msgType, msg.content, msg.json);
    }

    private void Rece3602_SendMessage(INetData data)
    {
        var msg = new SendChatMsg_3602(data);
        OutLog.Debug(this, msg);
        // The sender's own message is added to the view only after the server confirms it with
        // result 0.
        if (msg.sc_result == 0)
            Singleton<ChatModel>.Instance.AddMyMessageToView();
        else if (msg.sc_result == 1)
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(241235);
        else if (msg.sc_result == 2)
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(241236);
    }

    private void Rece3603_NewMessageNotice(INetData data)
    {
        var msg = new ChatRedPointMsg_3603(data);
        OutLog.Debug(this, msg);

        // When the private-chat view is open, the new-message flag for that peer is updated.
        // Otherwise the login view shows the unread count. The mark is set from a non-zero count
        // in either case.
        if (Singleton<ChatPmView>.Instance.isOpened)
        {
            Singleton<ChatModel>.Instance.UpdateNewMsgNotice(msg.sc_pid, msg.sc_flag == 1);
        }
        else
            Singleton<LoginView>.Instance.ShowNewChatPmMsg((int) msg.sc_new_chat_num);

        Singleton<LoginView>.Instance.UpdateChatPmMark(msg.sc_new_chat_num != 0);
    }

    /// <summary>
    /// 从聊天列表删除玩家
    /// </summary>
    /// <param name="pid"></param>
    public void Send3604_DeletePerson(ulong pid)
    {
        PriviateChat_36.Send_3604(new MemoryStream(), pid);
    }

    private void Rece3604_DeletePerson(INetData data)
    {
        var msg = new RemoveChatListMsg_3604(data);
        OutLog.Debug(this, msg);
        // The person is removed locally only on result 0; other results are ignored without any
        // notice.
        if (msg.sc_result == 0)
            Singleton<ChatModel>.Instance.DeletePerson(msg.pid);
    }

    /// <summary>
    /// 设置自动播放语音
    /// </summary>
    /// <param name="pid">玩家pid</param>
    /// <param name="isAuto">0 自动 1 非自动</param>
    public void Send3605_SetAutoPlayVoice(ulong pid, int isAuto)
    {
        PriviateChat_36.Send_3605(new MemoryStream(), pid, (byte) isAuto);
    }

    private void Rece3605_SetAutoPlayVoice(INetData data)
    {
        var msg = new SetAutoPlayMsg_3605(data);
        OutLog.Debug(this, msg);

        // Forwards true only when the reply's type equals 1.
        Singleton<ChatModel>.Instance.UpdateAutoPlay(msg.pid, msg.type == 1);
    }

    /// <summary>
    /// 更新语音消息已播放标识
    /// </summary>
    /// <param name="pid">玩家id</param>
    /// <param name="msgId">玩家msgid</param>
    public void Send3606_UpdateVoiceMsgPlay(ulong pid, ulong msgId)
    {
        PriviateChat_36.Send_3606(new MemoryStream(), pid, msgId);
    }

    /// <summary>
    /// The reply is only logged and causes no state change.
    /// </summary>
    private void Rece3606_UpdatePlayVoice(INetData data)
    {
        var msg = new MarkVoicePlayFlagMsg_3606(data);
        OutLog.Debug(this, msg);
    }
}
