/*
 * Wraps one cloned label as a moving barrage entry. SetMsg fills the text and sizes the
 * background, and InitPos places the entry at x 0 on its lane. Update then slides it left until
 * its right edge is far past the left of the screen, when it asks its BarrageRow to remove and
 * recycle it. IsUsed gates movement between those points.
 */
using UnityEngine;

public class BarrageItem : ItemView
{
    const float speed = 0.5f;
    /// <summary>
    /// The removal threshold is one and a half screen widths left of the lane origin; with a
    /// 1280-pixel screen it is -1920.
    /// </summary>
    float screenLeft = -Screen.width * 1.5f;
    const float screenRight = 0;
    UILabel lbMsg;
    UISprite bg;
    float width;
    BarrageRow row;
    UISprite icon;
    bool isUsed;
    public bool IsUsed { get => isUsed; set => isUsed = value; }

    public BarrageItem(UILabel lbMsg)
    {
        this.lbMsg = lbMsg;
        bg = lbMsg.transform.FindChild("BarrageBg").GetComponent<UISprite>();
        icon = lbMsg.transform.FindChild("SpGift").GetComponent<UISprite>();
        icon.SetActive(false);
        IsUsed = false;
    }

    public void Init(Transform orgTrans)
    {
        if(orgTrans == null)
        {
            OutLog.Error(null, "BarrageItem.Init:orgTrans=null");
        }
        else
        {
            if (lbMsg != null)
            {
                // Reparenting under the template's parent with the template's scale and rotation
                // makes a pooled clone render like the template.
                lbMsg.transform.parent = orgTrans.parent;
                lbMsg.transform.localScale = orgTrans.localScale;
                lbMsg.transform.rotation = orgTrans.rotation;
            }
            else
            {
                OutLog.Error(null, "BarrageItem.Init:lbMsg=null");
            }
            if (icon != null)
            {
                icon.SetActive(false);
            } 
        } 
    }

    public void SetMsg(string msg)
    {
        if (lbMsg == null)
            return;
        lbMsg.text = ColorUtils.GetColorStr(msg, Com.Data.TUITheme.GetColorStr(15));
        // The printed width feeds RightX, so the row's spacing check uses the text as it is
        // actually laid out.
        width = lbMsg.printedSize.x;
        IsUsed = true;
        lbMsg.SetActive(true);
        // The background is 20 units wider than the text, so 180 printed gives a 200-wide
        // background.
        bg.width = (int)width + 20;
        bg.spriteName = Com.Data.TUITheme.GetSpriteName(16);
    }

    public void SetIcon(string iconName)
    {
        if (string.IsNullOrEmpty(iconName))
            return;
        if (icon != null)
        {
            icon.SetActive(true);
            icon.spriteName = iconName;
        } 
    }

    public void InitPos(float y)
    {
        if (lbMsg == null)
            return;
        lbMsg.transform.localPosition = new Vector2(0, y);
    }

    public void SetParent(BarrageRow row)
    {
        this.row = row;
    }

    public void Update()
    {
        if (lbMsg == null)
            return;
        if (!IsUsed)
            return;
        lbMsg.transform.Translate(-speed * Time.deltaTime, 0, 0);

        if (RightX < screenLeft)
        {
            row.RemoveItem(this);
        }
    }

    public void OnRemove()
    {
        if (lbMsg == null)
            return;
        IsUsed = false;
        lbMsg.SetActive(false);
    }

    public float RightX
    {
        get
        {
            if (lbMsg == null)
                return 0;
            return lbMsg.transform.localPosition.x + width;
        }
    }
} 
