/*
 * Sends and handles message 1514, whose reply carries the shared-balloon counts for today and the
 * month; the reply is stored in ChestModel and shown in ShareView.
 */
using Com.Net;
using DORVOZA.Common;

public class ShareControl : BaseControl<ShareControl>
{
    protected override void NetListener()
    {
        base.NetListener();
        NetManager.Instance.AddCmd(1514, Rece1514_ShareBallon);
    }

    public void Send_1514_ShareBallon()
    {
        // The request is sent with an empty body.
        ClothesModule_15.Send_1514(new System.IO.MemoryStream());
    }

    public void Rece1514_ShareBallon(INetData data)
    {
        ShareBallonMsg_1514 msg = new ShareBallonMsg_1514(data);
        OutLog.Debug(this, msg);
        Singleton<ChestModel>.Instance.SetShareBallon(msg.sc_today_ballon, msg.sc_month_ballon);
        Singleton<ShareView>.Instance.UpdateBallonNumber();
    }
}
