/*
 * Shows a vote dialog built from VoteModel. Init clones one VoteItem for each numbered choice and
 * sets the title from the "title" entry. Each open requests vote information, then lays the view
 * out for voting (state 1) or results (state 2). Voting hides the tallies and arranges choices in
 * a grid; results hide the choice buttons and list the choices in a column with bars and
 * percentages. Closing reactivates everything those layouts hide, and Confirm sends the 1-based
 * choice recorded by ClickbtnChoice.
 */
using System;
using System.Collections.Generic;
using Com.Data;
using UnityEngine;
using DORVOZA.Common;

public class VoteView : BaseView<VoteView>
{
    private UILabel lblTitle;
    private GameObject itemClone;
    private GameObject ItemList;
    private Button btnConfirm;
    private Button btnCancel;
    private Button btnChoice;
    private UILabel lblVoteTitle;
    private UILabel lblNumber;
    private Button btnKnow;
    private UILabel lblVoteTime;

    private List<VoteItem> itemList = new List<VoteItem>();
    

    /// <summary>
    /// Layout constants in local units: grid row height 80; two columns start at x -120 and are 280
    /// wide; three columns start at x -160 and are 182 wide; the results column sits at x -163 from
    /// y 8 with 40-unit rows.
    /// </summary>
    private int itemHeight = 80;
    private int itemHeight2 = 40;
    private int itemStartX2 = -120;
    private int itemStartY2 = 0;
    private int itemWidth2 = 280;

    private int itemStartX3 = -160;
    private int itemStartY3 = 0;
    private int itemWidth3 = 182;

    private int itemShowX = -163;
    private int itemShowY = 8;

    #region - prop
    public override string prefabName { get { return "VoteView"; } }

    public override ViewLayer layerType { get { return ViewLayer.UI2; } }

    public override ViewType viewType { get { return ViewType.NormalView; } }

    public override bool isFullUI { get { return false; } }

    public override bool isNeedShowBg { get { return true; } }
    #endregion

    private Dictionary<string, string> voteContent;

    private DateTime startTime;
    private DateTime continueTime;

    protected override void Init()
    {
        btnConfirm = FindComponent<Button>("BtnConfirm");
        btnConfirm.FindChild("Label").GetComponent<UILabel>().text = TLanguage.GetContent(240716);
        btnConfirm.onClick = ClickbtnConfirm;

        btnCancel = FindComponent<Button>("BtnCancel");
        btnCancel.FindChild("Label").GetComponent<UILabel>().text = TLanguage.GetContent(240717);
        btnCancel.onClick = ClickbtnCancel;

        lblVoteTitle = FindComponent<UILabel>("LblVoteTitle");
        lblVoteTitle.text = TLanguage.GetContent(240715);

        lblTitle = FindComponent<UILabel>("LblTitle");

        itemClone = FindTransform("VoteItem").gameObject;
        ItemList = FindTransform("ItemList").gameObject;
        FindTransform("VoteItem").gameObject.SetActive(false);

        lblNumber = FindComponent<UILabel>("LblNumber");
        lblNumber.text = TLanguage.GetContent(240721, Singleton<VoteModel>.Instance.votePlayerNumber);

        btnKnow = FindComponent<Button>("BtnKnow");
        btnKnow.FindChild("Label").GetComponent<UILabel>().text = TLanguage.GetContent(240239);
        // The acknowledge button shares the cancel handler and simply closes the view.
        btnKnow.onClick = ClickbtnCancel;

        lblVoteTime = FindComponent<UILabel>("LblVoteTime");

        voteInit();
    }

