/*
 * Registers handlers for server commands 1500–1508 and 1520–1526. Each handler turns its decoded
 * reply into updates on ChestModel, World.myInfo, LoginModel, BeautyModel or ChatManager, or into
 * notices and confirm dialogs. The public methods send requests through ClothesModule_15, and
 * their answers come back later through the matching CmdNNNN handler bound in NetListener.
 * GetTeamSnakeLevelList opens the waiting view and the 1524 handler closes it, so the two work as
 * a pair. Every handler builds its own typed message from the raw INetData before it reads any
 * field.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using Com.Net;
using Com.Data;
using Com.SDK;

/// <summary>
/// Keeps no fields of its own; every reply is written into other models and views.
/// </summary>
public class ChestControl : BaseControl<ChestControl> 
{
	
	protected override void NetListener()
	{
		// The base registration runs first, so whatever it adds stays in place before each command
		// number here is bound to its handler.
		base.NetListener();
		//处理服务器消息

      	NetManager.Instance.AddCmd( 1500, new NetDataCallback( Cmd1500_PlayerBallonAndClothes ) );
        NetManager.Instance.AddCmd( 1501, new NetDataCallback( Cmd1501_PlayerAddClothes ) );
        NetManager.Instance.AddCmd( 1502, new NetDataCallback( Cmd1502_PlayerBallonUpdate ));
        NetManager.Instance.AddCmd( 1503, new NetDataCallback( Cmd1503_PlayerBuyClothes ));
        NetManager.Instance.AddCmd( 1504, new NetDataCallback( Cmd1504_PlayerShopLimitInfo ) );
        NetManager.Instance.AddCmd( 1505, new NetDataCallback( Cmd1505_PlayerUseSnakeModel ));
        NetManager.Instance.AddCmd( 1506, new NetDataCallback( Cmd1506_PlayerSnakeNewStatus ) );
        NetManager.Instance.AddCmd( 1507, new NetDataCallback( Cmd1507_PlayerFriendInviteInfo ) );
        NetManager.Instance.AddCmd( 1508, new NetDataCallback( Cmd1508_PlayerGetInviteReward ));       
        NetManager.Instance.AddCmd( 1520, new NetDataCallback( Cmd1520_PlayerChatHornNum ));       
        NetManager.Instance.AddCmd( 1521, new NetDataCallback( Cmd1521_BuyChatHorn ));
        NetManager.Instance.AddCmd( 1522, new NetDataCallback( Cmd1522_UseChatHorn ));       
        NetManager.Instance.AddCmd( 1523, new NetDataCallback( Cmd1523_RefreshItem )); 
        NetManager.Instance.AddCmd( 1524, new NetDataCallback( Cmd1524_GetTeamSnakeLevel ));       
        NetManager.Instance.AddCmd( 1525, new NetDataCallback( Cmd1525_TeamSnakeUpLevel ));
        NetManager.Instance.AddCmd( 1526, new NetDataCallback( Cmd1526_BindPhoneRewardMsg ));
        
	}

    /// <summary>
    /// This is a full snapshot of currencies, owned-item lists and equipped items. The owned lists
    /// go through ChestModel's Update* calls. The equipped light, speed effect and wing are copied
    /// into World.myInfo, with the speed effect and wing cast to int.
    /// </summary>
    void Cmd1500_PlayerBallonAndClothes(INetData data)
    {
        //PlayerBallonAndClothesMsg_1500
        PlayerBallonAndClothesMsg_1500 msg = new PlayerBallonAndClothesMsg_1500(data);
        
        OutLog.Debug( this, msg.ToString() );

        ChestModel.Instance.SetBallonNum( msg.sc_currect_ballon );//气球数量
        ChestModel.Instance.SetCandyNum( msg.sc_candy );//糖果数量
        ChestModel.Instance.SetGoldLeafNum(msg.sc_gold_leaf);
        ChestModel.Instance.UpdateGetSnakeList( msg.sc_clothes );//已拥有蛇皮肤列表
        ChestModel.Instance.UpdateGetSpeedFxList( msg.sc_shines );//已拥有光效列表

        ChestModel.Instance.UpdateGetLightList(msg.sc_lights); //已拥有灯光列表
        ChestModel.Instance.UpdateGetWingsList(msg.sc_wings);//已拥有尾巴列表


        World.myInfo.deadLight = msg.sc_current_light;
        World.myInfo.speedFx = (int)msg.sc_current_shine;
        World.myInfo.wing = (int)msg.sc_current_wings;
    }

    /// <summary>
    /// The new clothes id is added to the owned list. Use is then requested at once with type 1,
    /// the same type value that the 1505 handler routes to ChestModel.UseSnakeResp.
    /// </summary>
    void Cmd1501_PlayerAddClothes(INetData data)
    {
        //PlayerAddClothesMsg_1501
        PlayerAddClothesMsg_1501 msg = new PlayerAddClothesMsg_1501(data);

        ChestModel.Instance.AddGetSnakeClothes( msg.sc_clothes );
        ChestModel.Instance.ReqUseSnakeModel((int)msg.sc_clothes, 1); //使用新获得的蛇模型
    }

    void Cmd1502_PlayerBallonUpdate(INetData data)
    {
        //PlayerBallonUpdateMsg_1502
        PlayerBallonUpdateMsg_1502 msg = new PlayerBallonUpdateMsg_1502(data);

        // This is an incremental update: only the three currency counts change, and the owned
        // lists and equipped items are left as they are.
        ChestModel.Instance.SetBallonNum( msg.sc_currect_ballon );
        ChestModel.Instance.SetCandyNum( msg.sc_candy );
        ChestModel.Instance.SetGoldLeafNum(msg.sc_gold_leaf);

    }

    void Cmd1503_PlayerBuyClothes(INetData data)
    {
        //PlayerBuyClothesMsg_1503
        PlayerBuyClothesMsg_1503 msg = new PlayerBuyClothesMsg_1503(data);
        OutLog.Debug(this, msg.ToString());
        // Results 0, 2, 3 and 4 each show their own two-second notice. Result 1 and result 5 open
        // dialogs, and any other value shows nothing.
        switch( msg.sc_result )
        {
            case 0:
                NotifyView.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240014), 2f);
                break;
            case 1:
                {
                    // The 3D snake model is hidden while a dialog is up. Every path below shows it
                    // again, except the Share button, which closes the detail view and opens
                    // ShareView instead.
                    SnakeDetailView.Instance.ShowSnakeModel(false);
                    if (!World.isIosPhone)
                    {
                        // Off iOS, if the SDK says share channels must be hidden, only an OK
                        // dialog is offered; otherwise the player chooses Share or Cancel.
                        if (SDKManager.IsNeedHideShareChannel())
                        {
                            ConfirmView.Instance.ShowSure( TLanguage.GetContent(240258) , ConfirmBtnType.Ok , () => {
                                SnakeDetailView.Instance.ShowSnakeModel(true);
                            },true);
                        }
                        else
                        {
                            ConfirmView.Instance.ShowSureCancel(TLanguage.GetContent(240015), ConfirmBtnType.Share, () =>
                            {
                                SnakeDetailView.Instance.CloseView(0);
                                ShareView.Instance.OpenView(0f);
                            }, ConfirmBtnType.Cancel, () =>
                            {
                                SnakeDetailView.Instance.ShowSnakeModel(true);
                            }, true);
                        }
                    }
                    else
                    {
                        // On iOS the share dialog is offered unless cfg.iosVerify is set. In that
                        // case the model is restored at once and a two-second notice is shown in
                        // place of the dialog.
                        if (!World.cfg.iosVerify)
                        {
                            ConfirmView.Instance.ShowSureCancel(TLanguage.GetContent(240015), ConfirmBtnType.Share, () =>
                            {
                                SnakeDetailView.Instance.CloseView(0);
                                ShareView.Instance.OpenView(0f);
                            }, ConfirmBtnType.Cancel, () =>
                            {
                                SnakeDetailView.Instance.ShowSnakeModel(true);
                            }, true);
                        }
                        else
                        {
                            SnakeDetailView.Instance.ShowSnakeModel(true);
                            NotifyView.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240725), 2f);
                        }
                    }
                    break;
                }
            case 2:
                NotifyView.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240016), 2f);
                break;
            case 3:
                NotifyView.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240017), 2f);
                break;
            case 4:
                NotifyView.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240018), 2f);
                break;
            case 5:
                {
                    // Result 5 uses the same hide-then-restore pattern with a single OK dialog.
                    SnakeDetailView.Instance.ShowSnakeModel(false);
                    ConfirmView.Instance.ShowSure(TLanguage.GetContent(240259), ConfirmBtnType.Ok, () =>
                    {
                        SnakeDetailView.Instance.ShowSnakeModel(true);
                    },true);
                    break;
                }
                
        }
    }

    void Cmd1504_PlayerShopLimitInfo(INetData data)
    {
        //ClothesBuyInfoMsg_1504
        ClothesBuyInfoMsg_1504 msg = new ClothesBuyInfoMsg_1504(data);

        // Hands the received purchase-limit item list to ChestModel as is.
        ChestModel.Instance.UpdateSnakeLimitInfo( msg.sc_items );
    }

    void Cmd1505_PlayerUseSnakeModel(INetData data)
    {
        //PlayerSetFightModuleMsg_1505
        PlayerSetFightModuleMsg_1505 msg = new PlayerSetFightModuleMsg_1505(data);
        OutLog.Debug( this , msg.ToString() );

        // type chooses what fight_model refers to: 1 is a snake model, 3 is the death light and 5
        // is the wing. Any other value, such as 0 or 2, is treated as the speed effect. The three
        // effect branches write World.myInfo first and then refresh SnakeDetailView and ChestView,
        // so the views read the new value.
        if (msg.type == 1)
            ChestModel.Instance.UseSnakeResp((int) msg.fight_model); 
        else if (msg.type == 3)
        {
            World.myInfo.deadLight = (int)msg.fight_model;
            SnakeDetailView.Instance.RefleshView();
            ChestView.Instance.UpdateFxLightUseStatus();
        }
        else if (msg.type == 5)
        {
            World.myInfo.wing = (int)msg.fight_model;
            SnakeDetailView.Instance.RefleshView();
            ChestView.Instance.UpdateFxLightUseStatus();
        }
        else
        {
            World.myInfo.speedFx = (int)msg.fight_model;
            SnakeDetailView.Instance.RefleshView();
            ChestView.Instance.UpdateFxLightUseStatus();
        }
    }

    void Cmd1506_PlayerSnakeNewStatus(INetData data)
    {
        //PlayerSetInformationMsg_1506
        PlayerSetInformationMsg_1506 msg = new PlayerSetInformationMsg_1506(data);
        OutLog.Debug(this, msg.ToString());
        // clothes_shop_info is a colon-separated list read by position: [0] is the snake
        // new-status string, [1] the notice version, [2] the wechat version, [3] the plant version
        // and [5] the activity version. Split returns at least one element, so index 0 is always
        // present. Missing trailing fields default to 0 for [1] and [2] and to 1 for [3] onward.
        // For example, "abc:7:2" gives notice 7, wechat 2, plant 1 and activity 1. A field that is
        // not an integer makes int.Parse throw.
        List<string> clothesVersionInfo = new List<string>(msg.clothes_shop_info.Split(':'));

        ChestModel.Instance.SetSnakeNewStatus(clothesVersionInfo[0]);     
        int clothesVersion = 0;
        if (clothesVersionInfo.Count > 1)
        {
            clothesVersion = int.Parse(clothesVersionInfo[1]);
        } 
        LoginModel.Instance.NoticeVersionResp(clothesVersion);
        int wechat = 0;
        if (clothesVersionInfo.Count > 2)
        {
            wechat = int.Parse(clothesVersionInfo[2]);
        } 
        LoginModel.Instance.WechatVersionResp(wechat);
        int plantVersion = clothesVersionInfo.Count > 3 ? int.Parse(clothesVersionInfo[3]) : 1;
        LoginModel.Instance.PlantVersionResp(plantVersion);
        int userInfoVersion = clothesVersionInfo.Count > 4 ? int.Parse(clothesVersionInfo[4]) : 1;
        int activityVersion = clothesVersionInfo.Count > 5 ? int.Parse(clothesVersionInfo[5]) : 1;
        LoginModel.Instance.ActivityVersionResp(activityVersion);
    }

    void Cmd1507_PlayerFriendInviteInfo(INetData data)
    {
        //ShareLinkInviteInfoMsg_1507
        ShareLinkInviteInfoMsg_1507 msg = new ShareLinkInviteInfoMsg_1507(data);
        OutLog.Debug( this , msg.ToString() );

        // All three invite fields are stored before ShareView.UpdateFriendInvite runs, so the
        // redraw sees the new values.
        ChestModel.Instance.inviteLevel = msg.sc_share_level;
        ChestModel.Instance.inviteNum = msg.sc_share_invite_num;
        ChestModel.Instance.canGetReward = msg.sc_can_get_reward;

        ShareView.Instance.UpdateFriendInvite();
    }

    void Cmd1508_PlayerGetInviteReward(INetData data)
    {
        //ShareLinkGetRewardMsg_1508
        WaitingView.Instance.CloseView();
        ShareLinkGetRewardMsg_1508 msg = new ShareLinkGetRewardMsg_1508(data);
        OutLog.Debug( this , msg.ToString() );
        if( msg.sc_result == 0 )
        {
            ShareView.Instance.ShowGetRewardTip(msg.sc_share_level);
        }
        else
        {
            NotifyView.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240471), 2f);
        }
    }

    void Cmd1520_PlayerChatHornNum(INetData data)
	{
		PlayerLoudspeakerInfoMsg_1520 msg = new PlayerLoudspeakerInfoMsg_1520(data);
		OutLog.Debug (this, msg.ToString ());

		// The horn count is kept in two places, World.myInfo.horn and ChatManager's counter, and
		// both are set from the same value.
		World.myInfo.horn = msg.sc_cur_num;
		ChatManager.Instance.UpdateHornCount ((int)msg.sc_cur_num);
	}

	public void BuyChatHorn(uint count)
	{
        var ms = new MemoryStream();
        // count is narrowed to ushort, so in the default unchecked context values above 65535 keep
        // only their low 16 bits (65536 becomes 0). The reply arrives at Cmd1521_BuyChatHorn.
        ClothesModule_15.Send_1521(ms, (ushort) count);
	}

	void Cmd1521_BuyChatHorn(INetData data)
	{
		BuyLoudspeakerMsg_1521 msg = new BuyLoudspeakerMsg_1521 (data);
		OutLog.Debug (this, msg.ToString ());
		// A result of 0 shows notice 241019; any other result opens MallModel's recharge
		// confirmation.
		if (msg.sc_result == 0) {
			//喇叭补充失败
			NotifyView.Instance.ShowMiddleAutoClose (241019);
		} else {
			//弹付费窗口
            MallModel.Instance.OpenRechargeConfirmView();
		}
	}

	public void UseChatHorn()
	{
		var ms = new MemoryStream ();
		// Sends 1522 with no payload fields; Cmd1522_UseChatHorn reports the outcome to
		// ChatManager.
		ClothesModule_15.Send_1522 (ms);
	}

	void Cmd1522_UseChatHorn(INetData data)
	{
		UseLoudspeakerMsg_1522 msg = new UseLoudspeakerMsg_1522 (data);
		OutLog.Debug (this, msg.ToString ());
		//大喇叭次数使用接口
		if (msg.sc_result == 0) {
			// ChatManager gets true on result 0. On any other result it gets false together with
			// the localized reason text.
			ChatManager.Instance.SetCheckHornUse (true);
		} else {
			ChatManager.Instance.SetCheckHornUse (false, TLanguage.GetContent (241186));
		}
	}

	void Cmd1523_RefreshItem(INetData data)
	{
		RefreshItemMsg_1523 msg = new RefreshItemMsg_1523 (data);
		OutLog.Debug (this, msg.ToString());

		var items = msg.sc_items;
		// Each refreshed item is looked up in the TItems table, and unknown ids are logged first.
		// Only type 7 entries are handled, and of those only ids 550401 and 550402 set
		// BeautyModel's flower and bouquet counts. Every other item is ignored.
		foreach (var itemInfo in items) {
			if (!TData<TItems>.Contains ((int)itemInfo.item_id))
				OutLog.Error (null, "Cmd_1523 Error Item ID : " + itemInfo.item_id);
			var itemData = TData<TItems>.GetData ((int)itemInfo.item_id);
			switch (itemData.type) {
			case 7:
				if (itemInfo.item_id == 550401u)
					BeautyModel.Instance.flower = itemInfo.num;
				if (itemInfo.item_id == 550402u)
					BeautyModel.Instance.bouquet = itemInfo.num;
				break;
			default:
				break;			
			}
		}
	}

    public void GetTeamSnakeLevelList()
    {
        //获取队伍蛇等级列表  ClothesModule_15.Send_1524
        WaitingView.Instance.OpenView();
        var ms = new MemoryStream();
        ClothesModule_15.Send_1524(ms);
    }

    void Cmd1524_GetTeamSnakeLevel(INetData data)
    {
       // PlayerGroupClothesMsg_1524
        PlayerGroupClothesMsg_1524 msg = new PlayerGroupClothesMsg_1524(data);
        OutLog.Debug(this, msg.ToString());
        // The whole message goes to ChestModel before the waiting view opened by
        // GetTeamSnakeLevelList is closed.
        ChestModel.Instance.UpdateTeamSnakeLevelList(msg);
        WaitingView.Instance.CloseView();
    }

    public void TeamSnakeAddLevel(int type)
    {
        //队伍蛇级别提升  ClothesModule_15.Send_1525
        var ms = new MemoryStream();
        // type is narrowed to a byte, so for example 256 is sent as 0. The answer arrives at
        // Cmd1525_TeamSnakeUpLevel.
        ClothesModule_15.Send_1525(ms, (byte)type);
    }
    void Cmd1525_TeamSnakeUpLevel(INetData data)
    {
       // AddClothesLvMsg_1525
        AddClothesLvMsg_1525 msg = new AddClothesLvMsg_1525(data);
        OutLog.Debug(this, msg.ToString());
        // On result 0 the returned cookie count replaces World.myInfo.quqi and ChestModel raises
        // the level for the message's type. Results 1, 2 and 3, and any other code, each show
        // their own notice and change no state.
        if (msg.sc_result == 0)
        {
            NotifyView.Instance.ShowMiddleAutoClose(241274);
            World.myInfo.quqi = (int)msg.sc_cookies_num;
            ChestModel.Instance.UpdateTeamSnakeLevel(msg.type);
        }
        else if (msg.sc_result == 1)
        {
            NotifyView.Instance.ShowMiddleAutoClose( 241270);
        }
        else if (msg.sc_result == 2)
        {
            NotifyView.Instance.ShowMiddleAutoClose(241271);
        }
        else if (msg.sc_result == 3)
        {
            NotifyView.Instance.ShowMiddleAutoClose(241272);
        }
        else
        {
            NotifyView.Instance.ShowMiddleAutoClose( 241273);
        }
    }

    public void BindPhoneReward()
    {
        //绑定手机领取奖励  ClothesModule_15.Send_1526
        var ms = new MemoryStream();
        // Sends 1526; the answer arrives at Cmd1526_BindPhoneRewardMsg.
        ClothesModule_15.Send_1526(ms);
    }

    void Cmd1526_BindPhoneRewardMsg(INetData data)
    {
        //BindPhoneRewardMsg_1526
        BindPhoneRewardMsg_1526 msg = new BindPhoneRewardMsg_1526(data);
        OutLog.Debug(this, msg.ToString());
        // Result 1 shows a two-second notice. Any other result shows a confirm dialog whose text
        // is formatted with the phone_bind_award global parameter.
        if (msg.sc_result == 1)
        {
            NotifyView.Instance.ShowMiddleAutoClose( TLanguage.GetContent(241277), 2f);
        }
        else
        {
            ConfirmView.Instance.ShowSure(TLanguage.GetContent(241278 , TGlobalParam.GetInt("phone_bind_award")), ConfirmBtnType.Sure, null, true);
        }
    }
}
