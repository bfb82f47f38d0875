/*
 * Runs the mail window, with the mail list on the left and the selected mail on the right. Opening
 * it shows WaitingView, hides the panels and requests the list. MailControl's replies then call
 * AddMails, UpdateMailView, ReadAndRemoveMail and ReadAndRemoveMailAll. Mail rows and reward cells
 * are kept in pools and reused, and extra ones are hidden rather than destroyed.
 * MailModel.currentMail indexes both MailModel.mails and ListMailItem, so row i must always show
 * mails[i]. After each removal, ResetCurrentMail selects the first mail and requests its detail.
 */
using UnityEngine;
using System.Collections.Generic;
using Com.Data;
using DORVOZA.Common;

public class MailView : BaseView<MailView>
{
    /// <summary>
    /// Starting position of the reward group, captured in Init and shifted down by the content
    /// height for each mail.
    /// </summary>
    Vector2 goRewardPos;

    UISprite mailContentBackground;

    GameObject goEmpty;
    UILabel mailEmptyContent;

    GameObject goContent;
    UILabel mailTitle;
    UILabel rewardLabel;
    UILabel mailContent;

    UIScrollView mailList;
    UIScrollView contentContainer;

    GameObject mailItemClone;
    GameObject rewardItemClone;


    uint rewardItemGap = 90;
    /// <summary>
    /// Vertical step between mail rows in UpdateMailList.
    /// </summary>
    uint mailItemGap = 110;

    Button btnRead;
    Button btnReadAll;
    Button btnDelete;
    Button btnOpenUrl;

    /// <summary>
    /// URL found in the current mail's content; it is empty when there is none, and the open button
    /// is then hidden.
    /// </summary>
    string mailUrl = "";

    Button btnClose;

    /// <summary>
    /// Row pool indexed like MailModel.mails. It only grows, in AddMails, and surplus rows are
    /// hidden.
    /// </summary>
    List<MailItem> ListMailItem = new List<MailItem>();

    List<MailRewardItem> ListMailRewardItem = new List<MailRewardItem>();

    GameObject goReward;

    public override string prefabName
    {
        get
        {
            return "MailView";
        }
    }
    public override ViewLayer layerType
    {
        get
        {
            return ViewLayer.UI2;
        }
    }

    public override ViewType viewType
    {
        get
        {
            return ViewType.NormalView;
        }
    }

    public override bool isFullUI
    {
        get
        {
            return true;
        }
    }

    public override bool isNeedShowBg
    {
        get
        {
            return true;
        }
    }

    #region 系统函数
    protected override void Init()
    {
        goEmpty = FindTransform("GoEmpty").gameObject;
        goContent = FindTransform("GoContent").gameObject;
        goReward = FindTransform("GoReward").gameObject;

        mailList = FindComponent<UIScrollView>("MailList");
        contentContainer = FindComponent<UIScrollView>("ContentPanel");

        mailTitle = FindComponent<UILabel>("MailContentTitle");
        mailEmptyContent = FindComponent<UILabel>("MailEmpty");

        mailContentBackground = FindComponent<UISprite>("MailContentBackground");
        rewardLabel = FindComponent<UILabel>("RewardLabel");
        mailContent = FindComponent<UILabel>("MailContent");

        mailItemClone = FindTransform("MailItem").gameObject;
        rewardItemClone = FindTransform("RewardItem").gameObject;

        btnRead = FindComponent<Button>("BtnRead");
        btnReadAll = FindComponent<Button>("BtnReadAll");
        btnDelete = FindComponent<Button>("BtnDelete");
        btnOpenUrl = FindComponent<Button>("BtnOpenUrl");
        btnClose = FindComponent<Button>("BtnClose");

        btnRead.onClick = OnClickBtnRead;
        btnReadAll.onClick = OnClickBtnReadAll;
        btnDelete.onClick = OnClickBtnDelete;
        btnOpenUrl.onClick = OnClickBtnOpenUrl;

        btnClose.onClick = OnClickBtnClose;

        //隐藏模板
        mailItemClone.SetActive(false);
        rewardItemClone.SetActive(false);
        //奖品列表起点坐标
        goRewardPos = goReward.transform.localPosition;
    }

