/*
 * Turns server mail records into client objects. A summary record fills the id, read flag, title,
 * time and attachment flag. A detail record also fills the content and the list of attached
 * rewards. Titles and contents made only of digits are treated as text ids and resolved through
 * TLanguage; any other text is kept as sent. MailRewardData sorts each attached item id into
 * display kinds by the data tables that contain it and picks the icon name the reward cell shows.
 */
using System.Collections.Generic;
using Com.Data;
using DORVOZA.Common;
/// <summary>
/// 服务器发送的数据处理 
/// </summary>
public class MailData
{
    public ulong mailID = 0;
    public bool isRead = false;
    public string title = "";
    public string content = "";
    public uint time = 0;
    public bool isAttachtype = false;

    public List<MailRewardData> items = new List<MailRewardData>();

    /// <summary>
    /// Byte flags become true only for 1. A title of "1234" becomes TLanguage.GetContent(1234),
    /// while "Hello" is kept unchanged.
    /// </summary>
    public MailData(ulong mailID, byte isRead, string title, uint time, byte type)
    {
        this.mailID = mailID;
        this.isRead = isRead == 1;
        if (Singleton<MailModel>.Instance.IsNumber(title))
            this.title = TLanguage.GetContent(int.Parse(title));
        else
            this.title = title;

        this.time = time ;
        this.isAttachtype = type == 1;
    }

    public MailData(Com.Net.PMailSimpleInfo fp) : this(fp.mail_id, fp.state, fp.title, fp.timestamp, fp.has_attach)
    {
    }

    /// <summary>
    /// Passes 0 as the type, so isAttachtype starts false and is set again only when the detail
    /// carries items. A detail with no items therefore clears the flag.
    /// </summary>
    public MailData(Com.Net.PMailDetail fp) : this(fp.mail_id, fp.state, fp.title, fp.timestamp, 0)
    {
        if (Singleton<MailModel>.Instance.IsNumber(fp.content))
        {
            // Any args are handed to the text lookup as format arguments for the resolved content.
            if(fp.args.Count > 0)
                content = TLanguage.GetContent(int.Parse(fp.content), fp.args.ToArray());
            else
                content = TLanguage.GetContent(int.Parse(fp.content));
        }
        else
            content = fp.content;


        if (fp.attach_items.Count > 0)
            isAttachtype = true;

        MailRewardData data;
        for (int i = 0; i < fp.attach_items.Count; i++)
        {
            // One reward entry is made per attached item, in the order the server sent them.
            data = new MailRewardData(fp.attach_items[i]);
            items.Add(data);
        } 
    }
}


public class MailRewardData
{
    public string iconName = "";
    public uint rewardNum = 0;
    public int itemID = 0;

    public bool isTex = false;
    public bool isItem = false;
    public bool isGarland = false;
    public bool isMaterial = false;

    /// <summary>
    /// The four kind flags are computed independently, so one id can set several. MailRewardItem
    /// checks isItem, then isTex, isMaterial and isGarland, and uses the first one that is set.
    /// </summary>
    public MailRewardData(Com.Net.PAttachItem fp)
    {
        itemID = (int)fp.item_id;

        isTex = TData<TPlayer>.Contains((int)fp.item_id) || TData<TStamp>.Contains((int)fp.item_id) ||
          TData<TLight>.Contains((int)fp.item_id) || TData<TSpeedEffect>.Contains((int)fp.item_id);
        isItem = fp.item_id == 1 || fp.item_id == 5 || fp.item_id == 6 ;
        isGarland = TData<TGarland>.Contains((int)fp.item_id);
        // isMaterial must be set before GetRewardItemBg runs, because that method's last branch
        // reads it.
        isMaterial = TData<TItems>.Contains((int)fp.item_id) || TData<TBroacast>.Contains((int)fp.item_id);

        iconName = GetRewardItemBg((int)fp.item_id);
        rewardNum = fp.num;
    }

    /// <summary>
    /// 得到皮肤图标的名字
    /// </summary>
    private string GetRewardItemBg(int item_id)
    {
        string fileName = "";

        // The checks run in order and the first hit wins. An id found in no listed table and not a
        // material gets an empty name. Garland ids get no name here; MailRewardItem looks their
        // sprites up through TGarland instead.
        if (item_id == 1)
            fileName = "icon-jinyezi";
        else if (item_id == 5)
            fileName = "panel-qiqiu";
        else if (item_id == 6)
            fileName = "icon-tangguo";
        else if (TData<TPlayer>.Contains(item_id))
            fileName = TPlayer.GetBodyByItemID((uint)item_id).head;
        else if (TData<TSpeedEffect>.Contains(item_id))
            fileName = TData<TSpeedEffect>.GetData(item_id).image;
        else if (TData<TLight>.Contains(item_id))
            fileName = TData<TLight>.GetData(item_id).bigImage;
        else if (TData<TStamp>.Contains(item_id))
            fileName = TStamp.GetPicById(item_id);
        else if (TData<TBroacast>.Contains(item_id))
            fileName = TData<TBroacast>.GetData(item_id).itempic;
        else if (isMaterial)
            fileName = TItems.GetImgNameByID(item_id);


        return fileName;
    }
}
