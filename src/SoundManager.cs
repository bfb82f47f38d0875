/*
 * Plays music and sound effects through two AudioSources found under the scene's "driver" object,
 * with static state shared by every caller. Init must run first: it finds the sources, applies the
 * on/off settings and subscribes to game events, and Update does nothing until it has. Each play
 * request checks the sound table and stores that entry's volume as the default. It then goes
 * through LoadAudioClip, which takes the clip from a cache or loads it and passes it to a playback
 * callback. A new track first has its source volume lowered on a timer, then plays at zero and is
 * raised again, and another timer replays the track when it ends.
 */
using UnityEngine;
using Com.Data;
using System.Collections.Generic;
using System;

public class SoundManager
{

    protected static float PITCH_SPEED = 1;
    /// <summary>
    /// Volume change per unit of logic frame time, used by the fade timers in volumeDown and
    /// VolumeUp.
    /// </summary>
    protected static float VOLUME_SPEED = 0.8f;

    protected static float SPEED_UP_PITCH_DIFF = 0;

    /// <summary>
    /// Inclusive range of sound ids stepped through by PlayLightEatenSound; currentEatSound starts
    /// at the first id and is capped at the last.
    /// </summary>
    protected static int EATPOINT_SOUND_BEGIN = 240038;
    protected static int EATPOINT_SOUND_END = 240044;
    protected static int currentEatSound = EATPOINT_SOUND_BEGIN;
    /// <summary>
    /// Seconds left in the current eat-sound window. Update counts it down by World.logicFrameTime
    /// and, once it is not above zero, sets currentEatSound back to EATPOINT_SOUND_BEGIN.
    /// </summary>
    protected static float CurrentEatTimeInterval = 1;

    protected static AudioListener listener;


    protected static AudioSource defaultSoundSource;
    protected static AudioSource defaultMusicSource;
    
    /// <summary>
    /// Loaded clips keyed by sound id. LoadAudioClip and PreloadBattleSound fill it, and Init
    /// replaces it with an empty dictionary.
    /// </summary>
    protected static Dictionary<int, AudioClip> audioClipBuffer = new Dictionary<int, AudioClip>();
    
    protected static PlayMusicMode musicMode = PlayMusicMode.Single;
    /// <summary>
    /// Id of the last music requested, -1 until PlayMusic first gets a valid id; PlayMusic fades
    /// out first only when this is above zero.
    /// </summary>
    protected static int curMusic = -1;
    /// <summary>
    /// TimerHeap ids for the fade-out, the fade-in and the end-of-track replay; PlayMusic deletes
    /// all three before it starts a new track.
    /// </summary>
    protected static uint volumeDownTimer = 0;
    protected static uint volumeUpTimer = 0;
    protected static uint nextPlayMusicTimer = 0;

    private static uint pitchTimerId;

    #region Property
    private static float soundVolume = 1;
    public static float SoundVolume
    {
        get { return soundVolume; }
        set {
            // Snaps values near the ends: 0.97 becomes 1, 0.03 becomes 0 and 0.5 stays 0.5.
            soundVolume = (value > 0.95f) ? 1 : ((value < 0.05f) ? 0 : value);
        }
    }
    private static float musicVolume = 1;
    public static float MusicVolume
    {
        get { return musicVolume; }
        set
        {
            musicVolume = (value > 0.95f) ? 1 : ((value < 0.05f) ? 0 : value);
            if (defaultMusicSource != null)
                defaultMusicSource.volume = value;
        }
    }

    private static float DefaultMusicVolume = 1;
    private static float DefaultSoundVolume = 1;

    private static float musicPitch = 1;
    public static float MusicPitch
    {
        get { return musicPitch; }
        set
        {
            musicPitch = value;
            if (defaultMusicSource != null)
                defaultMusicSource.pitch = MusicPitch;
        }
    }

    private static bool _isSilent = false;
    public static bool IsSilent
    {
        get { return _isSilent; }
        set
        {
            _isSilent = value;
            // Sets both flags through their setters, so each one still applies its own setting
            // check and volume restore.
            IsMusicSilent = value;
            IsSoundSilent = value;
        }
    }


