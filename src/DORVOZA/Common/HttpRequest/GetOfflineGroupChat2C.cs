/*
 * Collects offline group messages: for each element of data.cl, Read gets a GroupChat2SandC from
 * ProtocolMgr, parses that element's inner "data" object into it, keeps its MsgData and then
 * disposes the message.
 */
using UnityEngine;
using DORVOZA.Common.Network;
using System.Collections.Generic;

namespace DORVOZA.Common.HttpRequest
{
    public class GetOfflineGroupChat2C : IHttpMsg
    {
        List<MessageData> mMsgDatas;
        public List<MessageData> MsgDatas
        {
            get { return mMsgDatas; }
            private set { mMsgDatas = value; }
        }

        public GetOfflineGroupChat2C()
        {
            MsgDatas = new List<MessageData>();
        }

        public void Read(LitJson.JsonData jd)
        {
            LitJson.JsonData json = jd["data"]["cl"];
            if (json.IsArray)
            {
                for (int i = 0; i < json.Count; ++i)
                {
                    // The as cast yields null if ProtocolMgr returns another type, and the Read
                    // call on the next line would then throw.
                    GroupChat2SandC msg = ProtocolMgr.Instance.Create((int)ProtocolDefine.ProtocolCode.GroupChat2SandC) as GroupChat2SandC;
                    msg.Read(json[i]["data"]);
                    MsgDatas.Add(msg.MsgData);
                    ProtocolTools.Dispose(msg);
                }
            }
            else
                SystemLog.Info("获取离线私聊消息有误");
        }
    }
}
