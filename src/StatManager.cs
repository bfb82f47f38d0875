/*
 * Collects network and session statistics and sends them through OutLog. StatDelay starts one
 * delayed ping to the fight server, and Update polls it through CheckPing. The finished result and
 * the fight socket's state and delays become a code string, uploaded while the local player is
 * alive in a battle they are playing, not watching. StatVersion, UploadDAU and UploadFirstDead are
 * guarded by flags so that each sends once per instance.
 */
using UnityEngine;
using DORVOZA.Common;

public class StatManager : Singleton<StatManager>
{
    private Ping myPing = null;
	private bool isStatVersion = false;
    private bool isStatDelay = false;
    /// <summary>
    /// Last ping time in milliseconds from Unity's Ping.
    /// </summary>
    private uint ping = 0;
    bool _isUploadDau = false;
    public void Update()
    {
        CheckPing();
    }

    private void PingServer()
    {
        // No ping starts until the fight socket has a destination address, and a ping still in
        // progress is not replaced.
        if (!string.IsNullOrEmpty(World.fightSocket.destIp))
        {
            if(myPing == null || myPing.isDone)
            {
                myPing = new Ping(World.fightSocket.destIp);
            }
        }
    }

    private void CheckPing()
    {
        if (myPing == null)
            return;
        if(myPing.isDone)
        {
            ping = (uint)myPing.time;
            // The Ping is destroyed and dropped, so Update returns early until PingServer creates
            // another.
            myPing.DestroyPing();
            myPing = null;

            // Results are reported only while playing a battle, not watching one, and while the
            // local player is alive.
            if ( World.isInBattle && !Singleton<WatchManager>.Instance.IsWatching && !World.myself.isDead)
            {
                // Each condition met appends "$" and a code. For example, a connected socket with
                // avgDelay 320, delay 200 and ping 100 gives "10$18$19$11", when not on an
                // emulator and with speed of at least 1.
                string stat = "10";
               
                OutLog.UploadApmCode("10", "");
                // While reconnecting, the connection and delay codes are skipped.
                if (World.socket.IsReconnecting())
                {
                    stat += "$30";
                }
                else
                {
                    if (!World.fightSocket.IsConnected())
                        stat += "$15";
                    else
                    {
                        if (World.fightSocket.avgDelay > 150)
                        {
                            stat += "$18";
                            OutLog.UploadApmCode("18","");
                        }
                        if (World.fightSocket.delay > 150)
                            stat += "$19";
                        if (World.fightSocket.avgDelay > 300)
                            stat += "$11";
                        if (World.fightSocket.delay > 300)
                            stat += "$12";
                        if (World.fightSocket.avgDelay > 500)
                        {
                            stat += "$13";
                            OutLog.UploadApmCode("13","");
                        }
                        if (World.fightSocket.delay > 500)
                            stat += "$14";
                    }
                }
                if (ping > 150)
                {
                    stat += "$16";
                    OutLog.UploadApmCode("16","");
                }
                if (ping > 500)
                {
                    stat += "$17";
                    OutLog.UploadApmCode("17","");
                }
                if (World.isEmulator)
                    stat += "$21";

                if(World.myself.controller.currSpeed < 1)
                {
                    stat += "$40";
                }
                OutLog.UploadStatData(stat);
            }
        }
    }

    public void StatDelay()
    {
        if (isStatDelay)
            return;

        isStatDelay = true;

        // isStatDelay is never cleared here, so the ping is scheduled once per instance, 15
        // seconds after the first call.
        TimerHeap.AddTimer(15 * 1000, 0, () =>
        {
            PingServer();
        });
    }

	public void StatVersion()
	{
		if (isStatVersion)
			return;
		
		isStatVersion = true;

        OutLog.UploadVersionData();
	}

    public void UpdateMissData()
    {
        // The event code depends only on whether the fight mode is AI.
        if (Singleton<FightModel>.Instance.mode == FightMode.AI)
        {
            OutLog.UploadEventCode("6500");
        }
        else
        {
            OutLog.UploadEventCode("6600");
        }
    }

    public void UploadDAU()
    {
        if (_isUploadDau)
            return;
        OutLog.UploadApmCode("1114", "");
        _isUploadDau = true;
    }

    bool _isUploadAIDead = false;
    bool _isUploadOtherDead = false;
    /// <summary>
    /// Separate flags let the first death be reported once in AI mode and once in the other modes.
    /// </summary>
    public void UploadFirstDead()
    {
        if (Singleton<FightModel>.Instance.mode == FightMode.AI)
        {
            if (!_isUploadAIDead)
            {
                _isUploadAIDead = true;
                OutLog.UploadEventCode("6550");
            }
        }
        else
        {
            if (!_isUploadOtherDead)
            {
                _isUploadOtherDead = true;
                OutLog.UploadEventCode("6700");
                // For a new-login player, SetNewLoginPlayer runs one second after the first non-AI
                // death.
                if (World.urlCfg.isNewLoginPlayer())
                {
                    TimerHeap.AddTimer(1000, 0, () =>
                    {
                        World.urlCfg.SetNewLoginPlayer();
                    });
                }
            }
        }
        
    }
}
