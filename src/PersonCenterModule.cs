/*
 * Keeps the client-side state of the player profile screens and turns server replies into view
 * updates. Requests go out through RankingModule_13, or the friend and person-center controls,
 * each with a fresh MemoryStream. The matching Resp/Handle methods fill one of three
 * PersonCenterData objects: myPcData for the local player (World.pid), otherPcData for a viewed
 * player, and pcInfoData for the short info popup. curPcPid, set by OpenCenterView or
 * ResetCurPcPid, decides which of the first two many later handlers and the GetGame getters use,
 * so it must be set before those replies arrive. Photo slots are kept 1-based, with their review
 * status held beside them, and location, grade star, unread counts and VIP name styles are cached
 * here for other views.
 */
using UnityEngine;
using Com.Net;
using System.Collections.Generic;
using Com.Data;
using LitJson;
using System.IO;
using Com.SDK;
using DORVOZA.Common;

//查看英雄个人信息
public delegate void LoadRoleInfoFinish(string url);


//加载礼物图片
public delegate void LoadGiftPicFinish(Dictionary<int, string> dicGift);

//获得获取vip名单
public delegate void BatchGetPlayerColorResult(PlayerColorRespond msg);

/// <summary>
/// Used as Singleton&lt;PersonCenterModule&gt;.Instance, which is how several of its own handlers
/// reach it as well.
/// </summary>
public class PersonCenterModule : BaseModel<PersonCenterModule>
{
    /// <summary>
    /// Set by UpdatePersonGradeStar and read by GetPersonGradeStarLast to show the star before a
    /// change; in this class only an unchanged star sets it back to 0.
    /// </summary>
    public int isGradeUpOrDown = 0;   //是否显示段位星级的加减0无,1提升星级，-1降低星级
    public int mvpNum = 0; //龙神榜数据
    public PersonCenterData myPcData;  //我的个人中心数据
    public PersonCenterData otherPcData;  //他人的个人中心数据
    public PersonCenterData pcInfoData;  //pc简版个人信息
    /// <summary>
    /// Cleared by the first own-profile reply in OpenCenterViewResp, which gates the one-time
    /// location upload fallback and chat setup.
    /// </summary>
    public bool isFirstInitData = true;  //是否是第一次初始化个人数据
    /// <summary>
    /// Set by the Switch_User_Complete event; nothing here clears it, so every own-profile reply
    /// after a switch logs chat out and in again.
    /// </summary>
    private bool isSwitchUser = false;  //是否切换用户
    private string _myLocation = "";  //个人位置
    public string gpsLocation = "";  //gps位置
    public string sdkLocation = "";  //SDK获取位置
    public string sdkLatitude = "";  //纬度
    public string sdkLongtitude = "";  //经度
    /// <summary>
    /// Cleared by UploadLocation, so SdkLocationHandle and OpenCenterViewResp upload only until the
    /// first upload is sent, unless this public field is set again elsewhere.
    /// </summary>
    public bool isUploadLocation = true;  //是否只有第一次登录上传位置
    /// <summary>
    /// 1-based slot key into the photo dictionaries, matching the keys 1..MAX_PHOTO created in the
    /// constructor.
    /// </summary>
    public int curPhotoIndex = 1;  //当前选中的照片位置（id）
    public bool isTakeBtnShow = false;  //拍照设置按钮是否显示
    /// <summary>
    /// Slot used as the avatar; 0 means none, since slots start at 1.
    /// </summary>
    public int curHeadIndex = 0;  //用户头像选中的位置
    public ulong curPhotoPid = 0;  //照片列表的pid，可能是其他人的pid或者自己的
    //我的相册列表信息,审核中的状态-1没有，0审核中，1审核通过
    public Dictionary<int, string> myPhotoDic = new Dictionary<int, string>();
    /// <summary>
    /// Shares myPhotoDic's slot keys; SetHeadUrl only accepts a slot whose value here is 1.
    /// </summary>
    public Dictionary<int, int> photoStatusDic = new Dictionary<int, int>();
    //他人的相册列表信息,审核中的状态-1没有，0审核中, 1已经通过
    public Dictionary<int, string> otherPhotoDic = new Dictionary<int, string>();
    /// <summary>
    /// Read in the constructor to seed the slots; changing it later adds no slots.
    /// </summary>
    public static int MAX_PHOTO = 3;  //一个用户最大的图片数量， 本地客户端可以存多余3张，上传到server应该用7张
    public List<FriendData> invitePlayerList = new List<FriendData>();  //邀请的玩家列表

    public List<MessageData> messageList = new List<MessageData>();  //玩家留言列表
    public List<LikeData> pcLikeList = new List<LikeData>();  //点赞列表信息
    public List<LikeData> pcNewLikeList = new List<LikeData>();  //最新点赞列表信息

    /// <summary>
    /// Taken from sc_total on each message page and copied into the shown profile's message count.
    /// </summary>
    public uint msTotalCount = 0;  //消息总数
    public uint likeTotalCount = 0;//点赞总数
    public ulong curMid = 0;  //当前扩展按钮id
    public ulong curSendPid = 0;  //当前选中的留言人pid
    /// <summary>
    /// Unread counts feed UpdatePersonMark; ResetNewMessage and ResetNewLike zero them only while
    /// the own profile is current.
    /// </summary>
    public int newMessageNum = 0;  //新消息数
    public int newLikeNum = 0;  //新点赞数
    /// <summary>
    /// Stays false until UpdateBindPhoneStatus runs, so the profile red dot shows by default.
    /// </summary>
    public bool isBindPhone = false;  //是否绑定号码
    /// <summary>
    /// Set by OpenPersonInfoView before the popup data is requested, for the popup to read.
    /// </summary>
    public bool isCanOpenPcView = false;  //个人中心按钮是否可用
    public bool isCanOpenFamilyView = false;  //家族信息
    /// <summary>
    /// Fixed files under Application.persistentDataPath; the logo and head paths are written by
    /// SaveLogoToLocal and SaveHeadToLocal, and each get rebuilds the string.
    /// </summary>
    public static string LOGO_LOCAL_PATH //logo图片缓存位置
    {
        get
        {
            return Application.persistentDataPath + "/logo.png";
        }
    }
    public static string HEAD_LOCAL_PATH //头像图片缓存位置
    {
        get
        {
            return Application.persistentDataPath + "/headShare.jpg";
        }
    }
    /// <summary>
    /// Only the path is provided here; nothing in this class writes to it.
    /// </summary>
    public static string MAKEPHOTO_LOCAL_PATH //合成图片缓存位置
    {
        get
        {
            return Application.persistentDataPath + "/makeShare.jpg";
        }
    }
    /// <summary>
    /// Which profile the open center view shows; compared against World.pid by handlers whose reply
    /// carries no pid of its own.
    /// </summary>
    public ulong curPcPid
    {
        get { return _curPcPid; }
        set { _curPcPid = value; }
    }
    /// <summary>
    /// Setting it also copies the value into myPcData and World.myself, so myPcData must already
    /// exist, which the constructor ensures.
    /// </summary>
    public string myLocation
    {
        get
        {
            return _myLocation;
        }
        set
        {
            _myLocation = value;
            myPcData.location = value;
            World.myself.location = value;  //定位更新的时候，同时将定位信息更新到视野里
        }
    }

