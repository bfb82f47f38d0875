/*
 * Shows a guess button and a distance-to-best label while the player is being watched. Update
 * compares World.myself.statLength with today's best from FightModeManager and shows the button
 * only inside a length window and a daily minute window, both read from TGlobalParam in the
 * constructor. Clicking requests guess data with command 2602, and GuessView opens only if the
 * reply marks the guess valid.
 */
using System;
using UnityEngine;
using Com.Data;
using Com.Net;
using DORVOZA.Common;

public class GuessButton
{
    private const float bestShowTime = 3f;

    private Button button;
    private UILabel lbGuessLength;

    private float maxPercent;
    private float minPercent;
    private float guessStartTime;
    private float guessEndTime;

    private float currBestShowTime;

    public GuessButton(Button button, UILabel lbGuessLength)
    {
        this.lbGuessLength = lbGuessLength;
        // The config values are percentages turned into fractions, so a value of 80 becomes 0.8 of
        // today's best.
        this.maxPercent = 0.01f * TGlobalParam.GetInt("guess_end_length");
        this.minPercent = 0.01f * TGlobalParam.GetInt("guess_start_length");
        // Minutes since midnight, compared with IsOpenTime's hour * 60 + minute.
        guessStartTime = TGlobalParam.GetInt("guess_start_time");
        guessEndTime = TGlobalParam.GetInt("guess_end_time");

        this.button = button;

        button.onClick += OnClickBtn;
    }

    public void SetActive(bool active)
    {
        button.gameObject.SetActive(active);
        lbGuessLength.gameObject.SetActive(active);
    }

    public void Update()
    {
        if (Singleton<WatchManager>.Instance.IsFreeView)
        {
            lbGuessLength.text = "";
            button.gameObject.SetActive(false);
            return;
        }

        // When not watching, or when judging, the button and label stay as they were.
        if (!Singleton<WatchManager>.Instance.IsWatching || World.IsJudge)
            return;

        int best = Singleton<FightModeManager>.Instance.GetTodayBest();
        if (best < 0)
            return;

        if ((float)World.myself.statLength >= best * this.minPercent
            && (float)World.myself.statLength <= best * this.maxPercent
            && this.IsOpenTime())
        {
            if (!button.gameObject.activeInHierarchy)
                button.gameObject.SetActive(true);
        }
        else
        {
            button.gameObject.SetActive(false);
        }

        // At or past the best, the label stays up until the World.logicFrameTime added up here
        // exceeds bestShowTime (3), then hides; dropping below the best resets the total.
        if (World.myself.statLength >= best)
        {
            lbGuessLength.text = TLanguage.GetContent(240679);
            this.currBestShowTime += World.logicFrameTime;
            lbGuessLength.gameObject.SetActive(this.currBestShowTime <= bestShowTime);
        }
        else
        {
            this.currBestShowTime = 0;
            if ((float)World.myself.statLength >= best * this.minPercent)
            {
                // Shows the remaining length: a best of 1000 and a length of 850 give 150.
                lbGuessLength.text = TLanguage.GetContent(240578, best - World.myself.statLength);
                lbGuessLength.gameObject.SetActive(true);
            }
            else
            {
                lbGuessLength.gameObject.SetActive(false);
            }
        }
    }

    private bool IsOpenTime()
    {
        DateTime now = CommonUtils.GetDateTimeBySecond(ServerTime.Instance.Timestamp);
        // 13:05 gives 785.
        int num = now.Hour * 60 + now.Minute;
        return num >= this.guessStartTime && num <= this.guessEndTime;
    }

    private void OnClickBtn(GameObject go)
    {
        // Registered once before sending, so exactly the next 2602 reply triggers OnGetData, which
        // also closes the waiting view.
        CmdEventDispatcher.AddCmdListenerOnce(2602, OnGetData);
        Singleton<GuessControl>.Instance.Send2602_GetGuessData((byte)Singleton<FightModel>.Instance.mode, World.myself.id);
        Singleton<WaitingView>.Instance.OpenView();
    }

    private void OnGetData()
    {
        Singleton<WaitingView>.Instance.CloseView();
        if (Singleton<GuessModel>.Instance.IsGuessValid)
            Singleton<GuessView>.Instance.OpenView();
    }
}
