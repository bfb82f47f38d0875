/*
 * Drives one cell of the snake-skin list. The constructor looks up the cell's labels, texture and
 * state objects by child name and wires the cell click and the use-button click. SetData stores a
 * TPlayer record and then fills the name, icon, use status and limit title from it, so the other
 * refresh methods need SetData to have run first. Whether a skin is in use is checked against
 * LoginModel.snakeModel when connected and SettingCfg.outlineSnakeModel when not. Random skins are
 * matched by randomFlag instead of id.
 */
using UnityEngine;
using Com.Data;

public class ChestItem : ItemView 
{
    
    private UITexture m_spSnakeIcon;

    private UILabel m_labTitle;

    private UILabel m_labUseStatus;
    private GameObject m_goStatus;
    private GameObject m_goExchange;

    private UILabel m_labBallNum;
    private UISprite m_spBallIcon;

    private GameObject m_goNew;
    private GameObject m_goLimitImg;
    private GameObject m_goUse;
    private GameObject m_goGetTitle;
    private GameObject m_goTitleBg;
    private UILabel m_lblName;
    private Button m_btnUse;
    public ChestItem(GameObject go)
    {
        
        // FillNameData must run before the Find* calls, and each named child ("SnakeIcon",
        // "BtnUse" and so on) is expected to exist in the prefab.
        this.transform = go.transform;
        this.FillNameData( transform );
        
        m_spSnakeIcon = this.FindComponent<UITexture>( "SnakeIcon" );
        
        m_labTitle = this.FindComponent<UILabel>( "LblTitle" );
        m_labUseStatus = this.FindComponent<UILabel>( "LblUseStatus" );

        m_goStatus = this.FindTransform( "GoStatus" ).gameObject;
        m_goExchange = this.FindTransform( "GoBallExchange" ).gameObject;

        m_labBallNum = this.FindComponent<UILabel>( "LblNeedBall" );
        m_spBallIcon = this.FindComponent<UISprite>( "ExBallIcon" );

        m_lblName = this.FindComponent<UILabel>("LblName");

        m_goNew = this.FindTransform( "ImgNew" ).gameObject;
        m_goLimitImg = this.FindTransform( "ImgLimit" ).gameObject;

        m_goUse = transform.FindChild("BtnUse").gameObject;
        m_goGetTitle = this.FindTransform("GoGetTitle").gameObject;
        
        m_goTitleBg = FindTransform("ItemTitleBg").gameObject;
        //添加点击事件监听
        transform.GetComponent<Button>().onClick = onClickItem;

		//使用按钮
		m_btnUse =  this.FindComponent<Button>("BtnUse");
		m_btnUse.onClick = ClickUse;
        FindComponent<UILabel>("BollExBtnUseText").text = TLanguage.GetContent(240004);
    }

    void onClickItem(GameObject go)
    {
        // Clicking the cell opens the detail view for this skin on the Chest tab.
        ChestModel.Instance.OpenSnakeModelView( m_data.id , ChestSTabType.Chest );
    }

	void ClickUse(GameObject go)
	{
        // Random skins are equipped by their randomFlag and all others by id; for example, a
        // random entry with randomFlag 2 sends 2. When offline, UseSnakeResp is applied directly,
        // as if the server had answered.
        int clothesId = m_data.randomFlag;
        if (!TPlayer.IsRandomSanke(m_data.id))
            clothesId = m_data.id;
        //下发使用蛇装
        if (World.socket.IsConnected())
            ChestModel.Instance.ReqUseSnakeModel(clothesId, 1);
        else
            ChestModel.Instance.UseSnakeResp( clothesId );
    }
    
    TPlayer m_data;
    public void SetData(TPlayer data)
    {
        // Returns without storing the data if the constructor did not find the name label.
        // Otherwise the name comes from randomFlag for random entries (2, 1 or other) and from
        // data.name for regular ones, and the icon, status and limit title are refreshed in that
        // order.
        if (m_lblName == null)
            return;
        m_data = data;
        if (TPlayer.IsRandomSanke(m_data.id))
        {
            if(m_data.randomFlag == 2)
                m_lblName.text = TLanguage.GetContent(240510);
            else if (m_data.randomFlag == 1)
                m_lblName.text = TLanguage.GetContent(240006);
            else
                m_lblName.text = TLanguage.GetContent(241131);
        }
        else
        {
            m_lblName.text = data.name;
        }

        SetSnakeTex();
        UpdateStatus();
        UpdateLimit();
    }

