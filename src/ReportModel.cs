/*
 * Holds the shared state of the report and credit panels. The Open methods store the target
 * player, reason and report type here and then open the view, which reads these fields back.
 * ReportView either sends the chosen reason or, for a robot target, calls ReportRobot, and
 * ReportPlayerHandle handles the reply message. Both success paths record the pid in reportList
 * and raise Report_Player. The list is emptied whenever the local player leaves a scene.
 */
using UnityEngine;
using Com.Data;
using System.Collections.Generic;
using System;
using DORVOZA.Common;

public class ReportModel : BaseModel<ReportModel>
{
    public ReportType curType = ReportType.FightRank;   // 选择的举报类型
    public ulong curReportPid;                          // 选择的举报玩家
    public ulong curHonestyPid;                         // 选择的信誉玩家
    public string reportName;                           // 选择的举报玩家名称
    public int selectAct = 1;                           // 默认选择的理由
    public List<ulong> reportList;
    /// <summary>
    /// ReportView treats 1 as a robot target that is reported locally; any other value sends a
    /// report request.
    /// </summary>
    public int curRobot = 0;

    public ReportModel()
    {
        reportList = new List<ulong>();
        EventDispatcher.AddEventListener(GameEvent.Myself_Leave_Scene, ClearReportData);
    }

    private void ClearReportData()
    {
        reportList.Clear();
    }

    /// <summary>
    /// 打开信誉界面
    /// </summary>
    public void OpenHonestyView(ulong pid)
    {
        curHonestyPid = pid;
        Singleton<HonestyView>.Instance.OpenView();
    }

    /// <summary>
    /// 打开举报界面
    /// </summary>
    public void OpenReportView(ulong pid, string name, ReportType type = ReportType.FightRank, int robot = 0)
    {
        curReportPid = pid;
        reportName = name;
        curType = type;
        // This is reset on every open, so a reason chosen for another report type is not carried
        // over.
        selectAct = TReport.GetDefaultByType((int)curType);
        curRobot = robot;

        Singleton<ReportView>.Instance.OpenView();
    }

    /// <summary>
    /// 选择了举报理由
    /// </summary>
    /// <param name="act"></param>
    public void SelectAction(int act)
    {
        selectAct = act;
        Singleton<ReportView>.Instance.UpdateSelectAction();
    }

    /// <summary>
    /// 举报玩家返回处理
    /// </summary>
    /// <param name="msg"></param>
    public void ReportPlayerHandle(Com.Net.ReportPlayerMsg_1115 msg)
    {
        Singleton<WaitingView>.Instance.CloseView();
        // 0 is success. Codes 1 to 4 each show their own notice, and any other code shows a
        // generic notice; every failure leaves the report view open.
        if (msg.sc_result == 0)
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(240995, 2);
            reportList.Add(msg.pid);
            Singleton<ReportView>.Instance.CloseView();
            EventDispatcher.TriggerEvent<ulong>(GameEvent.Report_Player,msg.pid);
        }
        else if (msg.sc_result == 1)
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(241033,2);
        }
        else if (msg.sc_result == 2)
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(241030, 2);
        }
        else if (msg.sc_result == 3)
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(241031, 2);
        }
        else if (msg.sc_result == 4)
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(241032, 2);
        }
        else
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(240996, 2);
        }
    }

    /// <summary>
    /// 举报假人
    /// </summary>
    public void ReportRobot()
    {
        Singleton<NotifyView>.Instance.ShowMiddleAutoClose(240995, 2);
        // Mirrors the success branch of ReportPlayerHandle without a server reply, using the pid
        // stored by OpenReportView.
        reportList.Add(curReportPid);
        Singleton<ReportView>.Instance.CloseView();
        EventDispatcher.TriggerEvent<ulong>(GameEvent.Report_Player, curReportPid);
    }

    /// <summary>
    /// 判断玩家是否已经举报
    /// </summary>
    /// <param name="pid"></param>
    /// <returns></returns>
    public bool IsPlayerBeReport(ulong pid)
    {
        // This is a linear search. Add calls never check for an existing pid, so duplicates are
        // possible, but they do not change the answer.
        return reportList.Contains(pid);
    }
}