    private static bool _isMusicSilent = false;
    public static bool IsMusicSilent
    {
        get { return _isMusicSilent; }
        set
        {
            _isMusicSilent = value;
            // A request to unmute is ignored while the music setting is off, so the flag can stay
            // true after being set to false.
            if (!_isMusicSilent)
                _isMusicSilent = !SettingCfg.isOpenMusic;
            // On unmute, restores the volume taken from the last music table entry played
            // (DefaultMusicVolume).
            if (!_isMusicSilent)
                MusicVolume = DefaultMusicVolume;

            if (defaultMusicSource != null)
                defaultMusicSource.volume = _isMusicSilent ? 0 : DefaultMusicVolume;
        }
    }

    private static bool _isSoundSilent = false;
    public static bool IsSoundSilent
    {
        get { return _isSoundSilent; }
        set {
            _isSoundSilent = value;
            // Same rules as IsMusicSilent, using the sound setting and DefaultSoundVolume.
            if (!_isSoundSilent)
                _isSoundSilent = !SettingCfg.isOpenSound;
            if (!_isSoundSilent)
                SoundVolume = DefaultSoundVolume;

            if (defaultSoundSource != null)
                defaultSoundSource.volume = _isSoundSilent ? 0 : DefaultSoundVolume;
        }
    }
    #endregion
    #region interface
    private static bool isInited = false;
    public static void Init()
    {
        // Expects a GameObject named "driver" with an AudioListener and children "sound_source"
        // and "music_source" that carry AudioSources; if one is missing, Init throws before
        // isInited is set.
        listener = GameObject.Find("driver").GetComponent<AudioListener>();

        defaultSoundSource = GameObject.Find("driver").transform.FindChild("sound_source").gameObject.GetComponent<AudioSource>();
        defaultMusicSource = GameObject.Find("driver").transform.FindChild("music_source").gameObject.GetComponent<AudioSource>();
        defaultMusicSource.pitch = MusicPitch;

        // Any clips cached before this call are dropped.
        audioClipBuffer = new Dictionary<int, AudioClip>();

        musicMode = PlayMusicMode.Repeat;

        // Runs after the sources are found, because these setters write to them.
        IsMusicSilent = !SettingCfg.isOpenMusic;
        IsSoundSilent = !SettingCfg.isOpenSound;

        // Overwrites the volumes left by the silent setters with 1 or 0, based on the settings
        // alone.
        MusicVolume = SettingCfg.isOpenMusic ? 1 : 0;
        SoundVolume = SettingCfg.isOpenSound ? 1 : 0;
        // Connects the button click, login view, pitch and eaten-light events to their handlers
        // below.
        EventDispatcher.AddEventListener<ButtonClickSoundType>("Click_Button", PlayButtonSound);
        EventDispatcher.AddEventListener(GameEvent.UI_Open_LoginView, OpenLoginView);
        EventDispatcher.AddEventListener<float>(GameEvent.Sound_UpdatePitch, UpdatePitch);
        EventDispatcher.AddEventListener(GameEvent.BigLight_Eaten, PlayLightEatenSound);
        isInited = true;
    }

    public static void Update()
    {
        // Nothing may run before Init, because the sources are still null.
        if (!isInited)
            return;


        // Keeps a zero music volume in force, since VolumeUp adds at least one step before it
        // compares against MusicVolume.
        if (MusicVolume == 0 && defaultMusicSource.volume != 0)
        {
            defaultMusicSource.volume = 0;
        }

        // MyPlaySound sets the pitch to 1 when it starts a clip, so this puts MusicPitch back on
        // the music source.
        if (defaultMusicSource.pitch != MusicPitch)
        {
            defaultMusicSource.pitch = MusicPitch;
        }

        // Counts down the eat-sound window; once it has run out, the next eat sound starts again
        // from the first id.
        if(CurrentEatTimeInterval > 0)
            CurrentEatTimeInterval -= World.logicFrameTime;
        else
            currentEatSound = EATPOINT_SOUND_BEGIN;
    }

