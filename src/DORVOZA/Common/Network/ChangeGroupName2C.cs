/*
 * Holds a server notice that a group was renamed, reading the group id, new name and the sender's
 * uuid and nickname from LitJson. Unlike the channel rename notice, it carries no ret or msg. Its
 * factory shares code 103006 and is listed in RegisterAll.
 */
namespace DORVOZA.Common.Network
{
    /// <summary>
    /// 收到修改群名的通知
    /// </summary>
    public class ChangeGroupName2C : IReceiveProtocol
    {
        /// <summary>
        /// 协议ID
        /// </summary>
        public int ID => (int)ProtocolDefine.ProtocolCode.ChangeGroupName2C;
        /// <summary>
        /// 发起修改群名的人的uuid
        /// </summary>
        public string fromuid { get; private set; }
        /// <summary>
        /// 发起修改群名的人的游戏内昵称
        /// </summary>
        public string fromname { get; private set; }
        /// <summary>
        /// 群的ID
        /// </summary>
        public string groupid { get; private set; }
        /// <summary>
        /// 群的新的名字
        /// </summary>
        public string groupname { get; private set; }

        public void Read(LitJson.JsonData jd)
        {
            // Each of the four keys is read with ToString, so every property ends up as the text
            // of its JSON value.
            groupid = jd["groupid"].ToString();
            groupname = jd["groupname"].ToString();
            fromuid = jd["fromuid"].ToString();
            fromname = jd["fromname"].ToString();
        }
    }

    class ChangeGroupName2CFactory : ProtocolFactory<ChangeGroupName2C>
    {
        public override int ID => (int)ProtocolDefine.ProtocolCode.ChangeGroupName2C;
    }
}