    public void SetSnakeTex()
    {
        Texture texture;
        LoadAssetFinish<Texture> loadFinish = null;
        // The icon stays hidden until a texture is assigned.
        NGUITools.SetActive(m_spSnakeIcon, false);
        if (AppStart.UseAssetbundle)
        {
            AssetManager.Instance.LoadAsset<Texture>(m_data.head, loadFinish = (Texture tex) => {
                if (m_spSnakeIcon != null)
                {
                    // The asynchronous load is dropped if its texture name differs from
                    // m_data.head without its last four characters. For example, a head of
                    // "a01.png" needs a texture named "a01", so a late load for a skin this cell
                    // no longer shows is not applied.
                    if (m_data.head.Substring(0, m_data.head.Length - 4) != tex.name)
                        return;
                    m_spSnakeIcon.mainTexture = tex;
                    NGUITools.SetActive(m_spSnakeIcon, true);
                }
            }, null, false, true);                  
        }
        else
        {
            // Without asset bundles, the texture loads synchronously from the head folder.
            texture = ResManager.Instance.Load(string.Format("AssetBundle/Image/head/{0}", m_data.head), typeof(Texture)) as Texture;
            m_spSnakeIcon.mainTexture = texture;
            NGUITools.SetActive(m_spSnakeIcon, true);
        }
    }
   
    public void UpdateStatus()
    {
        if (m_goLimitImg == null)
            return;
        // There are three states: in use (status label shown), owned (use button shown) and not
        // owned (price shown). Random entries have only the first two and never show the new
        // badge. For unowned regular skins, the new badge shows only when isNew is 1 and the id is
        // not in ChestModel.listSnakeNewStatus.
        m_goLimitImg.SetActive( false );

        int itemId = LoginModel.Instance.snakeModel;
        if (!World.socket.IsConnected())
            itemId = SettingCfg.outlineSnakeModel;
        if( TPlayer.IsRandomSanke( m_data.id ) )
        {
            if (itemId == m_data.randomFlag)
            {
                m_goExchange.SetActive(false);
                m_goUse.SetActive(false);
                m_goStatus.SetActive(true);
                m_labUseStatus.text = TLanguage.GetContent(240005);
            }
            else
            {
                m_goExchange.SetActive(false);
                m_goUse.SetActive(true);
                m_goStatus.SetActive(false);
                m_labUseStatus.text = TLanguage.GetContent(240002);  
            }
            m_goNew.SetActive(false); 
        }
        else
        {

            if( m_data.id == itemId )//正在使用
            {
                m_goNew.SetActive( false );
                m_goExchange.SetActive(false);
                m_goUse.SetActive(false);
                m_goStatus.SetActive(true);
                m_labUseStatus.text = TLanguage.GetContent(240005);
                // The expiry image is refreshed only for regular skins that are in use or owned.
                UpdateLimitImg();
            }
            else if( ChestModel.Instance.IsSnakeHasGet( m_data.id ) )//已经拥有
            {
                //显示use按钮
                m_goNew.SetActive( false );
                m_goExchange.SetActive(false);
                m_goUse.SetActive(true);
                m_goStatus.SetActive(false);
                m_labUseStatus.text = TLanguage.GetContent(240002);
                UpdateLimitImg();
            }
            else
            {
                //是否为新奇装
                if(ChestModel.Instance.listSnakeNewStatus.Contains( m_data.id ))
                    m_goNew.SetActive(false);
                else
                    m_goNew.SetActive(m_data.isNew == 1);

                //显示糖珠数量
                m_goExchange.SetActive( true );
                // A positive balloon price is shown with the balloon icon; otherwise the candy
                // price is shown, even when it is 0.
                if( m_data.costBallon > 0 )
                {
                    m_labBallNum.text = m_data.costBallon.ToString();
                    m_spBallIcon.spriteName = "panel-qiqiu";
                }
                else
                {
                    m_labBallNum.text = m_data.costCandy.ToString();
                    m_spBallIcon.spriteName = "icon-tangguo";
                }
                m_goUse.SetActive( false );
                m_goStatus.SetActive( false );
                m_labUseStatus.text = "";
            }
        }
    }

