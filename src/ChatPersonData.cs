/*
 * Profile of a chat partner as shown in the friend list, with flags for unread messages and voice
 * auto-play. The pid constructor copies the local player's own profile while keeping the given
 * pid, and SetData copies a server record, treating a flag value of 1 as true.
 */
using Com.Net;
using DORVOZA.Common;

public class ChatPersonData
{
        public ulong pid { get; set; }

        public string name { get; set; }

        public uint gender { get; set; }

        public string desc { get; set; }

        public string location { get; set; }

        public bool isHaveNewMsg { get; set; }

        public bool isAutoPlayVoice { get; set; }

        public ChatPersonData()
    {
    }
        public ChatPersonData(ulong pid)
    {
        this.pid = pid;
        name = Singleton<PersonCenterModule>.Instance.GetRoleName();
        location = Singleton<PersonCenterModule>.Instance.myLocation;
        gender = Singleton<PersonCenterModule>.Instance.myPcData.gender;
        desc = Singleton<PersonCenterModule>.Instance.myPcData.signature;
        isHaveNewMsg = false;
        isAutoPlayVoice = false;
    }

        public void SetData(Com.Net.PPrivatePlayerInfo info)
    {
        pid = info.pid;
        name = info.name;
        gender = info.gender;
        desc = info.signature;
        location = info.location;
        isHaveNewMsg = info.red_point == 1;
        isAutoPlayVoice = info.auto_play == 1;
    }
}
