/*
 * Controller for one row of the watch list, wrapping an existing GameObject. The constructor finds
 * the row's child widgets by name, wires its two buttons, and hides the loading and garland
 * sprites. Init then fills the row from a PWatcherInfo and shows the loading sprite until the head
 * image reports back. SetVipName adds the VIP name style and garland afterwards. The watch button
 * sends the 1802 request for the row's room and player.
 */
using UnityEngine;
using Com.Data;
using DORVOZA.Common;


public class WatchItem
{
    public GameObject gameObject;
    private Button btnWatch;
    private HeadItem headItem;
    /// <summary>
    /// Set only by Init. The person-center button, the watch button and SetVipName all read it, so
    /// clicks before Init have no data.
    /// </summary>
    private Com.Net.PWatcherInfo info;
    private UILabel lbName, lbNum;
    private Button btnPersonCenter;
    private UISprite spGender;
    private UILabel lbMode;
    private GameObject goLoading;
    private UISprite spGarland;

    public WatchItem(GameObject go)
    {
        this.gameObject = go;

        btnWatch = go.transform.FindChild("btnWatch").GetComponent<Button>();
        btnWatch.onClick += ClickWatch;
        var transHeadParent = go.transform.FindChild("GoHead");
        UISprite header_bg = transHeadParent.FindChild("SpHead").GetComponent<UISprite>();
        UITexture header_tex = transHeadParent.FindChild("HeadTex").GetComponent<UITexture>();
        headItem = new HeadItem(header_bg, header_tex);
        lbName = go.transform.FindChild("LblName").GetComponent<UILabel>();
        lbNum = go.transform.FindChild("LblWatch").GetComponent<UILabel>(); ;
        btnPersonCenter = go.transform.FindChild("BtnPersonCenter").GetComponent<Button>();
        btnPersonCenter.onClick = (go1) => { Singleton<PersonCenterModule>.Instance.OpenPersonInfoView(info.pid, true, true); };
        spGender = go.transform.FindChild("ImgSex").GetComponent<UISprite>();
        lbMode = go.transform.FindChild("LblMode").GetComponent<UILabel>();
        UILabel lbWatch = btnWatch.transform.FindChild("label").GetComponent<UILabel>(); ;
        lbWatch.text = TLanguage.GetContent(240245);
        goLoading = go.transform.FindChild("ImgLoading").gameObject;
        goLoading.SetActive(false);
        spGarland = transHeadParent.transform.FindChild("HeadGarland").GetComponent<UISprite>();
        // The garland stays hidden until SetVipName applies one.
        NGUITools.SetActive(spGarland, false);
    }

    public void Init(Com.Net.PWatcherInfo info)
    {
        this.info = info;
        goLoading.SetActive(true);
        // The head callback may arrive after the list closes. It is ignored unless WatchView is
        // open and initialised and the loading object still exists.
        headItem.OnUpdate = (bool suc) =>
        {
            if (!Singleton<WatchView>.Instance.isOpened || !Singleton<WatchView>.Instance.isInited || goLoading == null)
                return;
            goLoading.SetActive(false);
        };
        headItem.SetData(info.pid, false);
        lbName.text = info.name;
        lbNum.text = TLanguage.GetContent(240250, info.watchNum);
        // Gender 1 shows the boy icon; any other value shows the girl icon.
        if (info.gender == 1)
            spGender.spriteName = "icon_boy";
        else
            spGender.spriteName = "icon_girl";
        // The raw room type is cast straight to FightMode to look up the mode name.
        lbMode.text = Singleton<FightModeManager>.Instance.GetFightModeName((FightMode)info.roomType);
    }

    public void SetVipName()
    {
        // Returns early if Init has not supplied a watcher yet.
        if (info == null)
            return;
        Singleton<PersonCenterModule>.Instance.SetVIPName(info.pid, lbName, 1);
        Singleton<PersonCenterModule>.Instance.SetVIPGarland(info.pid, spGarland);
    }

    private void ClickWatch(GameObject go)
    {
        // Uses the row's room uid and pid, so this follows the same join sequence as the
        // red-packet view.
        Singleton<WatchController>.Instance.Send1802_Watch(info.roomUid, info.pid);
    }
}
