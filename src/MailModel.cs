/*
 * Holds the mail list and the selected index, both read and written by MailView and MailControl. A
 * currentMail of -1 means no mail is selected. The request methods only forward to the matching
 * MailControl Send calls. The static helpers map read, attachment and selection states to sprite
 * names.
 */
using System.Collections.Generic;
using DORVOZA.Common;

public class MailModel : BaseModel<MailModel>
{
    public int currentMail = -1;
    public List<MailData> mails = new List<MailData>();

    public static string GetMailItemBg(bool isRead, bool isForceType)
    {
        // Selection overrides read state when choosing the background.
        if (isForceType)
            return "panel-xuanzhong";
        else if (isRead)
            return "panel-youjianhui";
        else
            return "panel-fensidiban";

    }

    public static string GetMailItemIcon(bool isRead, bool isAttachType)
    {
        // An attachment overrides read state when choosing the icon.
        if (isAttachType)
            return "button-youjian2";
        else if (isRead)
            return "button-youjian3";
        else
        return "button-youjian1";
    }

    public void GetMailList()
    {
        Singleton<MailControl>.Instance.Send2100_ShowMailBoxMsg();
    }

    public void GetCurrentMail(ulong mailID)
    {
        Singleton<MailControl>.Instance.Send2101_ShowMailDetailMsg(mailID);
    }

    public void GetMailAttaches(ulong mailID)
    {
        Singleton<MailControl>.Instance.Send2102_GetMailAttachesMsg(mailID);
    }

    public void DeleteMail(ulong mailID)
    {
        Singleton<MailControl>.Instance.Send2103_DelMailMsg(mailID);
    }

    /// <summary>
    /// Sorts in place by descending time with an exchange sort and returns the same list. For times
    /// [5, 9, 7]: i=0 swaps 9 forward to give [9, 5, 7]; i=1 swaps 7 and 5 to give [9, 7, 5].
    /// </summary>
    public List<MailData> SortMailByTimeStamp(List<MailData> list)
    {
        MailData temp;

        for (int i = 0; i < list.Count; i++)
        {
            for (int j = i + 1; j < list.Count; j++)
            {
                if (list[j].time > list[i].time)
                {
                    temp = list[j];
                    list[j] = list[i];
                    list[i] = temp;
                }
            }
        }

        return list;
    }

    public bool IsNumber(string str)
    {
        // Requires one or more digits and nothing else, so an empty string returns false.
        System.Text.RegularExpressions.Regex reg1 = new System.Text.RegularExpressions.Regex(@"^\d+$");
        return reg1.IsMatch(str);
    }
}