    /// <summary>
    /// Keyed by player pid and read by SetVIPName and SetVIPGarland; a pid missing here gets the
    /// default name style or a hidden garland.
    /// </summary>
    public Dictionary<ulong, VipData> vipNameInfo = new Dictionary<ulong, VipData>();  //所有vip信息缓存
    /// <summary>
    /// Only ever reassigned to vipNameInfo before lookups, so it holds no entries of its own.
    /// </summary>
    private Dictionary<ulong, VipData> dicName = new Dictionary<ulong, VipData>();  //查询过的vip信息缓存
    private ulong _curPcPid; //当前个人中心的pid，可能是其他人的pid或者自己的
    /// <summary>
    /// Set only after a successful logo write, so a failed write lets the next SaveLogoToLocal call
    /// try again.
    /// </summary>
    private bool isSaved = false;  //logo是否已经保存了
    /// <summary>
    /// Seeds slots 1..MAX_PHOTO with empty URLs and status 0, so the indexers used elsewhere find
    /// every slot; with MAX_PHOTO at 3 the keys are 1, 2 and 3. gpsLocation starts as a
    /// language-table string until a location upload replaces it.
    /// </summary>
    public PersonCenterModule()
    {
        myPcData = new PersonCenterData();
        otherPcData = new PersonCenterData();
        pcInfoData = new PersonCenterData();
        gpsLocation = TLanguage.GetContent(240087);
        for (int i = 1; i <= MAX_PHOTO; ++i)
        {
            myPhotoDic.Add(i, "");
            otherPhotoDic.Add(i, "");
            photoStatusDic.Add(i, 0);
        }
        EventDispatcher.AddEventListener(GameEvent.Switch_User_Complete, SwitchUserHandle);  //切换用户完成回调
    }

    private void SwitchUserHandle()
    {
        isSwitchUser = true;
    }

    /// <summary>
    /// Records the status locally before sending it with 1311, so the UI sees the new value without
    /// waiting; pos is cast to byte and the status to sbyte, which keeps -1 intact.
    /// </summary>
    public void ReqHeadUrlCheck(int pos, int checkStatus)
    {
        //go核心图片验证
        MemoryStream stream = new MemoryStream();
        photoStatusDic[pos] = checkStatus;
        RankingModule_13.Send_1311(stream, (byte)pos, (sbyte)checkStatus);
    }

    /// <summary>
    /// Stores the SDK fix, and uploads it at once only when the own pid is known and no upload has
    /// happened yet; otherwise OpenCenterViewResp uploads the stored values on first init. Latitude
    /// and longitude fall back to the default strings when the caller omits them.
    /// </summary>
    public void SdkLocationHandle(string location, string latitude = "39.91667", string longtitude = "116.41667")  //上传服务器保存。
    {
        sdkLocation = location;
        sdkLatitude = latitude;
        sdkLongtitude = longtitude;
        if (isUploadLocation && myPcData.pid != 0)
            UploadLocation(sdkLocation, sdkLatitude, sdkLongtitude);
    }

    /// <summary>
    /// Resolves a display location, sends the coordinates (1319) and the location with its area id
    /// (1310), then updates myLocation unless the player hides their location.
    /// </summary>
    public void UploadLocation(string location, string latitude, string longtitude)
    {
        OutLog.Important("==UploadLocation==:" + location);
        isUploadLocation = false;
        byte areaId = 0;
        // Empty input falls back to the default language string on the formal server; elsewhere it
        // uses the area name for areaRankId when that id is in 1..27, else the same default
        // string.
        if (location == "")  //没有定位成功,就用服务器显示的
        {
            if (AppStart.IsFormalServer)  //正式服没有AreaId，用客户端的
            {
                location = TLanguage.GetContent(240087);
            }
            else
            {
                int serverId = TGlobalParam.GetInt("areaRankId");
                if (serverId > 0 && serverId <= 27)
                {
                    location = TAreaRank.GetServerAreaNameByID(serverId);
                }
                else
                {
                    location = TLanguage.GetContent(240087);
                }
            }
        }
        // The area id is looked up from the full location before GetAreaShowName shortens it, so
        // this order matters.
        areaId = (byte)TAreaRank.GetAreaIDByLocation(location);
        location = TAreaName.GetAreaShowName(location);  //截取省市
        gpsLocation = location;
        MemoryStream stream = new MemoryStream();
        RankingModule_13.Send_1319(stream, longtitude, latitude);  //保存地理位置信息

        MemoryStream stream1 = new MemoryStream();
        RankingModule_13.Send_1310(stream1, location, areaId);  //上传位置信息

        // Both requests have already been sent at this point; hiding only keeps the local
        // myLocation from changing.
        if (myPcData.isHideLocation == 1)  //是否隐藏地理位置
            return;
        // Comparing first means the setter's writes into myPcData and World.myself happen only
        // when the value changes.
        if (myLocation != location)
        {
            myLocation = location;
        }
    }

    public bool IsHideMyLocation()
    {
        return (myPcData.isHideLocation == 1);
    }

    /// <summary>
    /// Sends the hide flag with the location and its area id; local myPcData is not changed here.
    /// </summary>
    public void SetLocationReq(int isHide, string location)
    {
        MemoryStream stream = new MemoryStream();
        byte areaId = (byte)TAreaRank.GetAreaIDByLocation(location);
        RankingModule_13.Send_1312(stream, (byte)isHide, location, areaId);
    }

    public void SetGenderReq(int gender)
    {
        MemoryStream stream = new MemoryStream();
        RankingModule_13.Send_1314(stream, (byte)gender);
    }

    public void SetConstellationReq(int type, int month)
    {
        MemoryStream stream = new MemoryStream();
        RankingModule_13.Send_1315(stream, (byte)type, (byte)month);
    }

    public void SetRoleNameReq(string name)
    {
        MemoryStream stream = new MemoryStream();
        RankingModule_13.Send_1306(stream, name);
    }

