/*
 * Full-screen view that lists fighters and members in two scroll lists built from
 * CompetitionModel. Opening the view rebuilds both lists, fills the round and start-time labels,
 * and shows the start button and tips only when CorpsModel is in the Fight state. Commands 1107
 * and 1108 close WaitingView and rebuild the lists, and 1111 refreshes the online markers. All
 * three listeners are removed in Destory.
 */
using System;
using UnityEngine;
using Com.Net;
using Com.Data;
using DORVOZA.Common;

public class CompetitionView : BaseView<CompetitionView>
{
    const float ItemHeight = 75;

    UIScrollView fighterScrollView;
    UIScrollView memberScorllView;

    /// <summary>
    /// Both arrays are indexed by list type: 0 is the fighter list and 1 is the member list.
    /// </summary>
    GameObject[] itemClone = new GameObject[2];

    CompetitionItem item;

    System.Collections.Generic.List<CompetitionItem>[] items = new System.Collections.Generic.List<CompetitionItem>[2];

    Button btnStart;
    Button btnClose;

    UILabel lbTime;
    UILabel lbRound;

    GameObject goTips;

    public override string prefabName
    {
        get { return "CompetitionView"; }
    }

    public override ViewLayer layerType
    {
        get { return ViewLayer.UI2; }
    }

    public override ViewType viewType
    {
        get { return ViewType.NormalView; }
    }

    public override bool isFullUI
    {
        get { return true; }
    }

    public override bool isNeedShowBg
    {
        get { return true; }
    }

    protected override void Init()
    {
        fighterScrollView = FindComponent<UIScrollView>("FighterList");
        memberScorllView = FindComponent<UIScrollView>("MemberList");

        // The templates stay hidden and are only cloned by GetItem.
        itemClone[0] = transform.FindChild("FighterList/MemberItem").gameObject;
        itemClone[0].SetActive(false);
        itemClone[1] = transform.FindChild("MemberList/MemberItem").gameObject;
        itemClone[1].SetActive(false);

        btnStart = FindComponent<Button>("BtnStart");
        btnStart.onClick += OnClickStart;

        btnClose = FindComponent<Button>("BtnClose");
        btnClose.onClick += delegate (GameObject go)
        {
            CloseView();
        };

        lbTime = FindComponent<UILabel>("LbTime");

        lbRound = FindComponent<UILabel>("LbRound");

        CmdEventDispatcher.AddCmdListener(1107, OnFighterChange);
        CmdEventDispatcher.AddCmdListener(1108, OnFighterChange);

        CmdEventDispatcher.AddCmdListener(1111, OnOnlineUpdate);

        items[0] = new System.Collections.Generic.List<CompetitionItem>();
        items[1] = new System.Collections.Generic.List<CompetitionItem>();

        goTips = FindTransform("LbTips").gameObject;
        goTips.SetActive(false);
    }

    public override void Destory()
    {
        CmdEventDispatcher.RemoveCmdListener(1107, OnFighterChange);
        CmdEventDispatcher.RemoveCmdListener(1108, OnFighterChange);
        CmdEventDispatcher.RemoveCmdListener(1111, OnOnlineUpdate);

        base.Destory();

    }


    protected override void HanderAfterOpenView()
    {
        base.HanderAfterOpenView();
        OnGetTeamInfo();

        // In READY the upcoming round (curRound + 1) is shown, otherwise the current one. For
        // example, curRound 2 shows 3 when READY and 2 otherwise.
        if(Singleton<CompetitionModel>.Instance.State == CompetitionState.READY)
        {
            lbRound.text = TLanguage.GetContent(241122, Singleton<CompetitionModel>.Instance.curRound + 1);
        }
        else
        {
            lbRound.text = TLanguage.GetContent(241123, Singleton<CompetitionModel>.Instance.curRound);
        }
        DateTime time = CommonUtils.GetDateTimeBySecond(Singleton<CompetitionModel>.Instance.startTime);
        lbTime.text = TLanguage.GetContent(240551, time.Month, time.Day, time.Hour, time.Minute);

        // The start button and the tips both depend on the same CorpsModel Fight check.
        btnStart.gameObject.SetActive(Singleton<CorpsModel>.Instance.State == CorpsState.Fight);

        goTips.SetActive(Singleton<CorpsModel>.Instance.State == CorpsState.Fight);
    }

    void OnGetTeamInfo()
    {
        // Destroys every existing row from the end before rebuilding. After this, each GetItem
        // call here sees index equal to Count and creates a fresh row.
        for(int i=0;i<2;i++)
        {
            while (items[i].Count > 0)
            {
                GameObject.Destroy(items[i][items[i].Count - 1].transform.gameObject);
                items[i].RemoveAt(items[i].Count - 1);
            }
        }

        for (int i = 0; i < Singleton<CompetitionModel>.Instance.FighterList.Count; i++)
        {
            item = GetItem(i, 0);
            item.SetParent(fighterScrollView.transform, true);
            item.SetData(Singleton<CompetitionModel>.Instance.FighterList[i]);
            // Rows stack downward from the template position by ItemHeight. For example, row 2
            // sits at template y minus 150.
            item.SetLocalPos(itemClone[0].transform.localPosition.x, itemClone[0].transform.localPosition.y - i * ItemHeight);
        }
        fighterScrollView.ResetPosition();
        for (int i = 0; i < Singleton<CompetitionModel>.Instance.MemberList.Count; i++)
        {
            item = GetItem(i, 1);
            item.SetParent(memberScorllView.transform, false);
            item.SetData(Singleton<CompetitionModel>.Instance.MemberList[i]);
            item.SetLocalPos(itemClone[1].transform.localPosition.x, itemClone[1].transform.localPosition.y - i * ItemHeight);
        }
        memberScorllView.ResetPosition();
    }

    CompetitionItem GetItem(int index,int type)
    {
        if (index >= items[type].Count)
        {
            // A new row is named by its index and scaled to one. The caller then reparents it
            // through SetParent.
            CompetitionItem item = new CompetitionItem(GameObject.Instantiate(itemClone[type]) as GameObject);
            item.transform.name = "item" + index;
            item.transform.localScale = Vector3.one;
            item.SetActive(true);
            items[type].Add(item);
            return item;
        }
        else
            return items[type][index];
    }

    /// <summary>
    /// Closes the WaitingView opened by CompetitionItem.OnClick and rebuilds both lists from the
    /// model.
    /// </summary>
    void OnFighterChange()
    {
        Singleton<WaitingView>.Instance.CloseView();
        OnGetTeamInfo();
    }

    void OnClickStart(GameObject go)
    {
        Singleton<CompetitionControl>.Instance.Send1109_EnterFight();
    }

    /// <summary>
    /// Only toggles the online markers on existing rows, with no rebuild.
    /// </summary>
    void OnOnlineUpdate()
    {
        for(int i=0;i<2;i++)
        {
            for(int j=0;j<items[i].Count;j++)
            {
                items[i][j].UpdateOnline();
            }
        }
    }
}