    /// <summary>
    /// Drops the VoteItem references after the base teardown, so a later voteInit starts from an
    /// empty list.
    /// </summary>
    public override void Destory()
    {
        base.Destory();

        itemList.Clear();
    }
    /// <summary>
    /// Choice keys are the strings "1", "2", and so on. Every entry other than "title" counts as a
    /// choice, so a title plus four choices loops i = 1..4. A missing key only logs an error, and
    /// that choice is skipped.
    /// </summary>
    private void voteInit()
    {
        int checkTitlle = 0;
        voteContent = Singleton<VoteModel>.Instance.GetVoteContent();

        foreach (var voteData in voteContent)
        {
            if (voteData.Key == "title")
            {
                lblTitle.text = voteData.Value;
                checkTitlle = 1;
                break;
            }
        }
        if (checkTitlle == 0)
            OutLog.Error(null, "CANNOT FIND CHOICE TITLE");

        for (int i = 1; i <= voteContent.Count - 1; i++)
        {
            int checkVoteContentIndex = 0;
            foreach (var voteData in voteContent)
            {
                if (voteData.Key == Convert.ToString(i))
                {
                    VoteItem tempVoteItem = new VoteItem(itemClone);
                    tempVoteItem.SetActive(true);
                    tempVoteItem.SetData(voteData.Value);
                    itemList.Add(tempVoteItem);
                    checkVoteContentIndex = 1;
                    tempVoteItem.GetChoiceButton().onClick += ClickbtnChoice;
                    for (int j = 0; j < Singleton<VoteModel>.Instance.voteResult.Count; j++)
                    {
                        if (i == Singleton<VoteModel>.Instance.voteResult[j].index)
                        {
                            float rate;
                            if (Singleton<VoteModel>.Instance.votePlayerNumber != 0)
                            {
                                // Each rate is a share of all voters: 3 of 12 gives 0.25, shown as
                                // 25. The int cast truncates, so 1 of 3 shows 33. With no voters
                                // the rate is 0 instead of a division by zero.
                                rate = (((float)Singleton<VoteModel>.Instance.voteResult[j].result) * 1f) / Singleton<VoteModel>.Instance.votePlayerNumber;
                            }
                            else
                            {
                                rate = 0;
                            }
                            tempVoteItem.SetBarSize(rate);
                            tempVoteItem.SetPercent((int)(rate * 100));
                        }
                    }
                    break;
                }
            }
            if (checkVoteContentIndex == 0)
                OutLog.Error(null, "VOTE CHOICE ERROR");
        }
    }
    protected override void HanderAfterOpenView()
    {
        base.HanderAfterOpenView();

        Singleton<VoteControl>.Instance.Send2511_VoteInformation();

        voteStateUpdate();
        // Opening the view clears the vote mark shown on LoginView.
        Singleton<LoginView>.Instance.UpdateVoteMark(false);

        startTime = Singleton<VoteModel>.Instance.startTime;
        continueTime = Singleton<VoteModel>.Instance.continueTime;

        // Both states print the start and end month, day and hour; only the text template differs
        // between voting and results.
        if (Singleton<VoteModel>.Instance.state == 1)
        {
            lblVoteTime.text = TLanguage.GetContent(240809, startTime.Month, startTime.Day, startTime.Hour,
                                                                     continueTime.Month, continueTime.Day, continueTime.Hour);
        }
        else if (Singleton<VoteModel>.Instance.state == 2)
        {
            lblVoteTime.text = TLanguage.GetContent(240810, startTime.Month, startTime.Day, startTime.Hour,
                                                                     continueTime.Month, continueTime.Day, continueTime.Hour);
        }
    }

    /// <summary>
    /// Only hides or moves objects for the current state. HanderBeforeCloseView re-enables them, so
    /// the other state's layout has everything it needs.
    /// </summary>
    private void voteStateUpdate()
    { 
        if (Singleton<VoteModel>.Instance.state == 1)
        {
            FindTransform("LblNumber").gameObject.SetActive(false);
            FindTransform("BtnKnow").gameObject.SetActive(false);
            for (int i = 0; i < itemList.Count; i++)
            {
                itemList[i].GetBar().gameObject.SetActive(false);
                itemList[i].GetPercent().gameObject.SetActive(false);
            }
        }
        else if (Singleton<VoteModel>.Instance.state == 2)
        {
            FindTransform("BtnConfirm").gameObject.SetActive(false);
            FindTransform("BtnCancel").gameObject.SetActive(false);
            for (int i = 0; i < itemList.Count; i++)
            {
                itemList[i].GetChoiceButton().gameObject.SetActive(false);
            }
            lblVoteTitle.text = TLanguage.GetContent(240722);
            // In results mode the title moves to y 113 and turns a fixed blue.
            lblTitle.transform.localPosition = new Vector3(0, 113, 0);
            lblTitle.color = GetColor("#6092e0");
            lblNumber.text = TLanguage.GetContent(240721, Singleton<VoteModel>.Instance.votePlayerNumber);
            for (int i = 0; i < itemList.Count; i++)
            {
                for (int j = 0; j < Singleton<VoteModel>.Instance.voteResult.Count; j++)
                {
                    // voteResult indices are 1-based while itemList is 0-based, hence the minus
                    // one: result index 2 updates itemList[1].
                    if (i == Singleton<VoteModel>.Instance.voteResult[j].index - 1)
                    {
                        float rate;
                        if (Singleton<VoteModel>.Instance.votePlayerNumber != 0)
                        {
                            rate = (((float)Singleton<VoteModel>.Instance.voteResult[j].result) * 1f) / Singleton<VoteModel>.Instance.votePlayerNumber;
                        }
                        else
                        {
                            rate = 0;
                        }
                        itemList[i].SetBarSize(rate);
                        itemList[i].SetPercent((int)(rate * 100));
                    }
                }
            }
        }
        else 
        {
            // Any other state leaves the layout as Init built it and only logs an error.
            OutLog.Error(null,"VOTE STATE = "+Singleton<VoteModel>.Instance.state+" VOTE STATE ERROR");
        }
        SetPosition();
    }