    public static void PlayMusic(int soundId)
    {
        // Stops the current track and cancels any fade or replay timers before the id is checked,
        // so an unknown id leaves silence.
        if (defaultMusicSource != null)
            defaultMusicSource.Stop();


        TimerHeap.DelTimer(volumeDownTimer);
        TimerHeap.DelTimer(volumeUpTimer);
        TimerHeap.DelTimer(nextPlayMusicTimer);

        if (!TData<TSound>.Contains(soundId))
        {
            // Ids of zero or below count as no sound and return quietly; unknown positive ids are
            // logged.
            if (soundId > 0)
                OutLog.Error(null, "not exist soundId=" + soundId);
            return;
        }

        TSound sound = TData<TSound>.GetData(soundId);

        // The table volume becomes the target for unmuting and for the fade-in; a muted channel
        // gets 0 now.
        DefaultMusicVolume = sound.volume;
        MusicVolume = IsMusicSilent ? 0 : sound.volume;

        // If a track was already chosen, the volumeDown timer lowers the source to zero and then
        // loads the new one; the first track loads straight away.
        if (curMusic > 0)
        {
            curMusic = soundId;
            musicMode = PlayMusicMode.Repeat;

            volumeDownTimer = TimerHeap.AddTimer<int>(0, 30, volumeDown, soundId);
        }
        else
        {
            curMusic = soundId;
            musicMode = PlayMusicMode.Repeat;

            LoadAudioClip(soundId, defaultMusicSource, MusicVolume, PlayMusicByObject);
        }
    }

    public static void StopMusic()
    {
        // Timers set by PlayMusic, including the end-of-track replay, are left as they are.
        if (defaultMusicSource.isPlaying)
            defaultMusicSource.Stop();
    }

    public static void PreloadMusic(int soundId, Action loadedCallback = null)
    {
        // Stores the callback where LoadAudioClip picks it up. It runs once, on the next
        // LoadAudioClip call that finds or loads a clip, and no playback action is passed here.
        musicLoadedCallback = loadedCallback;
        LoadAudioClip(soundId, defaultMusicSource, MusicVolume);
    }

    public static void PlaySound(int soundId)
    {
        if (!TData<TSound>.Contains(soundId))
        {
            if (soundId > 0)
                OutLog.Error(null, "not exist soundId=" + soundId);
            return;
        }

        TSound sound = TData<TSound>.GetData(soundId);

        // Each play overwrites DefaultSoundVolume, so a later unmute restores this sound's volume.
        DefaultSoundVolume = sound.volume;
        SoundVolume = IsSoundSilent ? 0 : sound.volume;

        LoadAudioClip(soundId, defaultSoundSource, SoundVolume, PlaySoundByObject);
    }

    public static void PlaySoundWithAudioSource(int soundId, AudioSource audioSource)
    {
        if (!TData<TSound>.Contains(soundId))
        {
            if (soundId > 0)
                OutLog.Error(null, "not exist soundId=" + soundId);
            return;
        }

        TSound sound = TData<TSound>.GetData(soundId);

        DefaultSoundVolume = sound.volume;
        SoundVolume = IsSoundSilent ? 0 : sound.volume;

        // Same as PlaySound but on the given source; it still updates the shared sound volume
        // fields.
        LoadAudioClip(soundId, audioSource, SoundVolume, PlaySoundByObject);
    }

    public static void StopSound()
    {
        if (defaultSoundSource.isPlaying)
            defaultSoundSource.Stop();
    }
    #endregion 

    private static void PlaySoundByObject(UnityEngine.Object clipObject, AudioSource audioSource, float volume)
    {
        // LoadAudioClip passes either a clip or a loaded object here; null means the load failed.
        if (clipObject == null)
        {
            OutLog.Error(null, "animation clip Object is null!");
            return;
        }

        if (clipObject is AudioClip)
        {
            MyPlaySound(audioSource, clipObject as AudioClip, volume);
        }
        else
        {
            // An object that is not a clip is treated as a GameObject whose AudioSource holds the
            // clip; if that clip is missing, nothing plays.
            AudioClip clip = (clipObject as GameObject).GetComponent<AudioSource>().clip;
            if (clip != null)
                MyPlaySound(audioSource, clip, volume);
        }
    }
    private static void volumeDown(int soundId)
    {
        // Each timer call lowers the volume by VOLUME_SPEED times the frame time. With a frame
        // time of 0.05 that is 0.04 per call, so a source at 1 reaches 0 after 25 calls.
        defaultMusicSource.volume -= VOLUME_SPEED*World.logicFrameTime;
        if (defaultMusicSource.volume <= 0)
        {
            TimerHeap.DelTimer(volumeDownTimer);

            // Loads and starts the new track only after the fade reaches zero; PlayMusic has
            // already set MusicVolume.
            LoadAudioClip(soundId, defaultMusicSource, MusicVolume, PlayMusicByObject);
        }
    }

    private static void VolumeUp()
    {
        defaultMusicSource.volume += VOLUME_SPEED * World.logicFrameTime;
        // Ends the fade-in once the source reaches MusicVolume; the last step may go slightly
        // above it.
        if (defaultMusicSource.volume >= MusicVolume)
        {
            TimerHeap.DelTimer(volumeUpTimer);
        }
    }

