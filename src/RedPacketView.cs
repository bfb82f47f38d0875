/*
 * Popup for a red-packet broadcast that invites the player to go and watch the related room. Open
 * stores the broadcast message before opening the view, so the after-open handler and the click
 * handler both read that message. After opening, the view shows either the "jump" panel with its
 * camera effect or the "show" panel, depending on whether the player is in a fight, watching, or
 * is the packet's own player. All three buttons share one click handler, which leaves the current
 * fight, watch or team as needed and then sends the 1802 watch request for the message's room and
 * player.
 */
using UnityEngine;
using Com.Net;
using Com.Data;
using DORVOZA.Common;
//红包雨UI
public class RedPacketView : BaseView<RedPacketView>
{
      /// <summary>
      /// Broadcast passed to Open; supplies the sender and receiver names for the texts and the
      /// room id and pid for the watch request.
      /// </summary>
      private BroadcastRedPacketMsg_1828 msg;
      private UILabel lbContent;
      private Button btnGo;
      private Button btnGo1;
      private Button btnShowGo;
      private bool canClick = false;
      private GameObject goJump, goShow;

      private UILabel lbShow;

      private UISprite spGift1;

      private Transform transTop;
      private Transform transMovie;
      private float btnGoStartY;
      public override string prefabName
      {
            get
            {
                  return "RedPacketView";
            }
      }

      public override bool isFullUI
      {
            get { return false; }
      }

      //是否需要背景
      public override bool isNeedShowBg
      {
            get { return false; }
      }

      public override bool isMutexUI
      {
            get { return true; }
      }

      public override bool isCloseMainUI
      {
            get { return false; }
      }

      public override bool isDestory
      {
            get { return false; }
      }

      public override bool isNeedUpdateLastTopUIWhenClose
      {
            get { return false; }
      }

      public override ViewType viewType
      {
            get { return ViewType.NormalView; }
      }

      public override ViewLayer layerType
      {
            get { return ViewLayer.TopUI; }
      }

      public override bool isHideFxWhenOpen
      {
            get { return false; }
      }

      

      /// <summary>
      /// Resolves child widgets by name. BtnGo, BtnShowGo and BtnGo1 all get OnClickGo, so every
      /// button starts the same watch flow.
      /// </summary>
      protected override void Init()
      {
            base.Init();
            lbContent = FindComponent<UILabel>("LblText");
            btnGo = FindComponent<Button>("BtnGo");
            btnGo.onClick = OnClickGo;
            btnShowGo = FindComponent<Button>("BtnShowGo");
            btnShowGo.onClick = OnClickGo;
            btnGoStartY = btnShowGo.transform.localPosition.y;
            transMovie = FindTransform("fx_ui_hongbao");
            // Moves the text label and the fx_ui_hongbao effect onto the UIModel layer instead of
            // leaving them on the view's own layer.
            UIUtils.SetLayer(lbContent.gameObject, ViewLayer.UIModel);
            UIUtils.SetLayer(FindTransform("fx_ui_hongbao").gameObject, ViewLayer.UIModel);
            transTop = FindTransform("Top");
            camera_fx = FindTransform("camera_fx").gameObject;


            goJump = FindTransform("GoJump").gameObject;
            goShow = FindTransform("GoShow").gameObject;
            lbShow = FindComponent<UILabel>("LblText1");
            btnGo1 = FindComponent<Button>("BtnGo1");
            btnGo1.onClick = OnClickGo;
            spGift1 = FindComponent<UISprite>("ImgGift1");
      }

      private GameObject camera_fx;

      /// <summary>
      /// The message must be stored before OpenView, because HanderAfterOpenView reads its names as
      /// soon as the view opens.
      /// </summary>
      public void Open(BroadcastRedPacketMsg_1828 msg)
      {
            this.msg = msg;
            OpenView();
      }

      protected override void HanderAfterOpenView()
      {
            base.HanderAfterOpenView();
            // Turned on as the default here; both branches below then decide the final state.
            goJump.SetActive(true);
            // A free fight means the player is in battle as a fighter (not watching) and the fight
            // mode is Free.
            var isFreeFight = World.isInBattle && !Singleton<WatchManager>.Instance.IsWatching && Singleton<FightModel>.Instance.mode == FightMode.Free;
            if (isFreeFight)
            {
                  // In a free fight, the show panel uses text 241241 and its own BtnGo1. The jump
                  // panel and camera effect stay hidden.
                  lbShow.text = TLanguage.GetContent(241241, msg.sc_sender_name, msg.sc_receiver_name);
                  goJump.SetActive(false);
                  goShow.SetActive(true);
                  camera_fx.SetActive(false);
                  btnGo1.gameObject.SetActive(true);
                  spGift1.spriteName = GetGiftSpriteName();
            }
            else
            {
                  // b is true in two cases. The first is playing (not watching) a battle whose
                  // mode is not the default. The second is being in battle while the broadcast's
                  // pid is the local player. For example, a spectator gets true only through the
                  // second case, and only if sc_pid equals myself.id. When b is true the show
                  // panel replaces the jump panel and camera effect. BtnGo1 is hidden in both
                  // cases.
                  var b = (World.isInBattle && !Singleton<WatchManager>.Instance.IsWatching && Singleton<FightModel>.Instance.mode != default(FightMode)) || (World.isInBattle && World.myself != null && msg.sc_pid == World.myself.id);
                  goJump.SetActive(!b);
                  goShow.SetActive(b);
                  camera_fx.SetActive(!b);
                  btnGo1.gameObject.SetActive(false);
                  lbContent.text = TLanguage.GetContent(241209, msg.sc_sender_name, msg.sc_receiver_name);
                  lbShow.text = TLanguage.GetContent(241210, msg.sc_sender_name, msg.sc_receiver_name);
                  spGift1.spriteName = GetGiftSpriteName();
            }
      }

      /// <summary>
      /// Uses the first image of the TWatchGift record with id 6 for the gift icon in both
      /// branches.
      /// </summary>
      private string GetGiftSpriteName()
      {
            return TData<TWatchGift>.GetData(6).images[0];
      }

      /// <summary>
      /// If the player is watching or in battle, the watch request is deferred. It is queued on
      /// Myself_Leave_Scene and runs after the current watch is exited or the 1104 leave-fight
      /// request is sent. Otherwise the player leaves any team, and the watch request is sent at
      /// once without waiting for a leave reply.
      /// </summary>
      private void OnClickGo(GameObject go)
      {
            if (Singleton<WatchManager>.Instance.IsWatching || World.isInBattle)
            {
                  var flow = new ActionFlow();
                  flow.AddAction(GameEvent.Myself_Leave_Scene, () => Singleton<WatchController>.Instance.Send1802_Watch(msg.sc_roomid, msg.sc_pid));
                  if (Singleton<WatchManager>.Instance.IsWatching)
                        Singleton<WatchManager>.Instance.ExitWatch();
                  else
                        Singleton<FightControl>.Instance.Send1104_LeaveFight();
            }
            else
            {
                  if (Singleton<TeamModel>.Instance.isInTeam)
                  {
                        Singleton<TeamControl>.Instance.SendLeaveTeam();
                  }
                  Singleton<WatchController>.Instance.Send1802_Watch(msg.sc_roomid, msg.sc_pid);
            }

      }

     
}
