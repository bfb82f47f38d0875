/*
 * Draws one row of the guess record list from a PGuessRecordInfo and handles its gift button.
 * SetData fills in gender, head, name, stake, outcome text and grade. A gift click sends request
 * 2604 and marks the record as collected. The VIP name is reapplied whenever the Receive_VIP_Name
 * event fires.
 */
using Com.Data;
using Com.Net;
using UnityEngine;
using DORVOZA.Common;

public class GuessRecordItem : UserItemView
{
    PGuessRecordInfo info;
    Button btnGift;
    GameObject spGetBallon;

    /// <summary>
    /// The VIP-name listener is added here; UpdateVIPName removes it once the row is destroyed.
    /// </summary>
    public override void Init(UnityEngine.Transform rootTransform)
    {
        base.Init(rootTransform);
        btnGift = GetComponentWithCache<Button>("BtnGift");
        InitButton("BtnGift", OnClickGift);
        spGetBallon = FindTransform("spBallon").gameObject;
        InitPersonCenterButton("BtnPersonCenter");
        EventDispatcher.AddEventListener(GameEvent.Receive_VIP_Name, UpdateVIPName);
    }

    public void SetData(PGuessRecordInfo playerInfo)
    {
        info = playerInfo;
        SetGender(playerInfo.gender, "ImgSex");
        SetHead(playerInfo.pid, "HeadFg", "PcHeadTex");
        SetText(playerInfo.name, "LbName");
        SetText(playerInfo.bet_ballon.ToString(), "LbPut");
        string txt=playerInfo.get_ballon.ToString();
        // Results 0 and 1 show fixed texts, and any other result shows get_ballon. For example,
        // result 2 with get_ballon 30 shows 30.
        if(playerInfo.result==0)
            txt=TLanguage.GetContent(240597);
        else if(playerInfo.result==1)
            txt=TLanguage.GetContent(240596);

        // Results of 2 and above show the balloon sprite; only result 3 also shows the gift
        // button.
        spGetBallon.SetActive(playerInfo.result>=2);
        btnGift.gameObject.SetActive(playerInfo.result==3);
        SetText(txt,"LbGift");
        SetGrade((int)playerInfo.score, "GoGrade");
    }

    void OnClickGift(GameObject go)
    {
        Singleton<GuessControl>.Instance.Send2604_GuessGift(info.guess_id);
        // Setting result to 2 on the record object passed to SetData keeps the button hidden if a
        // row is filled again from that same record.
        info.result = 2;
        btnGift.gameObject.SetActive(false);
    }

    void UpdateVIPName()
    {
        // A row destroyed with its view lets go of the event the first time it hears it.
        if(transform==null)
        {
            EventDispatcher.RemoveEventListener(GameEvent.Receive_VIP_Name, UpdateVIPName);
            return;
        }
        if(info==null)return;
        Singleton<PersonCenterModule>.Instance.SetVIPName(
            info.pid,GetComponentWithCache<UILabel>("LbName"),1);
    }
}