    public void GetFriendData(ulong pid)  //获取粉丝关注留言等信息
    {
        Singleton<FriendControl>.Instance.Send1601_RequestFriendInfo(pid);
    }

    //11-1	1316	点击进入自己或查看他人详细信息界面	RankingModule	CSPlayerOpenSelfHomepageMsg	
    public void OpenCenterView(ulong pid)
    {
        // curPcPid is set before the 1316 request, so OpenCenterViewResp and the later message and
        // like list replies know which profile is open.
        Singleton<WaitingView>.Instance.OpenView();
        curPcPid = pid;
        MemoryStream stream = new MemoryStream();
        RankingModule_13.Send_1316(stream, pid);
    }

    /// <summary>
    /// Changes which profile later replies and getters use, without sending any request.
    /// </summary>
    public void ResetCurPcPid(ulong pid)
    {
        curPcPid = pid;
    }

    /// <summary>
    /// Picks the own view or the other-player view by comparing curPcPid with World.pid.
    /// </summary>
    public void SwitchPhotoView()
    {
        if (curPcPid == World.pid)
        {
            Singleton<PersonCenterView>.Instance.SwitchTabView(PcViewTab.Photo);
        }
        else
        {
            Singleton<OtherCenterView>.Instance.SwitchTabView(PcViewTab.Photo);
        }
    }

    /// <summary>
    /// Routes by msg.pid. The local player's data goes to myPcData, together with grade caching and
    /// first-login setup. Anyone else's goes to otherPcData and OtherCenterView.
    /// </summary>
    public void OpenCenterViewResp(PersonalCenterInfoMsg_1316 msg)
    {
        if (msg.pid == World.pid)
        {
            myPcData.SetData(msg);
            int star = myPcData.gradeStar;
            // Only logs a mismatch between the server star and the cached star; the server value
            // is stored below in either case.
            if (World.IsDJVersion() && SettingCfg.outlineGrade > 0 && SettingCfg.outlineGrade != star)
            {
                OutLog.Error(this, "server star =" + star + ",cache star=" + SettingCfg.outlineGrade);
            }
            SettingCfg.outlineGrade = star;
            Singleton<LoginView>.Instance.UpdatePersonGrade();
            // Runs once per module instance. When sc_hide_true_location is 1, the server's
            // sc_location replaces myLocation. A pending SDK upload is then sent, and chat
            // receives name, gender, avatar and address.
            if (isFirstInitData)
            {
                isFirstInitData = false;
                if (msg.sc_hide_true_location == 1) myLocation = msg.sc_location;
                if (isUploadLocation)
                    UploadLocation(sdkLocation, sdkLatitude, sdkLongtitude);

                Singleton<ChatManager>.Instance.UpdatePersonInfo(GetRoleName(), myPcData.gender, myPcData.headUrl);
                Singleton<ChatManager>.Instance.ChangeAddress(sdkLongtitude, sdkLatitude, myLocation, World.myInfo.lbsCity);
                BaiduVoiceProxy.Instance.UpdateAccessToken();  //更新语音凭证
            }
            if (isSwitchUser)
            {
                //切换聊天账号
                Singleton<ChatManager>.Instance.LogoutChat();
                Singleton<ChatManager>.Instance.LoginChat();
            }
            // A nonzero pushFlag refreshes the data without opening the view.
            if (myPcData.pushFlag == 0)
            {
                Singleton<PersonCenterView>.Instance.OpenView();
            }
        }
        else
        {
            otherPcData.SetData(msg);
            Singleton<OtherCenterView>.Instance.OpenView();
        }
    }


    /// <summary>
    /// Updates the local signature before the 1307 request, without waiting for a reply.
    /// </summary>
    public void UpdateSignature(string signature)
    {
        myPcData.signature = signature;
        MemoryStream stream = new MemoryStream();
        RankingModule_13.Send_1307(stream, signature);
    }

    /// <summary>
    /// Own photos are already cached, so the view opens at once; for another player it waits for
    /// the 1318 reply handled by UpdatePhotoList.
    /// </summary>
    public void OpenPhotoView(ulong pid)
    {
        if (pid == World.pid)
        {
            curPhotoPid = pid;
            Singleton<PersonPhotoView>.Instance.OpenView();
        }
        else
        {
            MemoryStream stream = new MemoryStream();
            RankingModule_13.Send_1318(stream, pid);
        }
    }

    /// <summary>
    /// Stores the uploaded URL in the selected slot as pending (0) and sends it with the slot
    /// number through 1309.
    /// </summary>
    public void UpdateMyHead(string url)
    {
        myPhotoDic[curPhotoIndex] = url;
        photoStatusDic[curPhotoIndex] = 0; //上传完成后等待验证
        MemoryStream stream = new MemoryStream();
        RankingModule_13.Send_1309(stream, (byte)curPhotoIndex, url);
    }

    /// <summary>
    /// If the replaced slot was the avatar, the avatar is cleared (curHeadIndex 0, empty headUrl)
    /// and the center view, login view and chat profile are refreshed.
    /// </summary>
    public void UploadPhotoResp(int pos)
    {
        Singleton<PersonPhotoView>.Instance.UpdatePhotoByPos(pos);
        
        if (pos == curHeadIndex)
        {
            curHeadIndex = 0;
            myPcData.headUrl = "";
            Singleton<PersonCenterView>.Instance.UpdateMyHead();
            Singleton<LoginView>.Instance.UpdatePcHeadImg();
            Singleton<PersonCenterModule>.Instance.UpdateDataToSdkChat();
        }
    }

    /// <summary>
    /// urlInfo is read as pairs, with even indexes holding URLs and odd ones the status, filling
    /// slots from 1. For example, [u1, "1", u2, "0"] gives slot 1 u1 approved and slot 2 u2
    /// pending. For another player the status entries are skipped. Slots past the last pair keep
    /// their old values.
    /// </summary>
    public void UpdatePhotoList(ulong pid, List<string> urlInfo, int pos)
    {
        int index = 1;
        curPhotoPid = pid;
        if (pid == World.pid)
        {
            for (int i = 0; i < urlInfo.Count; i = i + 2)
            {
                myPhotoDic[index] = urlInfo[i];
                photoStatusDic[index] = int.Parse(urlInfo[i + 1]);
                index++;
            }
            // pos from the reply becomes the avatar slot, then GetPhotoStatus rechecks every photo
            // not yet approved.
            curHeadIndex = pos;
            GetPhotoStatus();
        }
        else
        {
            for (int i = 0; i < urlInfo.Count; i = i + 2)
            {
                otherPhotoDic[index] = urlInfo[i];
                index++;
            }
            // Only the other-player path opens the photo view here; for the own photos
            // OpenPhotoView opens it directly.
            Singleton<PersonPhotoView>.Instance.OpenView();
        }
    }