    protected override void HanderAfterOpenView()
    {
        base.HanderAfterOpenView();

        // Closed by whichever reply arrives, or by UpdateMailView.
        Singleton<WaitingView>.Instance.OpenView();//等数据返回关闭

        // Panels stay hidden until the list reply lets UpdateMailView decide which ones to show.
        HideView();

        //拿取所有的邮件发送指令
        Singleton<MailModel>.Instance.GetMailList();
    }

    protected override void HanderBeforeCloseView()
    {
        base.HanderBeforeCloseView();

        ClearView();
    }

    public override void Destory()
    {
        base.Destory();

        ListMailItem.Clear();
        ListMailRewardItem.Clear();
    }
    #endregion



    #region 更新接口
    /// <summary>
    /// 更新列表
    /// </summary>
    public void UpdateMailList()
    {
        // Calls made while the window is closed or not yet loaded are ignored, so late replies do
        // nothing.
        if (!isOpened || !isLoaded)
            return;

        // Rows start at the template's position and step down by mailItemGap. Row 2, for example,
        // sits 220 below the template.
        float gameZeroX = mailItemClone.transform.localPosition.x;
        float gameZeroY = mailItemClone.transform.localPosition.y;

        Vector2 pos = new Vector2(gameZeroX, gameZeroY);

        List<MailData> list = Singleton<MailModel>.Instance.mails;

        for (int i = 0; i < ListMailItem.Count; i++)
        {
            if (i < list.Count)
            {
                ListMailItem[i].SetData(list[i]);
                ListMailItem[i].SetPos(pos);

                pos.y -= mailItemGap;
            }
            else
                ListMailItem[i].SetActive(false);
        }

        // Scrolls the list back to its start after the rows are moved.
        mailList.ResetPosition();

        SetGetAttachAllBtn();
    }

    /// <summary>
    /// 更新左侧邮件列表和右侧邮件信息
    /// </summary>
    public void UpdateMailView()
    {
        if (!isOpened || !isLoaded)
            return;

        if (Singleton<WaitingView>.Instance.isOpened)
            Singleton<WaitingView>.Instance.CloseView();

        // With no selection the empty panel is shown in place of the content panel.
        bool noMail = Singleton<MailModel>.Instance.currentMail == -1;

        //更新无邮件时的提示
        SetEmptyContent();

        NGUITools.SetActive(mailContentBackground, !noMail);

        goEmpty.SetActive(noMail);
        goContent.SetActive(!noMail);

        if (!noMail)
        { 
            //更新邮件详细信息
            List<MailData> list = Singleton<MailModel>.Instance.mails;

            // currentMail must be a valid index into mails whenever it is not -1.
            MailData mail = list[Singleton<MailModel>.Instance.currentMail];

            mailTitle.text = mail.title;

            mailContent.text = mail.content;

            // The URL is taken from the label after the content is assigned.
            mailUrl = CommonUtils.GetUrlAtString(mailContent.text);

            btnOpenUrl.SetActive(!string.IsNullOrEmpty(mailUrl));

            //更新奖品的位置
            SetRewardContentPos(mailContent.GetComponent<UIWidget>().height);

            //更新奖品内容
            SetMailRewardItems(mail.items);

            // Mails with attachments show the collect button, and the others show the delete
            // button.
            btnRead.SetActive(mail.isAttachtype);
            btnDelete.SetActive(!mail.isAttachtype);

            NGUITools.SetActive(rewardLabel, mail.isAttachtype);
        }

        contentContainer.ResetPosition();
    }

    void SetEmptyContent()
    {
        // A different text id is shown depending on whether the list is empty.
        if (Singleton<MailModel>.Instance.mails.Count > 0)
            mailEmptyContent.text = TLanguage.GetContent(240495);
        else
            mailEmptyContent.text = TLanguage.GetContent(240496);
    }

