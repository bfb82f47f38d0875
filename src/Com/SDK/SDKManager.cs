/*
 * Connects the game to native Android code. Each static method fetches the current Unity player
 * activity and calls a named Java method on it, with the method name and argument list chosen by
 * AppStart.RunMode. On other platforms most methods do nothing. The exceptions are SDKLogin, which
 * completes the login at once with a string of zeros, and startLocation, which in the editor feeds
 * coordinates straight to PersonCenterModule. Public static flags and ids hold login, update and
 * platform state that this class shares with other code. Several share methods try a longer Java
 * signature first and, when the call throws, retry with fewer arguments or a simpler method.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Com.Data;
using Com.Core;
using System.IO;
using DORVOZA.Common;

namespace Com.SDK
{	
	/// <summary>
	/// Every member is static, so no state lives on a component instance. No Java handle is cached:
	/// each method looks up UnityPlayer.currentActivity again for every call.
	/// </summary>
	public class SDKManager : MonoBehaviour
	{
		/// <summary>
		/// Startup progress and failure flags shared as public statics. Of this group only
		/// isLogining is written in this class, by SDKLogin; the others are read and set elsewhere.
		/// </summary>
		public static bool isCommonLoadingFinish = false;
		public static bool isLogining = false;
		public static bool isUpdateFinish = false;
		public static bool isLoginComplete = false;
		public static bool isSdkInitFail = false;
		public static bool isUpdateFail = false;
		public static bool isUpdateEnd = false;
		public static bool isNoSdcard = false;
		public static bool isCheckVersionFail = false;


		/// <summary>
		/// fnRawPlatformId is the id that GetPlatformId, the hide-channel checks, IsYYBPlatform,
		/// SDKIsSupportPay, GetBindPhoneInfo and SDKOpenUserCenter compare against SDKConst values
		/// or turn into a string.
		/// </summary>
		public static int fnPlatformId=0;
		public static int fnRawPlatformId=0;
		public static string fnGameId="YOUR_FN_GAME_ID";
		public static string fnChannelId="";

		public static string fnPlatformTag;
		public static string fnRawPlatformTag;
		public static string syChannelId;
		
		/// <summary>
		/// Starts true. SDKIsSupportPay is the only place in this class that changes it, and it can
		/// only clear it, so once false it stays false here.
		/// </summary>
		public static bool isSupportPay = true;
		

		public static uint showPanelTimeID = 0;
		
		/// <summary>
		/// Plain read and write access to fnGameId with no checks; setting it changes the same
		/// static field.
		/// </summary>
		public static string FnGameId
		{
			get{return fnGameId;}
			set{fnGameId=value;}
		}

		/// <summary>
		/// Holds the kind of the last takePhoto or takeSave request. Both set it before their
		/// platform check, so it changes on every platform, not just Android.
		/// </summary>
		public static TakePhotoType takePhotoType = TakePhotoType.PersonCenter;

		/// <summary>
		/// Turns the raw platform id into its decimal string and looks for that exact string in
		/// needHideShareChannel; id 12 matches only "12". An empty list gives false.
		/// </summary>
		public static bool IsNeedHideShareChannel(){
			return needHideShareChannel.Contains(fnRawPlatformId+"");
		}

		/// <summary>
		/// True only when the raw id is in the hide list and also equals one particular SDKConst
		/// platform. A listed id for any other platform gives false.
		/// </summary>
		public static bool IsNeedHideHuaweiChannel(){
			return needHideShareChannel.Contains(fnRawPlatformId+"") && fnRawPlatformId==SDKConst.PLATFORM_HUAWEI;
		}

		/// <summary>
		/// Checks two SDKConst ids and then a fixed substring of the app bundle identifier. A
		/// matching bundle id returns true whatever fnRawPlatformId holds.
		/// </summary>
		public static bool IsYYBPlatform(){
			return fnRawPlatformId == SDKConst.PLATFORM_YYB || fnRawPlatformId == SDKConst.PLATFORM_YYB2 || Application.bundleIdentifier.Contains("tencent");
		}

		/// <summary>
		/// Server types 5 and 7 force the string "2" regardless of platform; every other server
		/// type returns the raw id as text, so fnRawPlatformId 0 gives "0".
		/// </summary>
		public static string GetPlatformId(){
			if(AppStart.ServerType==5 || AppStart.ServerType==7){
				return "2";
			}else{
				return fnRawPlatformId+"";
			}
		}

		/// <summary>
		/// Always logs the platform, run mode and pay permission first. Only on Android, and only
		/// for run mode 1 or 2, does it start the native side, using a different Java entry point
		/// for each mode.
		/// </summary>
		public static void SDKInit(){
			OutLog.Info(null,"SDKInit:platform="+Application.platform+",mode="+AppStart.RunMode+",canPay="+World.IsCanPay());
			if(Application.platform == RuntimePlatform.Android){
				OutLog.Important("game start:SDKInit",false);
				// The Java methods called below must exist on this activity; Call throws if the
				// method cannot be resolved, and here that exception is not caught.
				AndroidJavaClass jcontext = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject curActivity = jcontext.GetStatic<AndroidJavaObject>("currentActivity");

				switch (AppStart.RunMode) {
				case 1:
					curActivity.Call("InitSDK");
					break;
				case 2:
					OutLog.Info(null,"InitFengniaoSDK");
					curActivity.Call("InitFengniaoSDK");
					break;
				}
			}
		}

		public static string speechToText = "";
		/// <summary>
		/// Starts empty, and nothing in this class adds to it, so both hide checks return false
		/// until other code fills it with id strings.
		/// </summary>
		public static List<string> needHideShareChannel = new List<string>();

		/// <summary>
		/// Unlike most methods here it has no RunMode switch, so on Android it calls the Java side
		/// in every run mode.
		/// </summary>
		public static void SDKHideNavigation(){
			if(Application.platform == RuntimePlatform.Android){
				AndroidJavaClass jcontext = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject curActivity = jcontext.GetStatic<AndroidJavaObject>("currentActivity");
				
				curActivity.Call("hideNavigation");
				
			}	
		}
		
		/// <summary>
		/// Sets isLogining before handing off to Java because Call returns nothing; the login
		/// result has to come back by another route. Off Android the login is completed at once by
		/// passing SDKCallback seven zeros joined by '$'. On Android with a run mode other than 1
		/// or 2 nothing happens and isLogining stays as it was.
		/// </summary>
		public static void SDKLogin(){
			OutLog.Important("game start:SDKLogin",false);
			if(Application.platform == RuntimePlatform.Android){
				AndroidJavaClass jcontext = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject curActivity = jcontext.GetStatic<AndroidJavaObject>("currentActivity");
				
				switch (AppStart.RunMode) {
				case 1:
					isLogining = true;
					curActivity.Call("Login");
					break;
				case 2:
					isLogining = true;
					curActivity.Call("Login_FN");
					break;
				}
			}else{
				SDKCallback.Instance.LoginComplete("0$0$0$0$0$0$0");
			}
		}

		/// <summary>
		/// Only run mode 2 reaches Java; run mode 1 has an empty case, and other modes do nothing.
		/// </summary>
		public static void SDKLogout(){
			OutLog.Important("game start:SDKLogout",false);
			if(Application.platform == RuntimePlatform.Android){
				AndroidJavaClass jcontext = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject curActivity = jcontext.GetStatic<AndroidJavaObject>("currentActivity");
				
				switch (AppStart.RunMode) {
				case 1:
					break;
				case 2:
					curActivity.Call("Logout_FN");
					break;
				}
			}
		}

		/// <summary>
		/// The uid is always written to the log, but it is passed to Java only in run mode 2.
		/// </summary>
		public static void SDKLoginFinish(string uid){
			OutLog.Important("game start:SDKLoginFinish uid="+uid,false);
			if(Application.platform == RuntimePlatform.Android){
				AndroidJavaClass jcontext = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject curActivity = jcontext.GetStatic<AndroidJavaObject>("currentActivity");
				
				switch (AppStart.RunMode) {
				case 1:
					break;
				case 2:
					curActivity.Call("LoginFinish_FN",uid);
					break;
				}
			}
		}

		/// <summary>
		/// Acts only for one SDKConst platform, on Android, in run mode 2. The Java return value is
		/// discarded, so the only effect here is that an exception, such as the activity lacking
		/// the method, sets isSupportPay to false.
		/// </summary>
		public static void SDKIsSupportPay(){
			if(fnRawPlatformId==SDKConst.PLATFORM_4399JM){
				if(Application.platform == RuntimePlatform.Android){
					AndroidJavaClass jcontext = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
					AndroidJavaObject curActivity = jcontext.GetStatic<AndroidJavaObject>("currentActivity");
					switch (AppStart.RunMode) {
					case 1:
						
						break;
					case 2:
						try{
							curActivity.Call("IsSupportPay");
						}catch{
							isSupportPay=false;
						}
						break;
					}
				}
			}
		}

		
		/// <summary>
		/// Logs the order and then chooses by run mode. Mode 0 shows a floating notice and sends no
		/// payment. Mode 1 sends only serverId, money and payInfo. Mode 2 sends all eleven values
		/// in declaration order. Off Android nothing is logged beyond the first line and nothing is
		/// sent.
		/// </summary>
		public static void SDKPay(string serverId, string uid, string roleId, string roleName, int roleLevel, int productId, string productName,
		                          string productDesc, int productCount, int money, string payInfo){
			
			OutLog.Important("game start:SDKPay serverId="+serverId + ",uid="+uid + ",roleName="+roleName + ",productId="+productId + ",productName="+productName + ",money="+money + ",payInfo="+payInfo,false);
			if(Application.platform == RuntimePlatform.Android){
				AndroidJavaClass jcontext = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject curActivity = jcontext.GetStatic<AndroidJavaObject>("currentActivity");
				switch (AppStart.RunMode) {
				case 0:
					Singleton<NotifyView>.Instance.ShowFlow("开发版暂不支持充值",1);
					break;
				case 1:
					curActivity.Call("PayNew",serverId, money, payInfo);
					break;
				case 2:
					// Unity picks the Java method from the name and the argument types, so the
					// order and types here (ints for level, product id, count and money) must
					// match the Java parameter list.
					curActivity.Call("Pay_FN",serverId, uid, roleId, roleName, roleLevel, productId, productName, productDesc, 
				                 productCount, money, payInfo);
					break;

				}
			}
		}

		/// <summary>
		/// Starts the native update step. No result is returned here, and isUpdateFinish,
		/// isUpdateFail and isUpdateEnd are not set in this class.
		/// </summary>
		public static void SDKAutoUpdate(){
			OutLog.Important("game start:SDKAutoUpdate",false);
			if(Application.platform == RuntimePlatform.Android){
				AndroidJavaClass jcontext = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject curActivity = jcontext.GetStatic<AndroidJavaObject>("currentActivity");
				switch (AppStart.RunMode) {
				case 1:
					curActivity.Call("AutoUpdate");
					break;
				case 2:
					curActivity.Call("AutoUpdate_FN");
					break;
				}
			}
		}

		/// <summary>
		/// Run mode 1 sends only serverId. Run mode 2 sends level, name and server id, in that
		/// order.
		/// </summary>
		public static void SDKLoginServerLog(string roleLevel, string roleName, string serverId){
			
			OutLog.Important("game start:SDKLoginServerLog roleLevel="+roleLevel + ",roleName="+roleName + ",serverId="+serverId,false);
			if(Application.platform == RuntimePlatform.Android){
				AndroidJavaClass jcontext = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject curActivity = jcontext.GetStatic<AndroidJavaObject>("currentActivity");
				switch (AppStart.RunMode) {
				case 1:
					curActivity.Call("LoginServerLog",serverId);
					break;
				case 2:
					// A string[] converts to object[], so C# uses this array as the params list
					// itself: Java receives three separate string arguments in this order, not one
					// array.
					string[] paramArray = new string[3];
					paramArray[0] = roleLevel;
					paramArray[1] = roleName;
					paramArray[2] = serverId;
					curActivity.Call("LoginServerLog_FN",paramArray);
					break;
				}

			}
		}

		/// <summary>
		/// Same shape as the other account calls: a different Java method for each of run modes 1
		/// and 2, and nothing for other modes.
		/// </summary>
		public static void SDKSwitchUser(){
			OutLog.Important("game start:SDKSwitchUser",false);
			if(Application.platform == RuntimePlatform.Android){
				AndroidJavaClass jcontext = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject curActivity = jcontext.GetStatic<AndroidJavaObject>("currentActivity");
				switch (AppStart.RunMode) {
				case 1:
					curActivity.Call("SwitchUser");
					break;
				case 2:
					curActivity.Call("SwitchUser_FN");
					break;
				}

			}
		}

		/// <summary>
		/// Only run mode 1 has a Java call; in every other mode the method only logs.
		/// </summary>
		public static void SDKActivityOpenLog(){
			OutLog.Important("game start:SDKActivityOpenLog",false);
			if(Application.platform == RuntimePlatform.Android){
				AndroidJavaClass jcontext = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject curActivity = jcontext.GetStatic<AndroidJavaObject>("currentActivity");
				switch (AppStart.RunMode) {
				case 1:
					curActivity.Call("ActivityOpenLog");
					break;
				}
			}
		}

		/// <summary>
		/// Calls the Java method ShowAssistant with the server id, and only in run mode 1.
		/// SDKShowAssistant and SDKHideAssistant, by contrast, act only in run mode 2.
		/// </summary>
		public static void SDKCreateAssistant(string serverId){
			if(Application.platform == RuntimePlatform.Android){
				AndroidJavaClass jcontext = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject curActivity = jcontext.GetStatic<AndroidJavaObject>("currentActivity");
				switch (AppStart.RunMode) {
				case 1:
					curActivity.Call("ShowAssistant",serverId);
					break;
				}
			}
		}

		public static void SDKShowAssistant(){
			if(Application.platform == RuntimePlatform.Android){
				AndroidJavaClass jcontext = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject curActivity = jcontext.GetStatic<AndroidJavaObject>("currentActivity");
				switch (AppStart.RunMode) {
				case 1:
					break;
				case 2:
					curActivity.Call("ShowFloatBar_FN");
					break;
				}

			}
		}

		public static void SDKHideAssistant(){
			if(Application.platform == RuntimePlatform.Android){
				AndroidJavaClass jcontext = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject curActivity = jcontext.GetStatic<AndroidJavaObject>("currentActivity");
				
				switch (AppStart.RunMode) {
				case 1:
					break;
				case 2:
					curActivity.Call("HideFloatBar_FN");
					break;
				}
				
			}

		}

		public static void SDKDestroyAssistant(){
		}

		/// <summary>
		/// Run mode 2 sends id, name, server id and server name as four separate Java arguments,
		/// for the same array-to-params reason as in SDKLoginServerLog.
		/// </summary>
		public static void SDKCreateRoleLog(string roleId, string roleName, string serverId, string serverName){
			
			OutLog.Important("game start:SDKCreateRoleLog roleId="+roleId + ",roleName="+roleName + ",serverId="+serverId + ",serverName="+serverName,false);
			if(Application.platform == RuntimePlatform.Android){
				AndroidJavaClass jcontext = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject curActivity = jcontext.GetStatic<AndroidJavaObject>("currentActivity");
				switch (AppStart.RunMode) {
				case 1:
					break;
				case 2:
					string[] paramArray = new string[4];
					paramArray[0] = roleId;
					paramArray[1] = roleName;
					paramArray[2] = serverId;
					paramArray[3] = serverName;
					curActivity.Call("CreateRoleLog_FN",paramArray);
					break;
				}
			}
		}
		
		/// <summary>
		/// The log line includes id, name and server id but leaves out level and server name. Run
		/// mode 2 still forwards all five values.
		/// </summary>
		public static void SDKEnterGame(string roleId, string roleName, string roleLevel, string serverId, string serverName){
			
			
			OutLog.Important("game start:SDKEnterGame roleId="+roleId + ",roleName="+roleName + ",serverId="+serverId,false);
			if(Application.platform == RuntimePlatform.Android){
				AndroidJavaClass jcontext = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject curActivity = jcontext.GetStatic<AndroidJavaObject>("currentActivity");
				switch (AppStart.RunMode) {
				case 1:
					break;
				case 2:
					// Java receives roleId, roleName, roleLevel, serverId and serverName as five
					// separate arguments, in this order.
					string[] paramArray = new string[5];
					paramArray[0] = roleId;
					paramArray[1] = roleName;
					paramArray[2] = roleLevel;
					paramArray[3] = serverId;
					paramArray[4] = serverName;
					curActivity.Call("EnterGameLog_FN",paramArray);
					break;
				}
			}
		}

		public static void SDKRoleLevelLog(string roleLevel, string serverId){
			if(Application.platform == RuntimePlatform.Android){
				AndroidJavaClass jcontext = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject curActivity = jcontext.GetStatic<AndroidJavaObject>("currentActivity");
				switch (AppStart.RunMode) {
				case 1:
					break;
				case 2:
					// The array initializer produces the same call shape: two string arguments,
					// level first and then server id.
					string[] paramArray = new string[]{roleLevel,serverId};
					curActivity.Call("RoleLevelLog_FN",paramArray);
					break;
				}
			}
		}

		/// <summary>
		/// In run mode 2, one SDKConst platform gets its own user-center method; every other
		/// platform uses the generic one.
		/// </summary>
		public static void SDKOpenUserCenter(){
			OutLog.Important("game start:SDKOpenUserCenter",false);
			if(Application.platform == RuntimePlatform.Android){
				AndroidJavaClass jcontext = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject curActivity = jcontext.GetStatic<AndroidJavaObject>("currentActivity");
				switch (AppStart.RunMode) {
				case 1:
					break;
				case 2:
					if(fnRawPlatformId==SDKConst.PLATFORM_4399){
						curActivity.Call("ShowUserCenter_FN_4399");
					}else{
						curActivity.Call("OpenUserCenter_FN");
					}
					break;
				}
			}
		}

		/// <summary>
		/// Unlike SDKOpenUserCenter it does not check the platform id, so in run mode 2 it calls
		/// this Java method for every platform.
		/// </summary>
		public static void SDKOpenQQServices(){
			OutLog.Important("game start:SDKOpenQQServices",false);
			if(Application.platform == RuntimePlatform.Android){
				AndroidJavaClass jcontext = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject curActivity = jcontext.GetStatic<AndroidJavaObject>("currentActivity");
				switch (AppStart.RunMode) {
				case 1:
					break;
				case 2:
					curActivity.Call("ShowQQServices_FN_4399");
					break;
				}
			}
		}

		public static void SDKOpenGameCenter(){
			if(Application.platform == RuntimePlatform.Android){
				AndroidJavaClass jcontext = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject curActivity = jcontext.GetStatic<AndroidJavaObject>("currentActivity");
				switch (AppStart.RunMode) {
				case 1:
					
					break;
				case 2:
					curActivity.Call("OpenGameCenter_FN");
					
					break;
				}
			}
		}
		
		public static void SDKEnterBbs(){
			if(Application.platform == RuntimePlatform.Android){
				AndroidJavaClass jcontext = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject curActivity = jcontext.GetStatic<AndroidJavaObject>("currentActivity");
				switch (AppStart.RunMode) {
				case 1:
					break;
				case 2:
					
					curActivity.Call("EnterBBS_FN");
					
					break;
				}
			}
		}
		
		public static void SDKPauseGame(){
			
		}
		
		public static void SDKOpenPauseTips(){
			
		}

		/// <summary>
		/// Calls Java only in run mode 2; mode 1 and all other modes do nothing.
		/// </summary>
		public static void SDKOpenAccountSet(){
			if(Application.platform == RuntimePlatform.Android){
				AndroidJavaClass jcontext = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject curActivity = jcontext.GetStatic<AndroidJavaObject>("currentActivity");
				switch (AppStart.RunMode) {
				case 1:
					break;
				case 2:
					curActivity.Call("openAccountSet");
					break;
				}
			}
		}

		public static void SDKResetAccountSet(){
			
		}

		/// <summary>
		/// Uses the same platform and run-mode gate as SDKIsSupportPay, but any exception is
		/// swallowed and no flag changes, so a failed call has no visible effect.
		/// </summary>
		public static void GetBindPhoneInfo(){
			if(fnRawPlatformId==SDKConst.PLATFORM_4399JM){
				if(Application.platform == RuntimePlatform.Android){
					AndroidJavaClass jcontext = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
					AndroidJavaObject curActivity = jcontext.GetStatic<AndroidJavaObject>("currentActivity");
					switch (AppStart.RunMode) {
					case 1:
						break;
					case 2:
						try{
							curActivity.Call("getBandPhoneInfo");
						}catch{}
						break;
					}
				}
			}
		}

		/// <summary>
		/// Uses different exit methods for run modes 1 and 2. No Unity-side quit happens in this
		/// method.
		/// </summary>
		public static void SDKBeforeQuitGame(){
			if(Application.platform == RuntimePlatform.Android){
				AndroidJavaClass jcontext = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject curActivity = jcontext.GetStatic<AndroidJavaObject>("currentActivity");
				switch (AppStart.RunMode) {
				case 1:
					curActivity.Call("ExitApp");
					break;
				case 2:
					curActivity.Call("ExitApp_FN");
					break;
				}
			}
		}


		/// <summary>
		/// 平台是否支持某功能
		/// </summary>
		/// <param name="type">Type.</param>
		public static void isSurportFunc(string type){
			// Passes the feature key only in run mode 2. Call returns nothing here, so the caller
			// gets no answer from this method.
			if(Application.platform == RuntimePlatform.Android){
				AndroidJavaClass jcontext = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject curActivity = jcontext.GetStatic<AndroidJavaObject>("currentActivity");
				switch (AppStart.RunMode) {
				case 1:
					break;
				case 2:
					curActivity.Call("IsSupportFunc_FN",type);
					break;
				}
			}
		}

		public static void showPlatformExitDialog(){
			if(Application.platform == RuntimePlatform.Android){
				AndroidJavaClass jcontext = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject curActivity = jcontext.GetStatic<AndroidJavaObject>("currentActivity");
				switch (AppStart.RunMode) {
				case 1:
					break;
				case 2:
					curActivity.Call("showPlatformExitDialog_FN");
					break;
				}
			}
		}

		/// <summary>
		/// Only run mode 2 has a case. Run mode 1 gets nothing here, unlike the earlier methods
		/// that list it.
		/// </summary>
		public static void openWebView(){
			if(Application.platform == RuntimePlatform.Android){
				AndroidJavaClass jcontext = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject curActivity = jcontext.GetStatic<AndroidJavaObject>("currentActivity");
				switch (AppStart.RunMode) {
				case 2:
					curActivity.Call("openWebView");
					break;
				}
			}
		}

		/// <summary>
		/// The call is wrapped so that an activity without this method does not raise an exception
		/// to the caller.
		/// </summary>
		public static void open4399BoxSign(){
			if(Application.platform == RuntimePlatform.Android){
				AndroidJavaClass jcontext = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject curActivity = jcontext.GetStatic<AndroidJavaObject>("currentActivity");
				switch (AppStart.RunMode) {
				case 2:
					try{
						curActivity.Call("Open4399BoxSign");
					}catch{}
					break;
				}
			}
		}

		/// <summary>
		/// With the defaults, Java receives "image.png" and the app's persistentDataPath as two
		/// separate arguments, file name first and then directory.
		/// </summary>
		public static void takePhoto(string imgName="image.png",TakePhotoType type=TakePhotoType.PersonCenter){
			takePhotoType = type;
			if(Application.platform == RuntimePlatform.Android){
				string filePath = Application.persistentDataPath;

				AndroidJavaClass jcontext = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject curActivity = jcontext.GetStatic<AndroidJavaObject>("currentActivity");
				switch (AppStart.RunMode) {
				case 2:
					curActivity.Call("takePhoto",imgName,filePath);
					break;
				}
			}
		}

		/// <summary>
		/// Same flow as takePhoto, including the early takePhotoType update, but it calls the Java
		/// method takeSave.
		/// </summary>
		public static void takeSave(string imgName="image.png",TakePhotoType type=TakePhotoType.PersonCenter){
			takePhotoType = type;
			if(Application.platform == RuntimePlatform.Android){
				string filePath = Application.persistentDataPath;
				
				AndroidJavaClass jcontext = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject curActivity = jcontext.GetStatic<AndroidJavaObject>("currentActivity");
				switch (AppStart.RunMode) {
				case 2:
					curActivity.Call("takeSave",imgName,filePath);
					break;
				}
			}
		}

		/// <summary>
		/// Forwards the JSON string unchanged and only in run mode 2; nothing here parses or checks
		/// it.
		/// </summary>
		public static void setOauthData(string oauthJson){
			if(Application.platform == RuntimePlatform.Android){				
				AndroidJavaClass jcontext = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject curActivity = jcontext.GetStatic<AndroidJavaObject>("currentActivity");
				switch (AppStart.RunMode) {
				case 2:
					curActivity.Call("setOauthData",oauthJson);
					break;
				}
			}
		}

		public static void uploadImage(string imgPath){
			if(Application.platform == RuntimePlatform.Android){				
				AndroidJavaClass jcontext = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject curActivity = jcontext.GetStatic<AndroidJavaObject>("currentActivity");
				switch (AppStart.RunMode) {
				case 2:
					curActivity.Call("uploadImage",imgPath);
					break;
				}
			}
		}

		public static void initVoice(string userID, string serverID){
		}

		/// <summary>
		/// Passes both paths in order, source first and then target; the conversion itself happens
		/// on the Java side.
		/// </summary>
		public static void pcmToMp3(string voicePath, string mp3Path){
			if(Application.platform == RuntimePlatform.Android){				
				AndroidJavaClass jcontext = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject curActivity = jcontext.GetStatic<AndroidJavaObject>("currentActivity");
				switch (AppStart.RunMode) {
				case 2:
					curActivity.Call("pcmToMp3",voicePath,mp3Path);
					break;
				}
			}
		}

		/// <summary>
		/// Forwards role id, server id and file path in that order, only in run mode 2.
		/// </summary>
		public static void uploadVoice(string roleId, string serverId, string voicePath){
			if(Application.platform == RuntimePlatform.Android){				
				AndroidJavaClass jcontext = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject curActivity = jcontext.GetStatic<AndroidJavaObject>("currentActivity");
				switch (AppStart.RunMode) {
				case 2:
					curActivity.Call("uploadVoice",roleId,serverId,voicePath);
					break;
				}
			}
		}

		public static void downloadVoice(string vcode, string serverId, string savePath){
			if(Application.platform == RuntimePlatform.Android){				
				AndroidJavaClass jcontext = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject curActivity = jcontext.GetStatic<AndroidJavaObject>("currentActivity");
				switch (AppStart.RunMode) {
				case 2:
					curActivity.Call("downloadVoice",vcode,serverId,savePath);
					break;
				}
			}
		}

		/// <summary>
		/// Runs the capture as a coroutine on World.main, so World.main must exist and be active.
		/// This method returns before the screenshot is taken.
		/// </summary>
		public static void makeScreenshot(string imgName,Action act=null){
			World.main.StartCoroutine( captureScreen(imgName,act));
		}
		
		static IEnumerator captureScreen(string imgName, Action act=null) {
			// Waits until the frame has finished rendering so that the capture contains the
			// complete frame.
			yield return new WaitForEndOfFrame();
			Application.CaptureScreenshot(imgName);
			// The callback runs straight after the capture request, in the same frame; it is
			// skipped when null.
			if(act!=null)act();
		}

		/// <summary>
		/// Renders the main camera off-screen at screen size and writes a JPEG to imgName, all in
		/// one synchronous pass.
		/// </summary>
		static void captureScreen2 (string imgName, Action act=null){
			int width = Screen.width;
			int height = Screen.height;
			RenderTexture rt = new RenderTexture(width,height,0);
			// With the camera pointed at rt, a single Render call draws the scene into rt instead
			// of onto the screen.
			MainCamera.Instance.mainCamera.targetTexture = rt;
			MainCamera.Instance.mainCamera.Render();
			// ReadPixels reads from RenderTexture.active, so rt has to be made active before the
			// read below.
			RenderTexture.active = rt;
			Texture2D tex = new Texture2D(width,height,TextureFormat.RGB24, false);
			// Copies the full width × height area to the texture origin; Apply then commits the
			// pixels to the texture.
			tex.ReadPixels(new Rect(0,0,width,height),0,0);
			tex.Apply();
			// The camera target and the active texture are cleared before rt is destroyed, so
			// neither still refers to it afterwards.
			MainCamera.Instance.mainCamera.targetTexture = null;
			RenderTexture.active = null;
			Destroy(rt);
			
			byte[] bytes = tex.EncodeToJPG();
			// imgName is used as a file path, and File.WriteAllBytes replaces any file already
			// there.
			File.WriteAllBytes(imgName,bytes);
			if(act!=null)act();
		}

		/// <summary>
		/// Run mode 2 only. callbackInfo defaults to an empty string and is passed as the last
		/// argument.
		/// </summary>
		public static void getShareUrl(string uid,string roleId, string roleName, string roleLevel, string serverId, string serverName, string callbackInfo=""){
			if(Application.platform == RuntimePlatform.Android){
				AndroidJavaClass jcontext = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject curActivity = jcontext.GetStatic<AndroidJavaObject>("currentActivity");
				switch (AppStart.RunMode) {
				case 2:
					curActivity.Call("getShareInfo",uid,roleId,roleName,roleLevel,serverId,serverName,callbackInfo);
					break;
				}
			}
		}
		
		/// <summary>
		/// Any exception from Java is swallowed, so share data that fails to initialise leaves no
		/// trace here.
		/// </summary>
		public static void initShareData(string uid, string roleId, string roleName, string roleLevel, string serverId, string serverName){
			if(Application.platform == RuntimePlatform.Android){
				AndroidJavaClass jcontext = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject curActivity = jcontext.GetStatic<AndroidJavaObject>("currentActivity");
				switch (AppStart.RunMode) {
				case 2:
					try{
						curActivity.Call("initShareData",uid,roleId,roleName,roleLevel,serverId,serverName);
					}catch{}
					break;
				}
			}
		}
		
		/// <summary>
		/// 分享
		/// </summary>
		/// <param name="title"></param> 标题
		/// <param name="desc"></param> 描述
		/// <param name="link"></param> 分享链接
		/// <param name="picPath"></param> 分享图片路径
		public static void sdkShare(string title, string desc, string link, string picPath){
			// share_action is cleared first, so the value sent below is always empty, even when a
			// share-photo fallback set an action just before calling here.
			Singleton<LoginModel>.Instance.share_action = "";
			string closeText = "closeText";
			// closeText stays the literal "closeText" unless the global parameter share_website is
			// 0; in that case it becomes a language entry followed by ShareView's share url.
			if(TGlobalParam.GetInt("share_website")==0)closeText=TLanguage.GetContent(240503)+Singleton<ShareView>.Instance.shareUrl;

			if(Application.platform == RuntimePlatform.Android){
				AndroidJavaClass jcontext = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject curActivity = jcontext.GetStatic<AndroidJavaObject>("currentActivity");
				switch (AppStart.RunMode) {
				case 2:
					// Makes up to three attempts: eleven arguments ending with closeText, then ten
					// without closeText, then only the four share fields. Each catch accepts any
					// exception from the attempt before. The last attempt is not wrapped, so if it
					// fails the exception reaches the caller.
					try{
						curActivity.Call("share",title,desc,link,picPath,Singleton<LoginModel>.Instance.suid,
						                         Singleton<LoginModel>.Instance.pid,Singleton<PersonCenterModule>.Instance.GetRoleName(),Singleton<LoginModel>.Instance.serverId,
						                         Singleton<LoginModel>.Instance.shareScene,Singleton<LoginModel>.Instance.share_action,closeText);
					}catch{
						try{
							curActivity.Call("share",title,desc,link,picPath,Singleton<LoginModel>.Instance.suid,
							                         Singleton<LoginModel>.Instance.pid,Singleton<PersonCenterModule>.Instance.GetRoleName(),Singleton<LoginModel>.Instance.serverId,
							                         Singleton<LoginModel>.Instance.shareScene,Singleton<LoginModel>.Instance.share_action);
						}catch{
							curActivity.Call("share",title,desc,link,picPath);
						}
					}
					break;
				}
			}
		}
		
		/// <summary>
		/// Clears share_action the same way sdkShare does. A failed call is swallowed, and there is
		/// no fallback.
		/// </summary>
		public static void sdkShareText(string text){
			Singleton<LoginModel>.Instance.share_action = "";

			if(Application.platform == RuntimePlatform.Android){
				AndroidJavaClass jcontext = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject curActivity = jcontext.GetStatic<AndroidJavaObject>("currentActivity");
				switch (AppStart.RunMode) {
				case 2:
					try{
						curActivity.Call("shareText",text,Singleton<LoginModel>.Instance.suid,
						                         Singleton<LoginModel>.Instance.pid,Singleton<PersonCenterModule>.Instance.GetRoleName(),Singleton<LoginModel>.Instance.serverId,
						                         Singleton<LoginModel>.Instance.shareScene,Singleton<LoginModel>.Instance.share_action);
					}catch{}
					break;
				}
			}
		}
		
		/// <summary>
		/// first_rank is "1" for ranks up to 10 and "2" above that, so rank 10 gives "1" and rank
		/// 11 gives "2". The rank is also sent to Java as a string.
		/// </summary>
		public static void sdkMakeSharePhotoV3(string action, string photoPath, string length, string kill,string headUrl,int rank,string rank_text,string new_score,string shotPath,string isKillNewScore,string isLengthNewScore){
			Singleton<LoginModel>.Instance.share_action = action;
			string first_rank = "1";
			if(rank>10)first_rank="2";
			if(Application.platform == RuntimePlatform.Android){
				AndroidJavaClass jcontext = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject curActivity = jcontext.GetStatic<AndroidJavaObject>("currentActivity");
				switch (AppStart.RunMode) {
				case 2:
					try{
						curActivity.Call("makeSharePhotoV3",action,photoPath,length,kill,headUrl,rank+"",rank_text,new_score,first_rank,shotPath,isKillNewScore,isLengthNewScore);
					}catch{
						sdkMakeSharePhotoV2("exit_game_v2",photoPath,length,kill,headUrl,rank,rank_text,new_score,shotPath);
					}
					break;
				}
			}
		}
		
		/// <summary>
		/// Sets share_action and first_rank the same way as V3. If the Java call throws, it falls
		/// back to the oldest method with the fixed action "exit_game" and without shotPath.
		/// </summary>
		public static void sdkMakeSharePhotoV2(string action, string photoPath, string length, string kill,string headUrl,int rank,string rank_text,string new_score,string shotPath){
			Singleton<LoginModel>.Instance.share_action = action;
			string first_rank = "1";
			if(rank>10)first_rank="2";
			
			if(Application.platform == RuntimePlatform.Android){
				AndroidJavaClass jcontext = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject curActivity = jcontext.GetStatic<AndroidJavaObject>("currentActivity");
				switch (AppStart.RunMode) {
				case 2:
					try{
						curActivity.Call("makeSharePhotoV2",action,photoPath,length,kill,headUrl,rank+"",rank_text,new_score,first_rank,shotPath);
					}catch{
						sdkMakeSharePhoto("exit_game",photoPath,length,kill,headUrl,rank,rank_text,new_score);
					}
					break;
				}
			}
		}
		
		/// <summary>
		/// The last photo method in the chain. If its Java call fails it drops the photo and shares
		/// plain text through sdkShare, which clears share_action again.
		/// </summary>
		public static void sdkMakeSharePhoto(string action, string photoPath, string length, string kill,string headUrl,int rank,string rank_text,string new_score){
			Singleton<LoginModel>.Instance.share_action = action;
			string first_rank = "1";
			if(rank>10)first_rank="2";
			
			
			if(Application.platform == RuntimePlatform.Android){
				AndroidJavaClass jcontext = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject curActivity = jcontext.GetStatic<AndroidJavaObject>("currentActivity");
				switch (AppStart.RunMode) {
				case 2:
					try{
						curActivity.Call("makeSharePhoto",action,photoPath,length,kill,headUrl,rank+"",rank_text,new_score,first_rank);
					}catch{
						// Rank 100 picks the text built from the player's length stat. Any other
						// rank uses FightModel's own rank record rather than the rank parameter.
						if(rank==100){
							sdkShare(TLanguage.GetContent(240154),TLanguage.GetContent(240153,World.myself.statLength+""),Singleton<ShareView>.Instance.shareUrl,PersonCenterModule.LOGO_LOCAL_PATH);
						}else{
							string shareContent = TLanguage.GetContent(240113,Singleton<FightModel>.Instance.myFightRank.lenght,Singleton<FightModel>.Instance.myFightRank.rank);
							sdkShare(TLanguage.GetContent(240114),shareContent,Singleton<ShareView>.Instance.shareUrl,PersonCenterModule.LOGO_LOCAL_PATH);
						}
					}
					break;
				}
			}
		}

		/// <summary>
		/// Tries the seven-argument call first, then the picture path alone. Both failures are
		/// swallowed, so the caller never sees an error.
		/// </summary>
		public static void sdkSharePhoto(string picPath){
			if(Application.platform == RuntimePlatform.Android){
				AndroidJavaClass jcontext = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject curActivity = jcontext.GetStatic<AndroidJavaObject>("currentActivity");
				switch (AppStart.RunMode) {
				case 2:
					try{
						curActivity.Call("sharePhoto",picPath,Singleton<LoginModel>.Instance.suid,
						                         Singleton<LoginModel>.Instance.pid,Singleton<PersonCenterModule>.Instance.GetRoleName(),Singleton<LoginModel>.Instance.serverId,
						                         Singleton<LoginModel>.Instance.shareScene,Singleton<LoginModel>.Instance.share_action);
					}catch{
						try{
							curActivity.Call("sharePhoto",picPath);
						}catch{
							
						}
					}
					break;
				}
			}
		}
		
		/// <summary>
		/// Makes eight separate Java queries in a fixed order. Each does anything only on Android
		/// in run mode 2, and none returns a value here.
		/// </summary>
		public static void GetPhoneInfo(){
			OutLog.Important("game start:====== getPhoneInfo ======",false);
			getDeviceID();
			getOperator();
			getNetWorkType();
			getWeithAndHeight();
			getOSVersion();
			getOSName();
			getPhoneBrand();
			getPhoneType();
		}

		public static void getDeviceID(){
			if(Application.platform == RuntimePlatform.Android){
				AndroidJavaClass jcontext = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject curActivity = jcontext.GetStatic<AndroidJavaObject>("currentActivity");
				switch (AppStart.RunMode) {
				case 2:
					curActivity.Call("getDeviceID");
					break;
				}
			}
		}
		
		public static void getOperator(){
			if(Application.platform == RuntimePlatform.Android){
				AndroidJavaClass jcontext = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject curActivity = jcontext.GetStatic<AndroidJavaObject>("currentActivity");
				switch (AppStart.RunMode) {
				case 2:
					curActivity.Call("getOperator");
					break;
				}
			}
		}
		
		public static void getNetWorkType(){
			if(Application.platform == RuntimePlatform.Android){
				AndroidJavaClass jcontext = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject curActivity = jcontext.GetStatic<AndroidJavaObject>("currentActivity");
				switch (AppStart.RunMode) {
				case 2:
					curActivity.Call("getNetWorkType");
					break;
				}
			}
		}
		
		public static void getWeithAndHeight(){
			if(Application.platform == RuntimePlatform.Android){
				AndroidJavaClass jcontext = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject curActivity = jcontext.GetStatic<AndroidJavaObject>("currentActivity");
				switch (AppStart.RunMode) {
				case 2:
					curActivity.Call("getWeithAndHeight");
					break;
				}
			}
		}
		
		public static void getOSVersion(){
			if(Application.platform == RuntimePlatform.Android){
				AndroidJavaClass jcontext = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject curActivity = jcontext.GetStatic<AndroidJavaObject>("currentActivity");
				switch (AppStart.RunMode) {
				case 2:
					curActivity.Call("getOSVersion");
					break;
				}
			}
		}
		
		public static void getOSName(){
			if(Application.platform == RuntimePlatform.Android){
				AndroidJavaClass jcontext = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject curActivity = jcontext.GetStatic<AndroidJavaObject>("currentActivity");
				switch (AppStart.RunMode) {
				case 2:
					curActivity.Call("getOSName");
					break;
				}
			}
		}
		
		public static void getPhoneBrand(){
			if(Application.platform == RuntimePlatform.Android){
				AndroidJavaClass jcontext = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject curActivity = jcontext.GetStatic<AndroidJavaObject>("currentActivity");
				switch (AppStart.RunMode) {
				case 2:
					curActivity.Call("getPhoneBrand");
					break;
				}
			}
		}
		
		public static void getPhoneType(){
			if(Application.platform == RuntimePlatform.Android){
				AndroidJavaClass jcontext = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject curActivity = jcontext.GetStatic<AndroidJavaObject>("currentActivity");
				switch (AppStart.RunMode) {
				case 2:
					curActivity.Call("getPhoneType");
					break;
				}
			}
		}

		/// <summary>
		/// On Android a stop timer is added whatever the run mode, so every start is followed by
		/// stopLocation. Editor builds report a location directly, and all other platforms do
		/// nothing.
		/// </summary>
		public static void startLocation(){

			if(Application.platform == RuntimePlatform.Android){
				AndroidJavaClass jcontext = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject curActivity = jcontext.GetStatic<AndroidJavaObject>("currentActivity");

				switch (AppStart.RunMode) {
				case 2:
					// A failed start is only logged, and the timer below is still added.
					try{
						OutLog.Info(null,"startLocation");
						curActivity.Call("startLocation");
					}catch{
						OutLog.Info(null,"startLocation ERROR");
					}
					break;
				}

				// The timer is scheduled through TimerHeap with the arguments 15000 and 0; its
				// callback is stopLocation, which swallows its own errors.
				TimerHeap.AddTimer(15000,0,
				                   ()=>{
						stopLocation();
				});
			}else if(Application.platform == RuntimePlatform.WindowsEditor){
				// When no value is configured, fixed coordinate strings are sent, again with an
				// empty first argument.
				if(string.IsNullOrEmpty(World.tswitch.longtitudeAndLatitude)){
					Singleton<PersonCenterModule>.Instance.SdkLocationHandle("","39.91667","116.41667");
				}else{
					// Splits on commas and takes the first part as longitude and the second as
					// latitude, so "120.5,30.2" gives "120.5" and "30.2". A value with no comma
					// has no second part, and reading index 1 throws.
					string[] lngandlat = World.tswitch.longtitudeAndLatitude.Split(',');
					string longitude = lngandlat[0];
					string latitude = lngandlat[1];
					Singleton<PersonCenterModule>.Instance.SdkLocationHandle("",longitude,latitude);
				}
			}
		}
		
		public static void stopLocation(){
			if(Application.platform == RuntimePlatform.Android){
				AndroidJavaClass jcontext = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject curActivity = jcontext.GetStatic<AndroidJavaObject>("currentActivity");
				switch (AppStart.RunMode) {
				case 2:
					try{
						curActivity.Call("stopLocation");
					}catch{}
					break;
				}
			}
		}
		
		public static void openAppStore(){
			
		}

		/// <summary>
		/// Gates the chat methods below. This class never sets it to true; loginChatSdk only
		/// forwards the login request to Java.
		/// </summary>
		public static bool isLoginSdkChat = false;
		public static void loginChatSdk(string uid,string roleId, string roleName, string headUrl, string sex, string serverId, string callbackInfo=""){
			if(Application.platform == RuntimePlatform.Android){
				AndroidJavaClass jcontext = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject curActivity = jcontext.GetStatic<AndroidJavaObject>("currentActivity");
				switch (AppStart.RunMode) {
				case 2:
					curActivity.Call("loginChat",uid,roleId,roleName,headUrl,sex,serverId,callbackInfo);
					break;
				}
			}
		}
		
		public static void chatToOther(string roleId){
			// When chat is not logged in, it shows a short auto-closing notice from language entry
			// 240187 and returns without calling Java.
			if(!isLoginSdkChat){
				Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240187),2);
				return;
			}
			
			if(Application.platform == RuntimePlatform.Android){
				AndroidJavaClass jcontext = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject curActivity = jcontext.GetStatic<AndroidJavaObject>("currentActivity");
				switch (AppStart.RunMode) {
				case 2:
					curActivity.Call("chatTo",roleId);
					break;
				}
			}
		}
		
		public static void openChatView(){
			if(!isLoginSdkChat){
				Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240187),2);
				return;
			}
			
			if(Application.platform == RuntimePlatform.Android){
				AndroidJavaClass jcontext = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject curActivity = jcontext.GetStatic<AndroidJavaObject>("currentActivity");
				switch (AppStart.RunMode) {
				case 2:
					curActivity.Call("openChatView");
					break;
				}
			}
		}
		
		public static void hideChatView(){
			// Unlike the chat methods that warn the player, this method and the two update methods
			// below return silently when chat is not logged in.
			if(!isLoginSdkChat)return;
			
			if(Application.platform == RuntimePlatform.Android){
				AndroidJavaClass jcontext = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject curActivity = jcontext.GetStatic<AndroidJavaObject>("currentActivity");
				switch (AppStart.RunMode) {
				case 2:
					curActivity.Call("hideChat");
					break;
				}
			}
		}
		
		/// <summary>
		/// Forwards id, name, head url and sex in that order, only in run mode 2 and only after the
		/// chat login check.
		/// </summary>
		public static void updateRoleData(string roleId, string roleName, string headUrl, string sex){
			if(!isLoginSdkChat)return;
			
			if(Application.platform == RuntimePlatform.Android){
				AndroidJavaClass jcontext = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject curActivity = jcontext.GetStatic<AndroidJavaObject>("currentActivity");
				switch (AppStart.RunMode) {
				case 2:
					curActivity.Call("updateRoleData",roleId,roleName,headUrl,sex);
					break;
				}
			}
		}
		
		public static void updateChatFollow(string roleId, string type){
			if(!isLoginSdkChat)return;
			
			if(Application.platform == RuntimePlatform.Android){
				AndroidJavaClass jcontext = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject curActivity = jcontext.GetStatic<AndroidJavaObject>("currentActivity");
				switch (AppStart.RunMode) {
				case 2:
					curActivity.Call("updateChatFollow",roleId,type);
					break;
				}
			}
		}
		
		public static void openHomePage(string roleId){
			if(!isLoginSdkChat){
				Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240187),2);
				return;
			}
			
			if(Application.platform == RuntimePlatform.Android){
				AndroidJavaClass jcontext = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject curActivity = jcontext.GetStatic<AndroidJavaObject>("currentActivity");
				switch (AppStart.RunMode) {
				case 2:
					curActivity.Call("openHomePage",roleId);
					break;
				}
			}
		}
		
		public static void openRelationPage(){
			if(!isLoginSdkChat){
				Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240187),2);
				return;
			}
			
			if(Application.platform == RuntimePlatform.Android){
				AndroidJavaClass jcontext = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject curActivity = jcontext.GetStatic<AndroidJavaObject>("currentActivity");
				switch (AppStart.RunMode) {
				case 2:
					curActivity.Call("openRelationPage");
					break;
				}
			}
		}
		
		/// <summary>
		/// Sends channel id, name and type as three separate Java arguments, after the same chat
		/// login check and notice as chatToOther.
		/// </summary>
		public static void joinChannel(string channelId, string channelName, string channelType){
			if(!isLoginSdkChat){
				Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240187),2);
				return;
			}
			
			if(Application.platform == RuntimePlatform.Android){
				AndroidJavaClass jcontext = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject curActivity = jcontext.GetStatic<AndroidJavaObject>("currentActivity");
				switch (AppStart.RunMode) {
				case 2:
					curActivity.Call("joinChannel",channelId,channelName,channelType);
					break;
				}
			}
		}
		
		public static void exitChannel(string channelId){
			if(!isLoginSdkChat){
				Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240187),2);
				return;
			}
			
			if(Application.platform == RuntimePlatform.Android){
				AndroidJavaClass jcontext = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject curActivity = jcontext.GetStatic<AndroidJavaObject>("currentActivity");
				switch (AppStart.RunMode) {
				case 2:
					curActivity.Call("exitChannel",channelId);
					break;
				}
			}
		}
		
		/// <summary>
		/// Forwards the channel id and the new name in run mode 2; without a chat login the player
		/// gets the same notice instead.
		/// </summary>
		public static void changeChannelName(string channelId, string channelName){
			if(!isLoginSdkChat){
				Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240187),2);
				return;
			}
			
			if(Application.platform == RuntimePlatform.Android){
				AndroidJavaClass jcontext = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject curActivity = jcontext.GetStatic<AndroidJavaObject>("currentActivity");
				switch (AppStart.RunMode) {
				case 2:
					curActivity.Call("changeChannelName",channelId,channelName);
					break;
				}
			}
		}

		public static void SetShowScorePanelTime(){
		}

		public static void DelShowScorePanelTimer(){
		}

	}

}
