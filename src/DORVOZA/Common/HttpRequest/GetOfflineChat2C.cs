/*
 * Collects offline private messages: for each element of data.cl, Read gets a Chat2SandC from
 * ProtocolMgr, parses that element's inner "data" object, keeps the resulting MsgData and then
 * disposes the message through ProtocolTools.
 */
using UnityEngine;
using DORVOZA.Common.Network;
using System.Collections.Generic;

namespace DORVOZA.Common.HttpRequest
{
    public class GetOfflineChat2C : IHttpMsg
    {
        List<MessageData> mMsgDatas;
        public List<MessageData> MsgDatas
        {
            get { return mMsgDatas; }
            private set { mMsgDatas = value; }
        }

        public GetOfflineChat2C()
        {
            MsgDatas = new List<MessageData>();
        }

        public void Read(LitJson.JsonData jd)
        {
            LitJson.JsonData json = jd["data"]["cl"];
            if (json.IsArray)
            {
                for (int i = 0;i < json.Count;++i)
                {
                    Chat2SandC msg = ProtocolMgr.Instance.Create((int)ProtocolDefine.ProtocolCode.Chat2SandC) as Chat2SandC;
                    msg.Read(json[i]["data"]);
                    MsgDatas.Add(msg.MsgData);
                    // The MsgData reference is added to the list before the message is disposed.
                    ProtocolTools.Dispose(msg);
                }
            }
            else
                SystemLog.Info("获取离线私聊消息有误");
        }
    }
}