    //刷新限时商品倒计时标识
    public void UpdateLimitImg()
    {
        // Only items with a limitTime_y string are touched. The image shows once local time has
        // reached the end time: an end of 10:00 checked at 10:05 gives leftTime -300.
        // DateTime.Parse throws on text it cannot read.
        if (!string.IsNullOrEmpty(m_data.limitTime_y))
        {
            var endTime = System.DateTime.Parse(m_data.limitTime_y);
            var leftTime = (endTime - System.DateTime.Now).TotalSeconds; 
            m_goLimitImg.SetActive(leftTime <= 0);
        }
    }


    //时间有限标题 刷新
    public void UpdateLimit()
    {
        if( m_goGetTitle == null )
            return;
        // Random entries get a fixed label from randomFlag. Owned regular skins show the owned
        // marker with empty text and stop there. Time-limited ones hand over to UpdateTimeLimit,
        // count-limited ones show the remaining stock, and all others hide the title background.
        m_goGetTitle.SetActive( false );
        if( TPlayer.IsRandomSanke( m_data.id ) )
        {
            if (m_data.randomFlag == 2)
                m_labTitle.text = TLanguage.GetContent(240510);
            else if (m_data.randomFlag == 3)
                m_labTitle.text = TLanguage.GetContent( 241131 );
            else
                m_labTitle.text = TLanguage.GetContent(240006);
            m_goTitleBg.SetActive(true);
        }
        else
        {
            if (ChestModel.Instance.IsSnakeHasGet(m_data.id))
            {
                m_labTitle.text = "";
                m_goTitleBg.SetActive( true );
                m_goGetTitle.SetActive( true );
                return;
            }
            int count = ChestModel.Instance.GetSnakeSellCount( m_data.id );
            if (!string.IsNullOrEmpty(m_data.limitTime_y))
            {//显示倒计时
                UpdateTimeLimit();
                return;
            }
            if( m_data.limitCount > 0 )
            {
                // Remaining stock is limitCount minus the sold count; for example, a limit of 100
                // with 37 sold shows 63.
                m_labTitle.text = string.Format(TLanguage.GetContent(240008), m_data.limitCount - count);
                m_goTitleBg.SetActive( true );
            }
            else
            {
                m_labTitle.text = "";
                m_goTitleBg.SetActive(false);
            }
        }
    }

	//时间有限文本
    void UpdateTimeLimit()
    {
        var endTime = System.DateTime.Parse(m_data.limitTime_y);
        var start = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc).ToLocalTime();
        // The end time is turned into seconds since a local-time Unix epoch, and then
        // ServerTime.Instance.Timestamp is subtracted, so the countdown follows the server
        // timestamp rather than the device clock.
        var leftTime = (endTime - start).TotalSeconds - ServerTime.Instance.Timestamp;
        string text = "限时出售";

        // Days round up while hours and minutes round down. For example, 90000 s left gives 2 days
        // (90000/86400 is 1.04, cut to 1, plus 1), 7200 s gives 2 hours and 150 s gives 2 minutes.
        // At 60 s or less, the raw double value of seconds is formatted.
        if (leftTime > 86400d)
        {
            var day = (int)(leftTime / 86400d) + 1;
            text = string.Format(TLanguage.GetContent(240009), day);
        }
        else if (leftTime > 3600d)
        {
            var hour = (int)(leftTime / 3600d);
            text = string.Format(TLanguage.GetContent( 240010 ), hour);
        }
        else if (leftTime > 60d)
        {
            var minute = (int)(leftTime / 60d);
            text = string.Format(TLanguage.GetContent( 240011 ), minute);
        }
        else
        {
            text = string.Format(TLanguage.GetContent(240012), leftTime);
        }

        m_labTitle.text = text;
        m_goTitleBg.SetActive(true);
    }
}