    /// <summary>
    /// Only a non-empty, approved (1) photo can become the avatar; a pending or rejected one shows
    /// a notice and sends nothing.
    /// </summary>
    public void SetHeadUrl()
    {
        if (string.IsNullOrEmpty(myPhotoDic[curPhotoIndex]))  //没有头像不可以设置
            return;
        if (photoStatusDic[curPhotoIndex] != 1)
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(TLanguage.GetContent(240161), 2f);
            return;
        }
        MemoryStream stream = new MemoryStream();
        RankingModule_13.Send_1317(stream, (byte)(curPhotoIndex) );
    }

    /// <summary>
    /// Uses the slot from the reply, which must be a key of myPhotoDic, to set headUrl, then
    /// refreshes the center view, login view and chat profile.
    /// </summary>
    public void SetHeadUrlResp(int pos)
    {
        curHeadIndex = pos;
        myPcData.headUrl = myPhotoDic[pos];
        Singleton<PersonCenterView>.Instance.UpdateMyHead();
        Singleton<LoginView>.Instance.UpdatePcHeadImg();
        Singleton<PersonCenterModule>.Instance.UpdateDataToSdkChat();  //修改前端显示
    }

    /// <summary>
    /// A second tap on the already selected slot while the buttons show hides them. Any other tap
    /// selects the slot and updates the big photo, and it shows the buttons only on the own
    /// profile.
    /// </summary>
    public void ClickSelectPhoto(int index)
    {
        if (curPhotoIndex == index && isTakeBtnShow)
        {
            Singleton<PersonPhotoView>.Instance.ShowTakeBtns(false);
        }
        else
        {
            curPhotoIndex = index;
            Singleton<PersonPhotoView>.Instance.UpdateSelectBigPhoto();
            if (curPcPid == World.pid)
                Singleton<PersonPhotoView>.Instance.ShowTakeBtns(true);
        }
    }

    /// <summary>
    /// Chooses the dictionary by curPhotoPid, set by UpdatePhotoList and OpenPhotoView, not by
    /// curPcPid.
    /// </summary>
    public string GetCurPhothUrl()
    {
        string url = "";
        if (curPhotoPid == World.pid)
            url = myPhotoDic[curPhotoIndex];
        else
            url = otherPhotoDic[curPhotoIndex];
        return url;
    }

    /// <summary>
    /// Records the direction of change before gradeStar is overwritten; for example, 10 to 11 sets
    /// 1, and 11 to 11 sets 0.
    /// </summary>
    public void UpdatePersonGradeStar(int star)
    {
        OutLog.Important("UpdatePersonGradeStar: lastStar:" + myPcData.gradeStar + ", newStar:" + star);
        if (myPcData.gradeStar == star) //星级不变
        {
            isGradeUpOrDown = 0;
        }
        else if (myPcData.gradeStar < star) //提升星级
        {
            isGradeUpOrDown = 1;
        }
        else //降级
        {
            isGradeUpOrDown = -1;
        }

        myPcData.gradeStar = star;
        //缓存的大厅显示星级
        SettingCfg.outlineGrade = star;
        Singleton<LoginView>.Instance.UpdatePersonGrade();
    }

    /// <summary>
    /// Steps back one star against the recorded direction; for example, gradeStar 11 after a rise
    /// gives 10. A jump of several stars still moves back by one, so 8 to 11 returns 10.
    /// </summary>
    public int GetPersonGradeStarLast() //获得显示个人头像星级，当星级提升还没播放特效的时候取的是上一次星级
    {
        int grade = 0;
        if (isGradeUpOrDown == 1) //提升星级
        {
            grade = myPcData.gradeStar - 1;
        }
        else if (isGradeUpOrDown == -1) //降低星级
        {
            grade = myPcData.gradeStar + 1;
        }
        else
        {
            grade = myPcData.gradeStar;
        }
        return grade;
    }

    /// <summary>
    /// Applies follower, focus, message and like counts to whichever cached profile has this pid.
    /// The popup data is also updated when PersonInfoView is open, so one reply can update two
    /// views. The own profile gets no block flag.
    /// </summary>
    public void UpdateFriendData(PlayerRequestFriendInfoMsg_1601 msg)
    {
        if (msg.pid == World.pid)
        {
            myPcData.fans = msg.sc_fan_num;
            myPcData.focus = msg.sc_focus_num;
            myPcData.message = msg.sc_message_num;
            myPcData.likeNum = msg.sc_like_num;
            myPcData.isLike = msg.sc_is_like;

            Singleton<PersonCenterView>.Instance.UpdateFriendData();
            Singleton<PersonCenterView>.Instance.UpdateLikeStatus();
        }
        else if (otherPcData.pid == msg.pid)
        {
            otherPcData.fans = msg.sc_fan_num;
            otherPcData.focus = msg.sc_focus_num;
            otherPcData.message = msg.sc_message_num;
            otherPcData.likeNum = msg.sc_like_num;
            otherPcData.isLike = msg.sc_is_like;
            otherPcData.defriend = msg.sc_is_black;

            Singleton<OtherCenterView>.Instance.UpdateFriendData();
            Singleton<OtherCenterView>.Instance.UpdateLikeStatus();
        }
        if (Singleton<PersonInfoView>.Instance.isOpened && pcInfoData.pid == msg.pid)
        {
            pcInfoData.fans = msg.sc_fan_num;
            pcInfoData.focus = msg.sc_focus_num;
            pcInfoData.message = msg.sc_message_num;
            pcInfoData.likeNum = msg.sc_like_num;
            pcInfoData.isLike = msg.sc_is_like;
            pcInfoData.defriend = msg.sc_is_black;
            Singleton<PersonInfoView>.Instance.UpdateLikeStatus();
        }
    }

    /// <summary>
    /// Pushes the name from GetRoleName, including its login-name fallback, together with gender
    /// and avatar to the chat service.
    /// </summary>
    public void UpdateDataToSdkChat()
    {
        Singleton<ChatManager>.Instance.UpdatePersonInfo(GetRoleName(), myPcData.gender, myPcData.headUrl);
    }

    /// <summary>
    /// Updates both the other profile and the popup when they show the same pid.
    /// </summary>
    public void UpdateOtherViewFollow(ulong pid, uint follow)
    {
        if (otherPcData.pid == pid)
        {
            otherPcData.isFocus = follow;
            Singleton<OtherCenterView>.Instance.UpdateFollow();
        }
        if (pcInfoData.pid == pid)
        {
            pcInfoData.isFocus = follow;
            Singleton<PersonInfoView>.Instance.UpdateFollow();
        }
    }

    /// <summary>
    /// Stores which buttons the popup may offer before requesting the data it shows.
    /// </summary>
    public void OpenPersonInfoView(ulong pid, bool _isCanOpenPcView = true, bool _isCanOpenFamilyView = true)
    {
        isCanOpenPcView = _isCanOpenPcView;
        isCanOpenFamilyView = _isCanOpenFamilyView;
        GetPersonSimpleInfo(pid);
    }

    /// <summary>
    /// With type 0 the reply opens PersonInfoView; with type 1 OpenPersonSimpleInfoResp hands the
    /// reply to MonthSignView instead.
    /// </summary>
    public void GetPersonSimpleInfo(ulong pid, int type = 0)
    {
        Singleton<WaitingView>.Instance.OpenView();
        MemoryStream stream = new MemoryStream();
        RankingModule_13.Send_1324(stream, (byte)type, pid);
    }

    /// <summary>
    /// A reply pid of 0 shows a notice and stops; the waiting overlay is closed on every path.
    /// </summary>
    public void OpenPersonSimpleInfoResp(PersonalCenterInfoMsg_1324 msg)
    {
        if (msg.pid == 0)
        {
            Singleton<NotifyView>.Instance.ShowMiddleAutoClose(240055, 2f);
            Singleton<WaitingView>.Instance.CloseView();
            return;
        }
        if (msg.type == 1) //月签请求好友信息
        {
            if (Singleton<MonthSignView>.Instance.isOpened)
                Singleton<MonthSignView>.Instance.ShowConfirmFriendView(msg.pid, msg.sc_name, msg.sc_gender);
        }
        else
        {
            pcInfoData.SetData(msg);
            Singleton<PersonInfoView>.Instance.OpenView();
        }
        Singleton<WaitingView>.Instance.CloseView();
    }

    //11-19	2200	玩家请求个人中心留言列表的命令协议	RankingModule	GetMessageListMsg	
    public void GetMessageListResp(GetMessageListMsg_2200 msg)
    {
        // Pages are appended in arrival order; page 1 clears the list and view first, so a refresh
        // restarts from index 1.
        if (msg.index == 1)  //如果是第一页就清空列表
        {
            messageList.Clear();
            Singleton<PCMessageView>.Instance.CloseAllItem();
        }
        msTotalCount = msg.sc_total;

        for (var i = 0; i < msg.sc_message_list.Count; i++)
        {
            MessageData data = new MessageData();
            data.SetData(msg.sc_message_list[i]);
            messageList.Add(data);
        }
        Singleton<PCMessageView>.Instance.UpdateMessageList();

        // The total goes to the profile chosen by curPcPid, since the reply carries no pid.
        if (curPcPid == World.pid)
        {
            myPcData.message = msTotalCount;
            Singleton<PersonCenterView>.Instance.UpdateFriendData();
        }
        else
        {
            otherPcData.message = msTotalCount;
            Singleton<OtherCenterView>.Instance.UpdateFriendData();
        }
        Singleton<WaitingView>.Instance.CloseView();
    }

    /// <summary>
    /// Remembers which message and sender the extend buttons act on, before showing them at pos.
    /// </summary>
    public void ShowMessageExtendBtn(ulong mid, ulong sendPid, Vector3 pos)
    {
        curMid = mid;
        curSendPid = sendPid;
        Singleton<PCMessageView>.Instance.ShowExtandBtns(pos);
    }

    /// <summary>
    /// sc_new_type 3 only flags a gift. Type 1 sets the unread message count, and any other value
    /// sets the unread like count. Both replace the previous number rather than adding to it.
    /// </summary>
    public void NewMessageOrLikeHandle(NewMessagesNumMsg_2204 msg)
    {
        if (msg.sc_new_type == 3)  //新礼物
        {
            Singleton<LoginView>.Instance.ShowNewGift(1);
        }
        else  //新留言或者新赞
        {
            if (msg.sc_new_type == 1)  //新留言
            {
                newMessageNum = (int)msg.sc_num;
                Singleton<LoginView>.Instance.ShowNewMessage(newMessageNum);
            }
            else
            {
                newLikeNum = (int)msg.sc_num;
                Singleton<LoginView>.Instance.ShowNewLike(newLikeNum);
            }

            Singleton<PersonCenterView>.Instance.UpdateMessageOrLikeMark();
            UpdatePersonMark();  //显示个人中心小红点
        }
    }

    /// <summary>
    /// Clears only when the own profile is open, so reading another player's messages keeps the
    /// unread badge.
    /// </summary>
    public void ResetNewMessage()
    {
        if (curPcPid == World.pid)
        {
            newMessageNum = 0;
            Singleton<PersonCenterView>.Instance.UpdateMessageOrLikeMark();
            UpdatePersonMark();  //显示个人中心小红点
            Singleton<LoginView>.Instance.ShowNewMessage(newMessageNum);
        }
    }
    public void ResetNewLike()
    {
        if (curPcPid == World.pid)
        {
            newLikeNum = 0;
            Singleton<PersonCenterView>.Instance.UpdateMessageOrLikeMark();
            UpdatePersonMark();  //显示个人中心小红点
            Singleton<LoginView>.Instance.ShowNewLike(newLikeNum);
        }
    }
    /// <summary>
    /// The dot shows while any unread count is positive or no phone is bound; with 0 messages, 0
    /// likes and a bound phone it is hidden.
    /// </summary>
    public void UpdatePersonMark()
    {
        if (newMessageNum > 0 || newLikeNum > 0 || !isBindPhone)
            Singleton<LoginView>.Instance.UpdateShowPersonMark(true);  //显示主界面下个人中心按钮小红点
        else
            Singleton<LoginView>.Instance.UpdateShowPersonMark(false);  //显示主界面下个人中心按钮小红点
    }

    public void UpdateBindPhoneMark() //绑定手机小红点
    {
        Singleton<PersonCenterView>.Instance.UpdateBindPhoneMark();
    }

    /// <summary>
    /// Derives the flag from World.myInfo.bindPhone, then refreshes both red dots.
    /// </summary>
    public void UpdateBindPhoneStatus()
    {
        isBindPhone = !string.IsNullOrEmpty(World.myInfo.bindPhone);
        UpdatePersonMark();
        UpdateBindPhoneMark();
    }

    //11-19	2206	玩家请求赞列表的命令协议	RankingModule	GetLikeListMsg	
    public void GetLikeListResp(RequestLikeListMsg_2206 msg)
    {
        // Uses the same paging as messages: index 1 clears, later pages append, and the total goes
        // to the profile picked by curPcPid.
        if (msg.index == 1)  //如果是第一页就清空列表
        {
            pcLikeList.Clear();
            Singleton<PCLikeView>.Instance.CloseAllItem();
        }
        likeTotalCount = msg.sc_total;

        for (var i = 0; i < msg.sc_like_list.Count; i++)
        {
            LikeData data = new LikeData();
            data.SetData(msg.sc_like_list[i]);
            pcLikeList.Add(data);
        }
        Singleton<PCLikeView>.Instance.UpdateLikeList();

        if (curPcPid == World.pid)
        {
            myPcData.likeNum = likeTotalCount;
            Singleton<PersonCenterView>.Instance.UpdateFriendData();
        }
        else
        {
            otherPcData.likeNum = likeTotalCount;
            Singleton<OtherCenterView>.Instance.UpdateFriendData();
        }
    }

    //11-19	2210	玩家请求最近赞列表的命令协议	RankingModule	RecentLikeListMsg
    public void GetNewLikeListResp(RecentLikeListMsg_2210 msg)
    {
        // The recent list is replaced whole on every reply and shares PCLikeView's items with the
        // full list.
        pcNewLikeList.Clear();
        Singleton<PCLikeView>.Instance.CloseAllItem();
        for (var i = 0; i < msg.sc_like_list.Count; i++)
        {
            LikeData data = new LikeData();
            data.SetData(msg.sc_like_list[i]);
            pcNewLikeList.Add(data);
        }
        Singleton<PCLikeView>.Instance.UpdateLikeList();
    }

    //11-19	2212	玩家点赞的命令协议	RankingModule	AddLikeMsg	
    public void AddLikeHandle(ulong pid)
    {
        // Matches by the liked pid, whereas CancelLikeHandle relies on curPcPid, and raises the
        // count locally by one. When the liked player is the one being watched, a chat line naming
        // the liker is also sent. Update_Like is raised for every pid.
        if (pid == World.pid)
        {
            myPcData.isLike = 1;
            Singleton<PersonCenterView>.Instance.UpdateLikeStatus(true);
            myPcData.likeNum = myPcData.likeNum + 1;
            Singleton<PersonCenterView>.Instance.UpdateFriendData();
        }
        else if (pid == otherPcData.pid)
        {
            otherPcData.isLike = 1;
            Singleton<OtherCenterView>.Instance.UpdateLikeStatus(true);
            otherPcData.likeNum = otherPcData.likeNum + 1;
            Singleton<OtherCenterView>.Instance.UpdateFriendData();
        }
        //聊天室中点赞
        if (pid == Singleton<WatchManager>.Instance.Pid)
        {
            Singleton<MainView>.Instance.UpdateWatchLikeStatus(pid, 1, true);
            string txt = TLanguage.GetContent(240545, GetRoleName());
            Singleton<WatchController>.Instance.Send1816_SendMsg(txt);
        }
        EventDispatcher.TriggerEvent<ulong>(GameEvent.Update_Like, pid);
    }

    //11-19	2214	玩家取消点赞的命令协议	RankingModule	CancelLikeMsg	
    public void CancelLikeHandle()
    {
        // Lowers the like count by one on whichever profile curPcPid selects.
        if (curPcPid == World.pid)
        {
            myPcData.isLike = 0;
            Singleton<PersonCenterView>.Instance.UpdateLikeStatus(false);
            myPcData.likeNum = myPcData.likeNum - 1;
            Singleton<PersonCenterView>.Instance.UpdateFriendData();
        }
        else
        {
            otherPcData.isLike = 0;
            Singleton<OtherCenterView>.Instance.UpdateLikeStatus(false);
            otherPcData.likeNum = otherPcData.likeNum - 1;
            Singleton<OtherCenterView>.Instance.UpdateFriendData();
        }
    }
    //11-28	1320	获得附近玩法玩家的命令协议	RankingModule	GetNearbyPlayerMsg	
    public void GetNearInvitePlayer()
    {
        // The reply is handled by UpdateInviteList(PlayerGetNearbyListMsg_1320).
        RankingModule_13.Send_1320(new MemoryStream());
    }

    /// <summary>
    /// All three overloads rebuild invitePlayerList from scratch, refresh the list if the invite
    /// view is open, then request avatars for the collected pids. The callback checks again that
    /// the view is open before updating the heads.
    /// </summary>
    public void UpdateInviteList(PlayerGetNearbyListMsg_1320 msg)
    {
        invitePlayerList.Clear();
        List<ulong> pids = new List<ulong>();
        foreach (PNearbyPlayer data in msg.sc_players)
        {
            var info = new FriendData(data);
            pids.Add(info.Id);
            invitePlayerList.Add(info);
        }
        if (Singleton<InviteMainView>.Instance.isOpened)
            Singleton<InviteMainView>.Instance.UpdatePlayerList();
        AssetManager.Instance.LoadHeadUrl(pids, (Dictionary<ulong, string> heads) =>
        {
            if (Singleton<InviteMainView>.Instance.isOpened)
                Singleton<InviteMainView>.Instance.UpdateHead(heads);
        });
    }

    /// <summary>
    /// Same flow as above, for the true-friend list.
    /// </summary>
    public void UpdateInviteList(RequestTrueFriendListMsg_1613 msg)
    {
        invitePlayerList.Clear();
        List<ulong> pids = new List<ulong>();
        foreach (PTrueFriendPlayer data in msg.sc_list)
        {
            var info = new FriendData(data);
            pids.Add(info.Id);
            invitePlayerList.Add(info);
        }
        if (Singleton<InviteMainView>.Instance.isOpened)
            Singleton<InviteMainView>.Instance.UpdatePlayerList();
        AssetManager.Instance.LoadHeadUrl(pids, (Dictionary<ulong, string> heads) =>
        {
            if (Singleton<InviteMainView>.Instance.isOpened)
                Singleton<InviteMainView>.Instance.UpdateHead(heads);
        });
    }

    /// <summary>
    /// Same flow as above, for guild members.
    /// </summary>
    public void UpdateInviteList(RequestGuildMemberListMsg_1618 msg)
    {
        invitePlayerList.Clear();
        List<ulong> pids = new List<ulong>();
        foreach (PInviteGuildMemberInfo data in msg.sc_list)
        {
            var info = new FriendData(data);
            pids.Add(info.Id);
            invitePlayerList.Add(info);
        }
        if (Singleton<InviteMainView>.Instance.isOpened)
            Singleton<InviteMainView>.Instance.UpdatePlayerList();
        AssetManager.Instance.LoadHeadUrl(pids, (Dictionary<ulong, string> heads) =>
        {
            if (Singleton<InviteMainView>.Instance.isOpened)
                Singleton<InviteMainView>.Instance.UpdateHead(heads);
        });
    }

    public int GetMyGradeStar()
    {
        return myPcData.gradeStar;
    }

    /// <summary>
    /// Falls back to the login user name while the profile name is empty, for example before the
    /// first own-profile reply.
    /// </summary>
    public string GetRoleName()
    {
        if (string.IsNullOrEmpty(myPcData.name))
            return Singleton<LoginModel>.Instance.userName;
        return myPcData.name;
    }

    public uint GetMyGender()
    {
        return myPcData.gender;
    }

    public string GetMySign()
    {
        return myPcData.signature;
    }

    /// <summary>
    /// Returns "" for both a null and an empty headUrl.
    /// </summary>
    public string GetMyHeadUrl()
    {
        if (string.IsNullOrEmpty(myPcData.headUrl))
            return "";

        return myPcData.headUrl;
    }

    /// <summary>
    /// Negative totals give "". A star count of 0 from TGrade gives only the grade name; otherwise
    /// a language-table format combines name and star.
    /// </summary>
    public static string GetGradeNameAndStar(int allStar)
    {
        string name = "";
        if (allStar < 0)  //非法星级不显示星级
            return name;
        int star = TGrade.GetGradeStar(allStar);
        string tempName = TGrade.GetGradeName(allStar);
        if (star == 0)
        {
            name = tempName;
        }
        else
        {
            name = TLanguage.GetContent(240080, tempName, star);    //大师25星
        }
        return name;
    }

    /// <summary>
    /// Falls back to the rank_1 sprite when the grade id has no table row.
    /// </summary>
    public static string GetGradeIcon(int allStar)
    {
        string icon = "rank_1";
        TGrade data = TData<TGrade>.GetData(TGrade.GetGradeId(allStar));
        if (data != null)
            icon = data.icon;
        return icon;
    }

    /// <summary>
    /// Strips every "~118x118" marker, so "p~118x118.jpg" becomes "p.jpg"; a URL without it is
    /// returned unchanged.
    /// </summary>
    public static string GetBigPhotoUrl(string url)
    {
        string urlBig = url;
        if (url.Contains("~118x118"))
            urlBig = url.Replace("~118x118", "");
        return urlBig;
    }

    /// <summary>
    /// Wraps one pid in a list so both request paths use BatchGetNameColor; the overlay opens only
    /// when asked for.
    /// </summary>
    public void ReqVIPNameByPid(ulong pid, bool isOpenWaitingView = false)
    {
        List<ulong> pidList = new List<ulong>();
        pidList.Add(pid);
        if (isOpenWaitingView)
            Singleton<WaitingView>.Instance.OpenView();
        Singleton<PersonCenterControl>.Instance.BatchGetNameColor(pidList);
    }

    public void ReqVIPNameByPids(List<ulong> pidList, bool isOpenWaitingView = false)
    {
        if (isOpenWaitingView)
            Singleton<WaitingView>.Instance.OpenView();
        Singleton<PersonCenterControl>.Instance.BatchGetNameColor(pidList);
    }

    /// <summary>
    /// A pid missing from vipNameInfo, or with color 0, gets the default style. A known color id
    /// applies name and outline colors from TNameColor, with outline width outlineDis. An unknown
    /// id is logged and the label is left as it was.
    /// </summary>
    public void SetVIPName(ulong pid, UILabel lblName, int outlineDis = 1)
    {
        if (lblName == null)
            return;
        dicName = Singleton<PersonCenterModule>.Instance.vipNameInfo;
        if (dicName.ContainsKey(pid))
        {
            int colorId = dicName[pid].name_color;
            if (colorId == 0)
            {
                SetDefaultName(lblName);
            }
            else
            {
                if (TData<TNameColor>.Contains(colorId))
                {
                    Color color;
                    ColorUtility.TryParseHtmlString(TData<TNameColor>.GetData(dicName[pid].name_color).name_color, out color);
                    Color effectColor;
                    ColorUtility.TryParseHtmlString(TData<TNameColor>.GetData(dicName[pid].name_color).outline_color, out effectColor);
                    lblName.color = color;
                    lblName.effectDistance = new Vector2(outlineDis, outlineDis);
                    lblName.effectColor = effectColor;
                    lblName.effectStyle = UILabel.Effect.Outline;
                }
                else
                {
                    OutLog.Error(this, "PersonCenterModule.SetVIPName:name_color not exist colorId=" + colorId);
                }
            }
        }
        else
            SetDefaultName(lblName);
    }

    /// <summary>
    /// Garland id 0, or an unknown pid, hides the sprite. Otherwise the optional GarlandLevel child
    /// shows the member level, and the GarlandEdge1 and GarlandEdge2 children, which must exist,
    /// get the edge sprites for sides 0 and 1.
    /// </summary>
    public void SetVIPGarland(ulong pid, UISprite garland)
    {
        if (garland == null)
            return;
        dicName = Singleton<PersonCenterModule>.Instance.vipNameInfo;
        uint garlandId = 0;
        if (dicName.ContainsKey(pid))
        {
            garlandId = dicName[pid].member_garland;
            if (dicName[pid].member_garland == 0)
            {
                NGUITools.SetActive(garland, false);
            }
            else
            {
                if (garland.transform.FindChild("GarlandLevel") != null)  //设置贵族等级
                {
                    var lbl = garland.transform.FindChild("GarlandLevel").GetComponent<UILabel>();
                    lbl.text = dicName[pid].member_level.ToString();
                }
                UISprite edgeLeft = garland.transform.FindChild("GarlandEdge1").GetComponent<UISprite>();
                UISprite edgeRight = garland.transform.FindChild("GarlandEdge2").GetComponent<UISprite>();
                garland.spriteName = TGarland.GetGarlandByID(garlandId);
                edgeLeft.spriteName = TGarland.GetGarlandEdgeByID(garlandId, 0);
                edgeRight.spriteName = TGarland.GetGarlandEdgeByID(garlandId, 1);
                NGUITools.SetActive(garland, true);
            }
        }
        else
            NGUITools.SetActive(garland, false);
    }

    /// <summary>
    /// Fixed label and outline colors with a 2-unit outline, for players without a VIP color.
    /// </summary>
    private void SetDefaultName(UILabel lblName)  //普通玩家，默认样式
    {
        lblName.color = new Color(228f / 255f, 246f / 255f, 1);
        lblName.effectStyle = UILabel.Effect.Outline;
        lblName.effectDistance = new Vector2(2f, 2f);
        lblName.effectColor = new Color(66f / 255f, 109f / 255f, 178f / 255f);
    }

    /// <summary>
    /// Each of these getters returns the field from myPcData when curPcPid is the local player, and
    /// from otherPcData otherwise.
    /// </summary>
    public int GetGameGradeStar()
    {
        if (curPcPid == World.pid)
            return myPcData.gradeStar;
        else
            return otherPcData.gradeStar;
    }

    public string GetGameHeadUrl()
    {
        if (curPcPid == World.pid)
            return myPcData.headUrl;
        else
            return otherPcData.headUrl;
    }

    public ulong GetGameAllKill()
    {
        if (curPcPid == World.pid)
            return myPcData.allKill;
        else
            return otherPcData.allKill;
    }

    public uint GetGameMaxKill()
    {
        if (curPcPid == World.pid)
            return myPcData.maxKill;
        else
            return otherPcData.maxKill;
    }

    public ulong GetGameAllTime()
    {
        if (curPcPid == World.pid)
            return myPcData.allTime;
        else
            return otherPcData.allTime;
    }

    public ulong GetGameAllChampion()
    {
        if (curPcPid == World.pid)
            return myPcData.allChampion;
        else
            return otherPcData.allChampion;
    }

    public ulong GetGameLimitLong()
    {
        if (curPcPid == World.pid)
            return myPcData.personalRecord;
        else
            return otherPcData.personalRecord;
    }

    public ulong GetGameFreeLong()
    {
        if (curPcPid == World.pid)
            return myPcData.freeRecord;
        else
            return otherPcData.freeRecord;
    }

    public uint GetMvp()
    {
        if (curPcPid == World.pid)
            return myPcData.Mvp;
        else
            return otherPcData.Mvp;
    }

    public uint GetSendGift()
    {
        if (curPcPid == World.pid)
            return myPcData.sendGift;
        else
            return otherPcData.sendGift;
    }

    public List<PSeasonInfo> GetGameSeasonInfo()
    {
        if (curPcPid == World.pid)
            return myPcData.seasonInfo;
        else
            return otherPcData.seasonInfo;
    }

    /// <summary>
    /// Goes through each slot not yet approved. In the Windows editor it is first marked approved
    /// through ReqHeadUrlCheck. The online check then runs, which does nothing off mobile or for an
    /// empty URL.
    /// </summary>
    public void GetPhotoStatus()
    {
        foreach (var info in myPhotoDic)
        {
            if (photoStatusDic[info.Key] != 1)  //未审核通过的图片
            {
                if (Application.platform == RuntimePlatform.WindowsEditor)
                {
                    ReqHeadUrlCheck(info.Key, 1);
                }
                UpdateHeadUrlStatus(info.Key, info.Value);
            }
        }
    }

    /// <summary>
    /// Marks a slot deleted (-1) with an empty URL locally; no request is sent.
    /// </summary>
    public void UpdatePhotoStatusDel(int pos)
    {
        photoStatusDic[pos] = -1;
        myPhotoDic[pos] = "";
    }

    /// <summary>
    /// On iOS and Android only, asks the image check API about the URL and forwards its answer to
    /// ReqHeadUrlCheck.
    /// </summary>
    public void UpdateHeadUrlStatus(int index, string photoUrl)
    {
        if (!string.IsNullOrEmpty(photoUrl))
        {
            string AppKey = SDKManager.FnGameId;  //游戏client_id
            if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
            {
                // The time parameter is the current second of the clock, a value from 0 to 59.
                string url = string.Format("{0}?url={1}&client_id={2}&time={3}", HttpUtils.HTTP_IMGURL_CHECK_API, photoUrl, AppKey, System.DateTime.Now.Second);
                HttpUtils.GetHttpByWWW(url, url, (string resp) =>
                {
                    JsonData json = JsonMapper.ToObject(resp);
                    int code = int.Parse(json["code"].ToString());
                    string msg = json["msg"].ToString();
                    OutLog.Important("UpdateHeadUrlStatus index:" + index + ", code:" + code + ", msg:" + msg);
                    // Code 1 sends status 0 (pending), 0 sends 1 (approved) and -1 sends -1
                    // (rejected). Any other code changes nothing, and a failed request is only
                    // logged.
                    if (code == 1)  //重试
                    {
                        ReqHeadUrlCheck(index, 0);
                    }
                    else if (code == 0)  //图片验证成功
                    {
                        ReqHeadUrlCheck(index, 1);
                    }
                    else if (code == -1)  //图片不合法
                    {
                        ReqHeadUrlCheck(index, -1);
                    }
                }, (string errorCode) =>
                {
                    OutLog.Important("UpdateHeadUrlStatus fail");
                }, false);
            } 
        }
    }

    /// <summary>
    /// Runs only with asset bundles; the texture is PNG-encoded into LOGO_LOCAL_PATH. Any error,
    /// including a texture that is not a Texture2D, is caught and logged.
    /// </summary>
    public void SaveLogoToLocal() //保存logo图片
    {
        if (isSaved)
            return;
        string url = "AssetBundle/Image/logo.png";
        if (AppStart.UseAssetbundle)
        {
            AssetManager.Instance.LoadAsset<Texture>(url, delegate(Texture tex)
            {
                Texture2D png = tex as Texture2D;
                string filePath = LOGO_LOCAL_PATH;
                try
                {
                    byte[] bytes = png.EncodeToPNG();
                    File.WriteAllBytes(filePath, bytes);
                    isSaved = true;
                }
                catch (System.Exception e)
                {
                    OutLog.Important("SaveLogoToLocal logo.png err:" + e.Message);
                }
            });
        }
    }

    /// <summary>
    /// Does nothing without an avatar URL. Otherwise it loads the avatar and writes it as JPEG to
    /// HEAD_LOCAL_PATH, overwriting the earlier file on every call and logging any error.
    /// </summary>
    public void SaveHeadToLocal()
    {
        if (string.IsNullOrEmpty(myPcData.headUrl))
            return;
        string url = myPcData.headUrl;
        AssetManager.Instance.LoadHead(url, delegate(Object tex)
        {
            Texture2D png = tex as Texture2D;
            string filePath = HEAD_LOCAL_PATH;
            try
            {
                byte[] bytes = png.EncodeToJPG();
                File.WriteAllBytes(filePath, bytes);
            }
            catch (System.Exception e)
            {
                OutLog.Important("SaveHeadToLocal headShare.png err:" + e.Message);
            }
        });
    }
}
