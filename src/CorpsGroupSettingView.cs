/*
 * Lets a user edit one competition schedule group on two tabs: ten team-id rows on the first tab,
 * and start time, duration, round count and rest interval on the second. OpenGroup stores the
 * group index before opening the view. After opening, an index above zero loads that group's
 * CompeteSchedule from CorpsModel through UpdateView. OnClickSave reads the inputs back, turns
 * minutes into seconds and sends request 2414, then opens the WaitingView that UpdateView closes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Com.Game;
using Com.Net;
using Com.Data;
using Com.Game.Data;
using DORVOZA.Common;

public class CorpsGroupSettingView : BaseView<CorpsGroupSettingView>
{
    /// <summary>
    /// TeamNum is the number of team input rows, and Row is how many rows fit in one column before
    /// the layout starts a new column.
    /// </summary>
    const int TeamNum = 10;
    const int Row = 5;

    /// <summary>
    /// Schedule group being edited. It selects the data loaded after opening and is sent as a byte
    /// on save.
    /// </summary>
    int groupIndex;

    TabButtonList tabBtn;
    GameObject goTeam;    
    GameObject goTime;

    UIInput iptStartTime;
    UIInput iptTime;
    UIInput iptTurn;
    UIInput iptSpace;

    /// <summary>
    /// Holds one entry per team row, in display order, so that index i matches team slot i+1. It is
    /// filled once in Init and emptied in Destory.
    /// </summary>
    List<CorpsTeamInputItem> teamInputs = new List<CorpsTeamInputItem>();

    public override string prefabName
    {
        get
        {
            return "CorpsGroupSettingView";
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

    public override ViewType viewType
    {
        get
        {
            return ViewType.NormalView;
        }
    }
    public override ViewLayer layerType
    {
        get
        {
            return ViewLayer.UI2;
        }
    }

    /// <summary>
    /// Sets the group before OpenView so that HanderAfterOpenView can read it. The default 0 loads
    /// no schedule.
    /// </summary>
    public void OpenGroup(int index=0)
    {
        groupIndex = index;
        OpenView();
    }

    protected override void Init()
    {
        base.Init();

        InitTeamItem();

        this.FindComponent<Button>("BtnClose").onClick = (go) => { CloseView(); };

        goTeam = FindTransform("GoTabTeam").gameObject;
        goTime = FindTransform("GoTabTime").gameObject;
        iptStartTime = this.FindComponent<UIInput>("InputStartTime");
        iptTime = this.FindComponent<UIInput>("InputTime");
        iptTurn = this.FindComponent<UIInput>("InputTurn");
        iptSpace = this.FindComponent<UIInput>("InputSpace");

        tabBtn = new TabButtonList();
        tabBtn.AddButton(this.FindComponent<Button>("BtnTeam"));
        tabBtn.AddButton(this.FindComponent<Button>("BtnTime"));
        tabBtn.SetOnSelectAction(OnTabChange);
        // Opens on the team tab. BtnNext below switches to the time tab.
        tabBtn.Select(0);

        this.FindComponent<Button>("BtnNext").onClick = delegate(GameObject go1)
        {
            tabBtn.Select(1);
        };

        this.FindComponent<Button>("BtnSave").onClick = OnClickSave;

        this.FindComponent<Button>("BtnTeam").label.text = TLanguage.GetContent(241107);
        this.FindComponent<Button>("BtnTime").label.text = TLanguage.GetContent(241106);
        this.FindComponent<Button>("BtnNext").label.text = TLanguage.GetContent(241108);
        this.FindComponent<Button>("BtnSave").label.text = TLanguage.GetContent(240336);

        this.FindComponent<UILabel>("TtlName").text = TLanguage.GetContent(241102);
        this.FindComponent<UILabel>("TtlName1").text = TLanguage.GetContent(241103);
        this.FindComponent<UILabel>("TtlName2").text = TLanguage.GetContent(241104);
        this.FindComponent<UILabel>("TtlName3").text = TLanguage.GetContent(241105);
    }

    /// <summary>
    /// The prefab item "GoItem" becomes slot 1, and nine clones fill slots 2 to 10. Each column
    /// holds Row items. Going down a column moves the item 90 units lower, and moving to the next
    /// column shifts it 450 units to the right.
    /// </summary>
    void InitTeamItem()
    {
        GameObject itemClone = FindTransform("GoItem").gameObject;
        CorpsTeamInputItem item = new CorpsTeamInputItem(itemClone);
        item.SetData(1);
        teamInputs.Add(item);
        for (int i = 1; i < TeamNum; i++)
        {
            GameObject clone = GameObject.Instantiate(itemClone);
            int row = i / Row;
            clone.transform.parent = itemClone.transform.parent;
            // The local named row is the column index. For example, i=7 gives column 7/5=1, so x
            // is the template's x plus 450, and 7%5=2 puts y at the template's y minus 180.
            clone.transform.localPosition = new Vector3(row * 450 + itemClone.transform.localPosition.x, i % Row * -90 + itemClone.transform.localPosition.y);
            clone.transform.localScale = Vector3.one;

            CorpsTeamInputItem newItem = new CorpsTeamInputItem(clone);
            newItem.SetData(i+1);
            teamInputs.Add(newItem);
        }
    }

    /// <summary>
    /// Only a group index above 0 has stored data to show. Otherwise the inputs keep their current
    /// contents.
    /// </summary>
    protected override void HanderAfterOpenView()
    {
        base.HanderAfterOpenView();
        if(groupIndex > 0)
        {
            UpdateView(Singleton<CorpsModel>.Instance.GetCSDataByIndex(groupIndex));
        }
    }

    public override void Destory()
    {
        base.Destory();
        // Clears the wrappers so the next Init, which rebuilds ten items, starts from an empty
        // list.
        teamInputs.Clear();
    }

    void OnTabChange(int tab)
    {
        goTeam.SetActive(tab==0);
        goTime.SetActive(tab == 1);
    }

    /// <summary>
    /// Fills the form from a schedule and closes the waiting indicator. Team ids fill the rows in
    /// list order, and rows beyond the list's count are left unchanged.
    /// </summary>
    public void UpdateView(CompeteSchedule data)
    {
        Singleton<WaitingView>.Instance.CloseView();

        for (int i = 0; i < data.team_id_list.Count; i++)
        {
            teamInputs[i].SetValue(data.team_id_list[i].ToString());
        }

        // The start time is written as five space-separated fields. OnClickSave splits on spaces
        // and depends on that layout.
        iptStartTime.value = CommonUtils.GetDateTimeBySecond(data.start_tick).ToString("yyyy MM dd HH mm");
        // Durations are stored in seconds but edited in minutes, using integer division. For
        // example, 5430 seconds shows as 90.
        iptTime.value = (data.last_sec/60).ToString();
        iptTurn.value = (data.war_num).ToString();
        iptSpace.value =  (data.rest_interval/60).ToString();
    }

    /// <summary>
    /// Collects the non-empty, non-zero team ids, rebuilds and parses the start time, and sends the
    /// schedule. A start time that fails to parse shows notice 241080 and sends nothing.
    /// Non-numeric text in any numeric field makes Convert throw.
    /// </summary>
    void OnClickSave(GameObject go)
    {
        List<ulong> teamIds = new List<ulong>(); 
        for (int i = 0; i < TeamNum; i++)
        {
            if (string.IsNullOrEmpty(teamInputs[i].Value))
            {
                continue;
            }
            ulong id = Convert.ToUInt64(teamInputs[i].Value);
            if (id==0)
                continue;
            teamIds.Add(id);
        }

        string szTime = iptStartTime.value;
        // Fewer than five space-separated fields cannot fill the date pattern. Consecutive spaces
        // produce empty fields that still count.
        List<string> strs = new List<string>(szTime.Split(' '));
        if (strs.Count < 5)
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(241080, 2f);	
            return;
        }

        // Rebuilds the fields as year-month-day hour:minute for DateTime.TryParse. Fields after
        // the fifth are ignored by string.Format.
        string szDate = string.Format("{0}-{1}-{2} {3}:{4}", strs.ToArray());

        DateTime time;
        double jiemian = 0;
        if (DateTime.TryParse(szDate, out time))
        {
            // The parsed time has an unspecified kind. It is compared with the Unix epoch
            // converted to local time, which gives the local wall-clock time as seconds since the
            // epoch.
            DateTime dt = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).ToLocalTime();
            jiemian = (time - dt).TotalSeconds;
        }
        else
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(241080, 2f);	
            return;
        }
        

        // The time and rest fields must fit in 0 to 65535 and the round count in 0 to 255, or
        // Convert throws. Both minute values are multiplied by 60 in the request, so 90 becomes
        // 5400 seconds.
        uint min = Convert.ToUInt16(iptTime.value);
        byte num = Convert.ToByte(iptTurn.value);
        uint space = Convert.ToUInt16(iptSpace.value);        

        Singleton<CorpsControl>.Instance.Send_2414_CompeteSchedule(
         (byte)groupIndex, teamIds, (uint)jiemian, min * 60, num, space * 60);

        Singleton<WaitingView>.Instance.OpenView();
    }
}
