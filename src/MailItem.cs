/*
 * Shows one row of the mail list, made as a clone of a hidden template. SetData binds a MailData
 * and shows its title, date and read state. The SetRead overloads pick icon and background sprites
 * through MailModel's static helpers. GetCurrentMail requests the detail of the bound mail through
 * MailModel.
 */
using UnityEngine;
using Com.Data;
using DORVOZA.Common;

public class MailItem : ItemView
{
    public MailData mailData;

    private UISprite mailBg;
    private UISprite mailIcon;
    private UILabel mailTitle;
    private UILabel mailTime;

    public MailItem(GameObject go)
    {
        // The clone keeps the template's parent and position at unit scale, and MailView then
        // moves it with SetPos.
        transform = Object.Instantiate<GameObject>(go).transform;
        transform.parent = go.transform.parent;
        transform.localScale = Vector3.one;
        transform.localPosition = go.transform.localPosition;

        FillNameData(transform);

        mailBg = FindComponent<UISprite>("MailBg");
        mailIcon = FindComponent<UISprite>("MailIcon");

        mailTitle = FindComponent<UILabel>("MailTitle");
        mailTime = FindComponent<UILabel>("MailTime");
    }

    public void SetPos(Vector2 pos)
    {
        transform.localPosition = pos;
    }

    public  void SetData(MailData data)
    {
        mailData = data;

        SetRead(data.isRead);

        transform.gameObject.SetActive(true);
        mailTitle.text = data.title;

        System.DateTime time = CommonUtils.GetDateTimeBySecond(data.time);
        // The time in seconds is converted by CommonUtils and shown as year-month-day, dropping
        // the time of day.
        mailTime.text = time.ToString("yyyy-MM-dd");
    }

    /// <summary>
    /// A mail with attachments is always drawn as unread and its stored flag is left as it is. For
    /// other mails the flag is written back, so the no-argument SetRead keeps it later. forceType
    /// selects the highlighted background for the selected row.
    /// </summary>
    public void SetRead(bool isRead, bool forceType = false)
    {
        if (mailData.isAttachtype)
            isRead = false;
        else
            mailData.isRead = isRead;

        mailIcon.spriteName = MailModel.GetMailItemIcon(isRead, mailData.isAttachtype);
        mailBg.spriteName = MailModel.GetMailItemBg(isRead, forceType); 
    }

    /// <summary>
    /// Redraws the row from its stored flag without the highlight, which clears a previous
    /// selection.
    /// </summary>
    public void SetRead()
    {
        mailIcon.spriteName = MailModel.GetMailItemIcon(mailData.isRead, mailData.isAttachtype);
        mailBg.spriteName =  MailModel.GetMailItemBg(mailData.isRead, false);
    }

    public GameObject GetGameObject()
    {
        return transform.gameObject;
    }

    public Button GetButton()
    {
        return transform.GetComponent<Button>();
    }

    public void GetCurrentMail()
    {
        Singleton<MailModel>.Instance.GetCurrentMail(mailData.mailID);
    }

}
