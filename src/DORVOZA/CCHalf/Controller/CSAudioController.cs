/*
 * Wraps voice recording and playback around an injected IAudioManager. A record flag makes start,
 * stop and cancel pair up, and the last clip's start time and length let a new play stop the old
 * clip only while it may still be sounding. While no manager is set, no audio call is made.
 */
using DORVOZA.CCHalf.Util;
using System;
using UnityEngine;
namespace DORVOZA.CCHalf.Controller
{
    public class CSAudioController : CSSingleton<CSAudioController>
    {
        public IAudioManager audioManager;
        public bool isInitSuccess = false;
        static bool isRecord = false;
        public void StartRecord(Action<string> onFail)
        {
            if (audioManager != null && !isRecord)
            {
                isRecord = true;
                // onFail is combined with a handler that clears the flag, so a failed start allows
                // a new recording.
                audioManager.BeginRecord(onFail + delegate (string s)
                {
                    isRecord = false;
                });
            }
        }

        public void CancelRecord()
        {
            if (isRecord)
            {
                isRecord = false;
                if (audioManager != null)
                    audioManager.CancelRecord();
            }
        }

        public void StopRecord(Action<string, int, string> onDone)
        {
            if (isRecord)
            {
                if (audioManager != null)
                    audioManager.EndRecord(onDone);
                isRecord = false;
            }
        }


        private float playStartTime;
        private float playTime;
        private string playVCode;
        private void StopPlay(string vcode)
        {
            // Example: a clip started at 10 s with length 3 s is stopped by a call at 12 s but not
            // at 14 s. playTime is then zeroed, so a second call does nothing.
            if (Time.time < playStartTime + playTime && audioManager != null)
                audioManager.Stop(vcode);
            playTime = 0;
        }

        public void Play(string vcode, float audioTime, Action<string> playFail = null)
        {
            StopPlay(playVCode);
            if (audioManager != null && !string.IsNullOrEmpty(vcode))
            {
                playStartTime = Time.time;
                playTime = audioTime;
                playVCode = vcode;
                audioManager.Play(vcode, playFail);
            }
        }

        public void Stop()
        {
            Play(null, 0f);
        }
    }
}