    /// <summary>
    /// The collect-all button is shown if at least one mail carries attachments.
    /// </summary>
    void SetGetAttachAllBtn()
    {
        List<MailData> list = Singleton<MailModel>.Instance.mails;
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].isAttachtype)
            {
                btnReadAll.SetActive(true);
                return;
            }
        }

        btnReadAll.SetActive(false);
    }

    /// <summary>
    /// //重置当前邮件并更新
    /// </summary>
    void ResetCurrentMail()
    {
        List<MailData> list = Singleton<MailModel>.Instance.mails;

        if (list.Count > 0)
        {
            // Selects the first row, requests its detail and highlights it. The detail reply
            // refreshes the view again. This needs ListMailItem to have a row whenever mails is
            // not empty.
            Singleton<MailModel>.Instance.currentMail = 0;

            ListMailItem[0].GetCurrentMail();
            ListMailItem[0].SetRead(true, true);
            mailList.ResetPosition();
        }
        else
        {
            Singleton<MailModel>.Instance.currentMail = -1;
        }
        UpdateMailView();
    }
    #endregion

    public void AddMails()
    {
        if (!isLoaded || !isOpened)
            return;

        List<MailData> list = Singleton<MailModel>.Instance.mails;

        MailItem mailItem;
        // Grows the pool to the list length. New rows get the click handler once, and existing
        // rows are reused as they are.
        for (int i = 0; i < list.Count; i++)
        {
            if (i >= ListMailItem.Count)
            {
                mailItem = new MailItem(mailItemClone);
                mailItem.GetButton().onClick = OnClickOpenMail;
                ListMailItem.Add(mailItem);
            }
            else
            {
                mailItem = ListMailItem[i];
            }
        }

        UpdateMailList();

        UpdateMailView();

    }

    #region 设置不同邮件所附带的信息
    /// <summary>
    /// 从邮件详细里面找到奖励设置原始位置
    /// </summary>
    void SetRewardContentPos(float ContentHeight)
    {
        // The reward group moves down by the content height less 120. For a height of 200 it ends
        // up 80 below its start.
        Vector2 rewardPos = new Vector2(goRewardPos.x, goRewardPos.y - ContentHeight + 120);
        goReward.transform.localPosition = rewardPos;
    }

    /// <summary>
    /// 奖励列表--右边
    /// </summary>
    void SetMailRewardItems(List<MailRewardData> list)
    {
        MailRewardItem mailRewardItem;
        Vector2 pos = Vector2.zero;

        // Cells are created on demand or reused, filled, then placed on the grid.
        for (int i = 0; i < list.Count; i++)//邮件总的奖励
        {
            if (i >= ListMailRewardItem.Count)
            {
                mailRewardItem = new MailRewardItem(rewardItemClone);
                mailRewardItem.SetData(list[i]);
                ListMailRewardItem.Add(mailRewardItem);
            }
            else
            {
                mailRewardItem = ListMailRewardItem[i];
                mailRewardItem.SetData(list[i]);
            }

            pos = GetItemPos(pos, i);
            mailRewardItem.SetPos(pos);
        }

        // Hides cells left over from a mail with more rewards.
        for (int i = 0; i < ListMailRewardItem.Count; i++)
        {
            ListMailRewardItem[i].SetActive(i < list.Count);
        }

    }
    /// <summary>
    /// 计算 每一行的排列
    /// </summary>
    Vector2 GetItemPos(Vector2 pos, int index)
    {
        float gameZeroX = rewardItemClone.transform.localPosition.x;
        float gameZeroY = rewardItemClone.transform.localPosition.y;

        // Five cells per row, 103 apart across and 90 apart down. Index 7 is column 2 of row 1,
        // which gives x+206 and y−90. The incoming pos only carries the result.
        pos.x = gameZeroX + 103 * (index % 5);
        pos.y = gameZeroY - 90 * (index / 5);

        return pos;
    }
    #endregion

    public void ReadAndRemoveMail()
    {
        if (!isOpened || !isLoaded)
            return;

        List<MailData> list = Singleton<MailModel>.Instance.mails;

        // Removes the selected entry. UpdateMailList then rebinds the rows to the shorter list,
        // and ResetCurrentMail selects the first mail.
        list.RemoveAt(Singleton<MailModel>.Instance.currentMail);

        Singleton<MailModel>.Instance.mails = list;

        UpdateMailList();

        ResetCurrentMail();
    }

    public void ReadAndRemoveMailAll()
    {
        if (!isOpened || !isLoaded)
            return;

        List<int> removeList = new List<int>();

        List<MailData> list = Singleton<MailModel>.Instance.mails;

        // Finds the visible rows whose mails carry attachments. This relies on row i showing
        // mails[i].
        for (int i = 0; i < ListMailItem.Count; i++)
        {
            if (ListMailItem[i].GetGameObject().activeSelf && ListMailItem[i].mailData.isAttachtype)
                removeList.Add(i);
        }

        if (removeList.Count > 0)
        {   
            // removeList is in ascending order, so removing from the end keeps the earlier indices
            // valid. For [1, 3], index 3 goes first, then index 1.
            for (int i = removeList.Count; i > 0; i--)
                list.RemoveAt(removeList[i - 1]);
        }
        else
        {
            //提示没有邮件
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240497) ,2);
            return;
        }

        Singleton<MailModel>.Instance.mails = list;

        UpdateMailList();

        ResetCurrentMail();
    }


    ulong GetCurrentMailID()
    {
        int index = Singleton<MailModel>.Instance.currentMail;
        // Reads the id from the selected row, not from the model list.
        ulong curMailID = ListMailItem[index].mailData.mailID;
        return curMailID;
    }

    #region 隐藏显示
    void HideView()
    {
        mailItemClone.SetActive(false);
        btnReadAll.SetActive(false);
        goEmpty.SetActive(false);
        goContent.SetActive(false);
        NGUITools.SetActive(mailContentBackground, false);
    }

    void ClearView()
    {
        // The selection is cleared on close so the next open starts with no mail chosen.
        Singleton<MailModel>.Instance.currentMail = -1;   

        for (int i = 0; i < ListMailItem.Count; i++)
            ListMailItem[i].SetActive(false);

        mailList.ResetPosition();
    }
    #endregion

    #region 点击处理
    void OnClickOpenMail(GameObject go)
    {
        MailItem mailItem;
        for (int i = 0; i < ListMailItem.Count; i++)
        {
            mailItem = ListMailItem[i];
            if (mailItem.GetGameObject() == go)
            {
                // Set before the detail request so that the reply's UpdateMailView shows this
                // index.
                Singleton<MailModel>.Instance.currentMail = i;

                mailItem.GetCurrentMail();
                mailItem.SetRead(true, true);
            }
            else if (mailItem.mailData.isAttachtype)
            {
                mailItem.SetRead(false, false);
            }
            else
            {
                mailItem.SetRead();
            }
        }
       
    }

    void OnClickBtnRead(GameObject go)
    {
        Singleton<WaitingView>.Instance.OpenView();
        Singleton<MailModel>.Instance.GetMailAttaches(GetCurrentMailID());
    }
    void OnClickBtnReadAll(GameObject go)
    {
        Singleton<WaitingView>.Instance.OpenView();

        // An id of 0 asks for all attachments at once, which Rece2102 handles with bulk removal.
        Singleton<MailModel>.Instance.GetMailAttaches(0);
        
    }
    void OnClickBtnDelete(GameObject go)
    {
        // The delete request is sent only after the confirm button is pressed; cancel does
        // nothing.
        Singleton<ConfirmView>.Instance.ShowSureCancel(TLanguage.GetContent(240498),
            ConfirmBtnType.Sure, () =>
            {
                Singleton<WaitingView>.Instance.OpenView();
                Singleton<MailModel>.Instance.DeleteMail(GetCurrentMailID());

            }, ConfirmBtnType.Cancel, null);
    }

    void OnClickBtnOpenUrl(GameObject go)
    {
        Application.OpenURL(mailUrl);
    }

    void OnClickBtnClose(GameObject go)
    {
        CloseView();
    }
    #endregion

}
