/*
 * Base class for one chat message row, built over a prefab instance. The constructor finds the
 * head icon, red point, date line and ChatText by child path. SetMessage stores the
 * ChatMessageData, loads the sender's head and fills the date line. Subclasses find their own
 * widgets in their constructors, fill the bubble in an overridden SetMessage, and size it in
 * ReSize from the text size plus the two gap fields. Clone copies the GameObject under the same
 * parent and wraps it in a new instance, so one row can make more rows, and Reset puts a row back
 * at the local origin so it can be reused.
 */
using UnityEngine;
using System;
using DORVOZA.Common;

/// <summary>
/// 聊天信息父类
/// </summary>
public class ChatMessageParent : CSFactoryInterface<ChatMessageParent>
{
    /// <summary>
    /// 当前对象
    /// </summary>
    public GameObject gameObject;
    /// <summary>
    /// 当前对象
    /// </summary>
    public Transform transform;
    /// <summary>
    /// 当前聊天类型
    /// </summary>
    public virtual UIMessageBoxType type { get; set; }
    /// <summary>
    /// 当前聊天数据
    /// </summary>
    public ChatMessageData curData;

    protected UITexture m_tHeadImg;
    protected UISprite m_sHeadImg;
    /// <summary>
    /// HeadItem is given both the sprite and the texture head widgets, and SetMessage passes it the
    /// sender pid.
    /// </summary>
    protected HeadItem m_headItem;
    private Button m_btnHead;
    protected ChatText m_text;
    protected GameObject m_redPoint;
    protected GameObject m_goDate;
    protected UILabel m_lblDate;
    /// <summary>
    /// 对话框的宽度和高度空余
    /// </summary>
    public float dialogueGapWidth = 42;
    /// <summary>
    /// Subclass ReSize methods add both gaps to the ChatText size. The voice items replace them on
    /// every message, so the starting values of 42 and 30 only stay in effect on text rows.
    /// </summary>
    public float dialogueGapHeight = 30;

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="go"></param>
    public ChatMessageParent(GameObject go)
    {
        this.gameObject = go;
        transform = go.transform;

        m_tHeadImg = transform.Find("HeadBg/tHeadIcon").GetComponent<UITexture>();
        m_sHeadImg = transform.Find("HeadBg/sHeadIcon").GetComponent<UISprite>();
        m_headItem = new HeadItem(m_sHeadImg, m_tHeadImg);
        m_btnHead = this.transform.FindChild("HeadBg").GetComponent<Button>();
        // ClickHead reads curData, so a head click works only after SetMessage has been called.
        m_btnHead.onClick = ClickHead;

        m_redPoint = transform.Find("RedPoint").gameObject;
        // The red point starts hidden, and each subclass decides when it is shown.
        m_redPoint.SetActive(false);

        m_goDate = transform.FindChild("GoDate").gameObject;
        m_lblDate = transform.FindChild("GoDate/LblDate").GetComponent<UILabel>();
        //聊天框
        GameObject wordGo = transform.Find("CSWord").gameObject;
        if (wordGo != null)
        {
            m_text = wordGo.GetComponent<ChatText>();
            // Uses the ChatText already on CSWord, or adds one, then gives it ChatModel's face
            // atlas.
            if (m_text == null) m_text = wordGo.AddComponent<ChatText>();
            m_text.faceAtlas = Singleton<ChatModel>.Instance.atlas;
        }
    }

    protected virtual void ClickHead(GameObject go)
    {
        // A click on the player's own head (pid equal to World.pid) does nothing, and any other
        // sender opens that player's info view.
        if (this.curData.pid == World.pid) return;
        Singleton<PersonCenterModule>.Instance.OpenPersonInfoView(this.curData.pid);
    }

    /// <summary>
    /// 设置数据
    /// </summary>
    /// <param name="data"></param>
    public virtual void SetMessage(ChatMessageData data)
    {
        curData = data;

        m_headItem.SetData(this.curData.pid);
        // ShowDate reads isShowTime and sendTime, so it must run after curData is set.
        ShowDate();
    }

    /// <summary>
    /// 显示隐藏红点
    /// </summary>
    /// <param name="isShow"></param>
    public void ShowRedPoint(bool isShow)
    {
        m_redPoint.SetActive(isShow);
    }

    /// <summary>
    /// 显示时间
    /// </summary>
    public virtual void ShowDate()
    {
        if (curData.isShowTime)
        {
            // This is midnight of the current local date. Messages sent at or after that second
            // show only HH:mm.
            DateTime dt = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
            ulong zero = CommonUtils.GetSecondByDateTime(dt);

            // With zero as today's start in seconds, a message sent 3600 seconds before zero falls
            // in the zero - 86400 band and uses text 241233 with its time. One sent 100000 seconds
            // before falls in the next band and uses 241234, and anything older than 172800
            // seconds before zero shows the full date.
            if (curData.sendTime >= zero) m_lblDate.text = CommonUtils.GetDateTimeBySecond(curData.sendTime).ToString("HH:mm");
            else if (curData.sendTime >= zero - 86400) m_lblDate.text = Com.Data.TLanguage.GetContent(241233, CommonUtils.GetDateTimeBySecond(curData.sendTime).ToString("HH:mm"));
            else if (curData.sendTime >= zero - 86400 * 2) m_lblDate.text = Com.Data.TLanguage.GetContent(241234, CommonUtils.GetDateTimeBySecond(curData.sendTime).ToString("HH:mm"));
            else m_lblDate.text = CommonUtils.GetDateTimeBySecond(curData.sendTime).ToString("yyyy-MM-dd HH:mm");

            m_goDate.SetActive(true);
        }
        else m_goDate.SetActive(false);
    }

    /// <summary>
    /// 改变对话框大小
    /// </summary>
    protected virtual void ReSize()
    {

    }

    /// <summary>
    /// 自动播放
    /// </summary>
    public virtual void AutoPlay()
    {

    }

    /// <summary>
    /// 克隆新的对象
    /// </summary>
    /// <returns></returns>
    public virtual ChatMessageParent Clone()
    {
        GameObject go = GameObject.Instantiate(gameObject) as GameObject;
        // Passing false keeps the copy's local position, rotation and scale the same as the
        // source's, under the same parent.
        go.transform.SetParent(transform.parent, false);

        // Each subclass overrides Clone so the copy is wrapped in its own type and that
        // constructor's lookups run on the new object.
        return new ChatMessageParent(go);
    }

    /// <summary>
    /// 重置
    /// </summary>
    public virtual void Reset()
    {
        // Only the position is reset here. Subclasses call this and then add their own cleanup.
        transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// 显示隐藏
    /// </summary>
    public void SetActive(bool isActive)
    {
        gameObject.SetActive(isActive);
    }
}
