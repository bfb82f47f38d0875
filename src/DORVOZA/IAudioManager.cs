using System;

namespace DORVOZA
{
    /// <summary>
    /// The game's voice recorder and player, handed to CSAudioController by ChatKit.
    /// </summary>
    public interface IAudioManager
    {
        void BeginRecord(Action<string> onFail);
        void CancelRecord();
        void EndRecord(Action<string, int, string> onDone);
        void Play(string vcode, Action<string> onFail);
        void Stop(string vcode);
    }
}
