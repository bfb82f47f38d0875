/*
 * Shows two kinds of notice on the top layer: queued flow texts that play one at a time, and a
 * single middle text that either stays or hides after a delay. ShowFlow only enqueues. Update
 * starts the next text when isPlaying is false, and ShowFlowText keeps it up for 3 seconds.
 * HideFlow then fades and enlarges it over 1 second, and a second timer clears isPlaying so the
 * next text can start. Each flow text therefore takes about 4 seconds. CloseView clears the queue,
 * the flag and all timers, because isDestory is false.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Com.Game;
using Com.Game.Data;

public class NotifyView : BaseView<NotifyView>
{

    public override string prefabName
    {
        get
        {
            return "NotifyView";
        }
    }

    public override bool isFullUI
    {
        get
        {
            return false;
        }
    }

    public override bool isMutexUI
    {
        get
        {
            return true;
        }
    }

    public override bool isCloseMainUI
    {
        get
        {
            return false;
        }
    }


    public override bool isHideFxWhenOpen
    {
        get
        {
            return false;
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
            return ViewLayer.TopUI;
        }
    }
    public override bool isDestory
    {
        get
        {
            return false;
        }
    }

    public override bool isShowInBattle
    {
        get
        {
            return true;
        }
    }

    private UILabel lblMiddleText;

    private UILabel lblFlowText;


    private GameObject goMiddleNofity;

    private GameObject goFlowNofity;

    private UIPanel goFlowPanel;

    private UISprite imgFlowBg;

    private UISprite imgFlowBg1;

    private UISprite imgFlowBg2;

    private UISprite imgMiddleBg;

    private uint showTimerId = 0;
    private uint hideTimerId = 0;

    /// <summary>
    /// True from dequeue until the hide timer fires; while it is true, new texts wait in flowQueue.
    /// </summary>
    private bool isPlaying = false;

    private Queue<string> flowQueue = new Queue<string>();

    private System.Action actionSure;

    private uint hideMiddleTimerId = 0;


    float flowTime = 0f;
    protected TweenAlpha flowTweenAlpha;
    protected TweenScale flowTweenScale;

    protected override void Init()
    {
        goMiddleNofity = FindTransform("Middle").gameObject;
        goFlowNofity = FindTransform("Flow").gameObject;
        goFlowPanel = goFlowNofity.GetComponent<UIPanel>();
        goMiddleNofity.SetActive(false);
        goFlowNofity.SetActive(false);
        lblMiddleText = FindComponent<UILabel>("LblMiddleText");

        lblFlowText = FindComponent<UILabel>("LblFlowText");

        imgFlowBg = FindComponent<UISprite>("ImgFLowBg");
        imgFlowBg1 = FindComponent<UISprite>("ImgFLowBg1");
        imgFlowBg2 = FindComponent<UISprite>("ImgFLowBg2");

        imgMiddleBg = FindComponent<UISprite>("ImgMiddleBg");
    }

    public override void Update()
    {
        base.Update();
        // At most one text is dequeued per frame, and only after the previous one has finished.
        if (flowQueue.Count > 0 && isPlaying == false)
        {
            isPlaying = true;
            ShowFlowText(flowQueue.Dequeue());
        }
    }

    /// <summary>
    /// Opens the view first if it is closed. The text is shown later by Update, not here.
    /// </summary>
    public void ShowFlow(string content, float duration = 1f)
    {
        if (isOpened == false)
        {
            OpenView();
        }

        flowQueue.Enqueue(content);
    }


    void ShowFlowText(string content)
    {
        // A previous HideFlow leaves the panel faded and scaled to 1.5, so alpha and scale are
        // restored before the next text shows.
        goFlowPanel.alpha = 1;
        goFlowNofity.transform.localScale = Vector3.one;
        goFlowNofity.SetActive(true);

        lblFlowText.text = content;

        // Background widths follow the label width. For a 200-wide label, each side piece gets 130
        // and the main background gets 260.
        imgFlowBg1.width = lblFlowText.width / 2 + 30;
        imgFlowBg2.width = lblFlowText.width / 2 + 30;
        imgFlowBg.width = lblFlowText.width + 60;

        SoundManager.PlaySound(240047);

        // Cancels the timers of any earlier text, so an old hide cannot cut this one short.
        TimerHeap.DelTimer(showTimerId);
        TimerHeap.DelTimer(hideTimerId);
        showTimerId = TimerHeap.AddTimer(3000, 0, () =>
        {
            if (goFlowNofity == null)
            {
                return;
            }
            HideFlow();
            TimerHeap.DelTimer(showTimerId);
        });
    }

    void HideFlow()
    {
        if (goFlowNofity==null)
            return;
        // Fades alpha to 0 and scales to 1.5 over one second; the 1000 ms timer below ends at the
        // same time as the tweens.
        Vector3 value        = new Vector3(1.5f, 1.5f, 1.5f);
        flowTweenAlpha       = TweenAlpha.Begin(goFlowNofity, 1f, 0f);
        flowTweenScale       = TweenScale.Begin(goFlowNofity, 1f, value);

        hideTimerId = TimerHeap.AddTimer(1000, 0, () =>
        {
            if (goFlowNofity == null)
            {
                return;
            }
            isPlaying = false;
            TimerHeap.DelTimer(hideTimerId);
        });
    }

    /// <summary>
    /// Cancels any pending auto-hide, so this text stays until HideMiddle or CloseView.
    /// </summary>
    public void ShowMiddleDontClose(string content)
    {
        if (isOpened == false)
        {
            OpenView();
        }

        goMiddleNofity.SetActive(true);
        lblMiddleText.text = content;
        imgMiddleBg.width = lblMiddleText.width + 80;
        TimerHeap.DelTimer(hideMiddleTimerId);
    }

    public void ShowMiddleAutoClose(string content, float duration = 2f)
    {
        if (isOpened == false)
        {
            OpenView();
        }
        // Also reopens the view when it counts as opened but its object is inactive.
        if (gameObject != null)
        {
            if (!gameObject.activeSelf)
                OpenView();
        }
        
        goMiddleNofity.SetActive(true);
        lblMiddleText.text = content;
        imgMiddleBg.width = lblMiddleText.width + 80;
        TimerHeap.DelTimer(hideMiddleTimerId);
        // duration is in seconds, so 2 gives a 2000 ms timer. The new timer replaces any earlier
        // middle hide timer.
        hideMiddleTimerId = TimerHeap.AddTimer((uint)(duration * 1000), 0, HideMiddle);
    }

    public void ShowMiddleAutoClose(int chineseId, float duration = 2f)
    {
        ShowMiddleAutoClose(Com.Data.TLanguage.GetContent(chineseId), duration);
    }




    public void HideMiddle()
    {
        if (goMiddleNofity == null)
            return;

        goMiddleNofity.SetActive(false);
    }


    public override void CloseView(float duration = 0)
    {
        base.CloseView(duration);
        isPlaying = false;

        HideMiddle();
        flowQueue.Clear();

        // Alpha 0 hides a flow text that is partway through display; ShowFlowText sets alpha back
        // to 1.
        goFlowPanel.alpha = 0;
        TimerHeap.DelTimer(showTimerId);
        TimerHeap.DelTimer(hideTimerId);
        TimerHeap.DelTimer(hideMiddleTimerId);
    }


}
