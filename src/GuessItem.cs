/*
 * Shows one row of a guess player list. Init wires the watch and person-centre buttons and
 * subscribes to VIP-name updates. SetData fills the row from a PGuessPlayerInfo and keeps it for
 * those handlers.
 */
using Com.Net;
using UnityEngine;
using Com.Data;
using DORVOZA.Common;

public class GuessItem : UserItemView
{
    private PGuessPlayerInfo info;

    public override void Init(Transform rootTransform)
    {
        base.Init(rootTransform);
        InitButton("BtnWatch", OnClickWatch);

        InitPersonCenterButton("BtnPersonCenter");
        EventDispatcher.AddEventListener(GameEvent.Receive_VIP_Name, UpdateVIPName);
    }

    public void SetData(PGuessPlayerInfo playerInfo)
    {
        this.info = playerInfo;

        SetGender(playerInfo.gender, "ImgSex");
        SetHead(playerInfo.pid, "HeadFg", "PcHeadTex");
        SetText(playerInfo.name, "LbName");
        SetText(playerInfo.length.ToString(), "LbLength");
        SetGrade((int)playerInfo.score, "GoGrade");
    }

    private void OnClickWatch(GameObject go)
    {
        // Watching is refused while the player is in a family war.
        if (Singleton<FamilyWarModel>.Instance.IsInFamilyWar())
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240665), 2);
            return;
        }
        Singleton<WatchController>.Instance.Send1802_Watch(info.fight_room, info.pid);
    }

    private void UpdateVIPName()
    {
        // A row destroyed with its view lets go of the event the first time it hears it.
        if (transform == null)
        {
            EventDispatcher.RemoveEventListener(GameEvent.Receive_VIP_Name, UpdateVIPName);
            return;
        }
        // Events that arrive before SetData are ignored.
        if (this.info == null)
            return;
        Singleton<PersonCenterModule>.Instance.SetVIPName(info.pid, GetComponentWithCache<UILabel>("LbName"), 1);
    }
}