    /// <summary>
    /// One shared slot: a later PreloadMusic replaces a callback that has not run yet.
    /// </summary>
    static Action musicLoadedCallback;
    private static void LoadAudioClip(int soundId, AudioSource audioSource, float volume, Action<UnityEngine.Object, AudioSource, float> action = null)
    {
        if(!TData<TSound>.Contains(soundId))
        {
            if(soundId > 0)
                OutLog.Error(null, "not exist soundId=" + soundId);
            return;
        }
        TSound sound = TData<TSound>.GetData(soundId);

        // For a cached clip, the callback and the action both run at once, in the caller's frame.
        if (audioClipBuffer.ContainsKey(soundId))
        {
            if (musicLoadedCallback != null)
            {
                musicLoadedCallback();
                musicLoadedCallback = null;
            }

            if (action != null)
                action(audioClipBuffer[soundId], audioSource, volume);
        }
        else
        {		
            // Bundle loads finish later, and the callback and action run then. A non-null result
            // is cached only if no other load has cached this id first.
            if(AppStart.UseAssetbundle)
            {
                AssetManager.Instance.LoadAsset<AudioClip>(sound.path, obj =>
                {
                    if (musicLoadedCallback != null)
                    {
                        musicLoadedCallback();
                        musicLoadedCallback = null;
                    }					
                    if (action != null)
                        action(obj, audioSource, volume);

                    if (obj != null && !audioClipBuffer.ContainsKey(soundId))
                        audioClipBuffer.Add(soundId, obj);
                });				
            }
            else
            {
                // Synchronous load: it plays first, then caches only real AudioClips, so a
                // GameObject holding a clip is loaded again on each request, and finally runs the
                // preload callback.
                UnityEngine.Object clipObject = ResManager.Instance.LoadSound(sound.path);
                if (action != null)
                    action(clipObject, audioSource, volume);


                if (clipObject is AudioClip && !audioClipBuffer.ContainsKey(soundId))
                    audioClipBuffer.Add(soundId, clipObject as AudioClip);

                
                if (musicLoadedCallback != null)
                {
                    musicLoadedCallback();
                    musicLoadedCallback = null;
                }


            }
            
        }
    }


    
    /// <summary>
    /// Starts the music silent and lets VolumeUp raise it, then schedules SetNextMusicPlay after
    /// the clip length in milliseconds.
    /// </summary>
    private static void PlayMusicByObject(UnityEngine.Object clipObject, AudioSource audioSource, float volume)
    {
        uint musicLength = 0;
        audioSource.Stop();

        if (clipObject is AudioClip)
        {
            MyPlaySound(audioSource, clipObject as AudioClip, 0);
            audioSource.volume = 0;
            musicLength = (uint)(clipObject as AudioClip).length * 1000;

            nextPlayMusicTimer = TimerHeap.AddTimer(musicLength, 0, SetNextMusicPlay);

            // Cancels any earlier fade-in so that only one timer raises the volume.
            TimerHeap.DelTimer(volumeUpTimer);
            volumeUpTimer = TimerHeap.AddTimer(0, 30, VolumeUp);
            
        }
        else
        {
            AudioClip clip = (clipObject as GameObject).GetComponent<AudioSource>().clip;
            if (clip != null)
            { 
                MyPlaySound(audioSource, clip, 0);
                audioSource.volume = 0;
                musicLength = (uint)clip.length*1000;
                
                nextPlayMusicTimer = TimerHeap.AddTimer(musicLength, 0, SetNextMusicPlay);

                TimerHeap.DelTimer(volumeUpTimer);
                volumeUpTimer = TimerHeap.AddTimer(0, 30, VolumeUp);
            }
        }
    }

    public enum SurpriseSoundType { Weak = 1, Middle = 2, Strong = 3 }

    /// <summary>
    /// Plays a rising series of sounds for lights eaten close together.
    /// </summary>
    private static void PlayLightEatenSound()
    {
        // Opens a new window only when the last one has run out, so eats inside a window do not
        // extend it. If the parameter is 500, the window lasts 1.5 seconds.
        if (CurrentEatTimeInterval <= 0)
            CurrentEatTimeInterval = 1 + TGlobalParam.GetInt("eat_point_sound_break") / 1000f;

        // With ids 240038 to 240044, successive eats in one window play 240038, then 240039 and so
        // on, and every eat after that repeats 240044.
        if (currentEatSound > EATPOINT_SOUND_END)
            currentEatSound = EATPOINT_SOUND_END;
        // The id still advances while the player is dead, so the series keeps its place.
        if(World.myself.isDead == false)
            PlaySound(currentEatSound);
        currentEatSound++;
    }

    

