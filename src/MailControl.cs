/*
 * Connects the mail screen to the server. Each Send method writes one request through Mail_21 with
 * World.pid and, where needed, a mail id. NetListener maps each reply id to its Rece handler.
 * Every handler parses the packet, logs it, closes WaitingView if it is open, then updates
 * MailModel and MailView. The list reply (2100) must fill MailModel.mails before a detail reply
 * (2101) can replace an entry by id. Attachment and delete replies remove entries based on
 * MailModel.currentMail, so a mail must be selected first.
 */
using System.Collections.Generic;
using Com.Data;
using Com.Net;
using DORVOZA.Common;

public class MailControl : BaseControl<MailControl>
{
    protected override void NetListener()
    {
        base.NetListener();

        // Each reply id is bound to the handler of the same number, matching the Send method that
        // issues that request.
        NetManager.Instance.AddCmd(2100, Rece2100_ShowMailBoxMsg);
        NetManager.Instance.AddCmd(2101, Rece2101_ShowMailDetailMsg);
        NetManager.Instance.AddCmd(2102, Rece2102_GetMailAttachesMsg);
        NetManager.Instance.AddCmd(2103, Rece2103_DelMailMsg);
    }

    public void Send2100_ShowMailBoxMsg()
    {
        // Only the player id is sent; the reply is handled by Rece2100_ShowMailBoxMsg.
        Mail_21.Send_2100(new System.IO.MemoryStream(), World.pid);
    }

    public void Rece2100_ShowMailBoxMsg(INetData data)
    {
        ShowMailBoxMsg_2100 info = new ShowMailBoxMsg_2100(data);
        OutLog.Debug(null, info.ToString());
        // The overlay is closed before the player check, so it also closes when the reply is then
        // dropped.
        if(Singleton<WaitingView>.Instance.isOpened)
            Singleton<WaitingView>.Instance.CloseView();

        // Replies addressed to another player id leave the model and view untouched.
        if (info.pid != World.pid)
            return;

        List<MailData> list = new List<MailData>();
        MailData data2;
        for (int i = 0; i < info.sc_mail_list.Count; i++)
        {
            data2 = new MailData(info.sc_mail_list[i]);
            OutLog.Debug(null, " mailID : " + info.sc_mail_list[i].mail_id);
            list.Add(data2);
        }

        // The whole list is replaced, sorted newest first, and AddMails then builds or reuses one
        // row per mail.
        Singleton<MailModel>.Instance.mails = Singleton<MailModel>.Instance.SortMailByTimeStamp(list);

        Singleton<MailView>.Instance.AddMails();
    }
     
    public void Send2101_ShowMailDetailMsg(ulong mailID)
    {
        OutLog.Debug(null, "Send2101_ShowMailDetailMsg:" + mailID);
        Mail_21.Send_2101(new System.IO.MemoryStream(), World.pid, mailID);
    }
    public void Rece2101_ShowMailDetailMsg(INetData data)
    {
        ShowMailDetailMsg_2101 info = new ShowMailDetailMsg_2101(data);
        OutLog.Debug(null, info.ToString());
        if (Singleton<WaitingView>.Instance.isOpened)
            Singleton<WaitingView>.Instance.CloseView();

        List<MailData> list = Singleton<MailModel>.Instance.mails;
        for (int i = 0; i < list.Count; i++)
        {
            // The first entry whose id matches is swapped for the detailed version in place, so
            // its index still equals currentMail. If nothing matches, the list is unchanged but
            // the view is still refreshed.
            if (list[i].mailID == info.mail_id && info.pid == World.pid)
            {
                list[i] = new MailData(info.sc_mail_detail);
                break;
            }
        }

        Singleton<MailModel>.Instance.mails = list;
        Singleton<MailView>.Instance.UpdateMailView();
    }

    public void Send2102_GetMailAttachesMsg(ulong mailID)
    {
       Mail_21.Send_2102(new System.IO.MemoryStream(), World.pid, mailID);
    }
    public void Rece2102_GetMailAttachesMsg(INetData data)
    {
        GetMailAttachesMsg_2102 info = new GetMailAttachesMsg_2102(data);
        OutLog.Debug(null, info.ToString());
        if (Singleton<WaitingView>.Instance.isOpened)
            Singleton<WaitingView>.Instance.CloseView();

        if (info.sc_result == 0)
        {
            // A mail id of 0 in the reply marks the collect-all request sent by OnClickBtnReadAll,
            // so it takes the bulk removal path.
            if (info.mail_id == 0)
                Singleton<MailView>.Instance.ReadAndRemoveMailAll();
            else
                Singleton<MailView>.Instance.ReadAndRemoveMail();
        }
    }

    public void Send2103_DelMailMsg(ulong mailID)
    {
        Mail_21.Send_2103(new System.IO.MemoryStream(), World.pid, mailID);
    }
    public void Rece2103_DelMailMsg(INetData data)
    {
        DelMailMsg_2103 info = new DelMailMsg_2103(data);
        OutLog.Debug(null, info.ToString());
        if (Singleton<WaitingView>.Instance.isOpened)
            Singleton<WaitingView>.Instance.CloseView();

        // A result of 0 counts as success: the selected entry is removed and a text is shown; any
        // other result only shows a different text.
        if (info.sc_result == 0)
        {
            Singleton<MailView>.Instance.ReadAndRemoveMail();
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240501), 2);
        }
        else
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240502), 2);
        }
    }
}
