/*
 * Holds one capture point's state from the local team's view. SetData fills it from a PPointInfo
 * message, and the other members are plain fields behind properties.
 */
using Com.Net;


namespace Com.Game.Data
{
    /// <summary>
    /// 队伍热区信息
    /// </summary>
    public class TeamPointData
    {
        private uint _pointId;
        public uint pointId
        {
            get { return _pointId; }
            set { _pointId = value; }
        }

        private ulong _myTeamId;
        public ulong myTeamId
        {
            get { return _myTeamId; }
            set { _myTeamId = value; }
        }

        private ulong _occuptTeamId;
        public ulong occuptTeamId
        {
            get { return _occuptTeamId; }
            set { _occuptTeamId = value; }
        }

        private uint _status;
        public uint status
        {
            get { return _status; }
            set { _status = value; }
        }

        private uint _myRate;
        public uint myRate
        {
            get { return _myRate; }
            set { _myRate = value; }
        }

        private uint _otherRate;
        public uint otherRate
        {
            get { return _otherRate; }
            set { _otherRate = value; }
        }
        /// <summary>
        /// Copies the point id, the occupying team and occupt_flag, then splits the scores by team.
        /// The entry whose team_id equals myTeamId goes to myRate and every other entry to
        /// otherRate, so with several opposing teams only the last one listed is kept. A team
        /// missing from scores leaves its rate at whatever this object already held.
        /// </summary>
        public void SetData(ulong myTeamId, PPointInfo info)
        {
            this.myTeamId = myTeamId;
            pointId = info.point_id;
            this.occuptTeamId = info.occupt_team_id;
            this.status = info.occupt_flag;
            for (var i = 0; i < info.scores.Count; i++)
            {
                if (info.scores[i].team_id == myTeamId)
                    myRate = info.scores[i].score;
                else
                    otherRate = info.scores[i].score;
            }
        }
    }
}