    protected override void HanderBeforeCloseView()
    {
        base.HanderBeforeCloseView();

        FindTransform("LblNumber").gameObject.SetActive(true);
        FindTransform("BtnKnow").gameObject.SetActive(true);
        FindTransform("BtnConfirm").gameObject.SetActive(true);
        FindTransform("BtnCancel").gameObject.SetActive(true);

        for (int i = 0; i < itemList.Count; i++)
        {
            itemList[i].GetBar().gameObject.SetActive(true);
            itemList[i].GetPercent().gameObject.SetActive(true);
            itemList[i].GetChoiceButton().gameObject.SetActive(true);
        }
    }

    private void SetPosition()
    {
        if (Singleton<VoteModel>.Instance.state == 1)
        {
            // Even counts use two columns. With four choices, item 3 lands at x -120 + 280 = 160
            // and y -80.
            if (itemList.Count % 2 == 0)
            {
                for (int i = 0; i < itemList.Count; i++)
                {
                    itemList[i].SetPos(new Vector2(itemStartX2 + (i % 2) * itemWidth2, itemStartY2 - (i / 2) * itemHeight));
                }
            }
            // Counts divisible by three use three columns. For six choices both branches run, and
            // this one runs last, so it decides the layout: item 4 goes to x -160 + 182 = 22, y
            // -80.
            if (itemList.Count % 3 == 0)
            {
                for (int i = 0; i < itemList.Count; i++)
                {
                    itemList[i].SetPos(new Vector2(itemStartX3 + (i % 3) * itemWidth3, itemStartY3 - (i / 3) * itemHeight));
                }
            }
        }
        else if (Singleton<VoteModel>.Instance.state == 2)
        {
            for (int i = 0; i < itemList.Count; i++)
            {
                // Results list one choice per 40-unit row, so item 2 sits at y 8 - 80 = -72.
                itemList[i].SetPos(new Vector2(itemShowX, itemShowY - i * itemHeight2));
            } 
        }
    }
    private Color GetColor(string value)
    {
        Color tColor;
        // Parses an HTML hex colour such as "#6092e0" into a Unity Color.
        ColorUtility.TryParseHtmlString(value, out tColor);
        return tColor;
    }
    #region - click
    void ClickbtnConfirm(GameObject go)
    {
        // playerChoice holds the 1-based choice number set by ClickbtnChoice and is sent as a
        // byte.
        Singleton<VoteControl>.Instance.Send2512_PlayerVote((byte)Singleton<VoteModel>.Instance.playerChoice); 
    }

    void ClickbtnChoice(GameObject go)
    {
        for (int i = 0; i < itemList.Count; i++)
        {
            // Only the item whose button is the clicked object shows its image and highlight.
            // Every other item is cleared, so only one choice is marked at a time.
            itemList[i].GetImg().SetActive(itemList[i].GetButton() == go);
            itemList[i].GetHighlight().SetActive(itemList[i].GetButton() == go);
            if (itemList[i].GetButton() == go)
                Singleton<VoteModel>.Instance.playerChoice = i + 1;
        }
    }

    void ClickbtnCancel(GameObject go)
    {
        CloseView();
    }
    #endregion
}