    protected static void SetNextMusicPlay()
    {
        // Only Repeat restarts the track; Single and the other modes stop after one play.
        switch (musicMode)
        {
            case PlayMusicMode.Single:
                break;
            case PlayMusicMode.Repeat:
                PlayMusic(curMusic);
                break;
        }
    }

    public enum PlayMusicMode { Single, Repeat, Order, RepeatOrder, Random }

    private static void MyPlaySound(AudioSource source, AudioClip clip)
    {
        MyPlaySound(source, clip, 1, 1);
    }
    private static void MyPlaySound(AudioSource source, AudioClip clip, float volume)
    {
        MyPlaySound(source, clip, volume, 1);
    }
    /// <summary>
    /// All overloads end here. Volume and pitch are set on the source itself, so they replace
    /// whatever the source had before.
    /// </summary>
    private static void MyPlaySound(AudioSource source, AudioClip clip, float volume, float pitch)
    {
        if (source == null) return;
        source.volume = volume;
        source.pitch = pitch;
        source.PlayOneShot(clip);

    }

    /// <summary>
    /// Every listed button type maps to one shared sound id; unlisted types keep 0 and return.
    /// </summary>
    private static void PlayButtonSound(ButtonClickSoundType type)
    {
        int soundId = 0;
        switch (type)
        {
            case ButtonClickSoundType.None:
                return;
            case ButtonClickSoundType.BattleApply:
            case ButtonClickSoundType.BattleBackLabby:
            case ButtonClickSoundType.BattleInLabby:
            case ButtonClickSoundType.ChangeSnake:
            case ButtonClickSoundType.LoginView:
                soundId = 240003;
                break;
        }
        // Skips the click sound while the sound source is playing anything, including other
        // effects.
        if (soundId <= 0 || defaultSoundSource.isPlaying) return;

        // The sound table may not be loaded yet on early screens.
        if (!TDataController.Instance.isInitedData)
            return;

        if (!TData<TSound>.Contains(soundId))
        {
            if (soundId > 0)
                OutLog.Error(null, "not exist soundId=" + soundId);
            return;
        }

        TSound sound = TData<TSound>.GetData(soundId);

        DefaultSoundVolume = sound.volume;
        SoundVolume = IsSoundSilent ? 0 : sound.volume;


        LoadAudioClip(soundId, defaultSoundSource, SoundVolume, PlaySoundByObject);
    }

    /// <summary>
    /// Opening the login view puts the music back to normal pitch.
    /// </summary>
    private static void OpenLoginView()
    {
        MusicPitch = 1;
    }

    /// <summary>
    /// Takes pitch changes from the Sound_UpdatePitch event.
    /// </summary>
    private static void UpdatePitch(float pitch)
    {
        MusicPitch = pitch;
    }

    

    /// <summary>
    /// Caches clips for every table entry of type Weak (1) that is not already cached, so later
    /// plays find them in LoadAudioClip's cache.
    /// </summary>
    public static void PreloadBattleSound()
    {
        List<int> soundList = TData<TSound>.GetIdList();
        for (int i = 0; i < soundList.Count;i++)
        {
            TSound sound = TData<TSound>.GetData(soundList[i]);
            //只缓存关卡战斗的声音
            if(sound == null || sound.type != (int)SoundManager.SurpriseSoundType.Weak
                || audioClipBuffer.ContainsKey(sound.id))
                continue;

            if (AppStart.UseAssetbundle)
            {
                // The closure captures sound, which is declared inside the loop body, so each
                // callback sees its own entry.
                AssetManager.Instance.LoadAsset<AudioClip>(sound.path, obj =>
                {
                    if (obj != null && !audioClipBuffer.ContainsKey(sound.id))
                        audioClipBuffer.Add(sound.id, obj);
                });
            }
            else
            {
                UnityEngine.Object clipObject = ResManager.Instance.LoadSound(sound.path);
                if (clipObject is AudioClip && !audioClipBuffer.ContainsKey(sound.id))
                    audioClipBuffer.Add(sound.id, clipObject as AudioClip);
            }
        }
    }
    
}
