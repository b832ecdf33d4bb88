namespace Creative.Win32.Device.Audio
{
    #region playback device management
    //
    // Summary:
    //     playback Session Status events ID.
    //<audiodevice.*def.h>
    public enum CTPLAYBACKSESSION
    {
        //
        // Summary:
        //     movie playback is audible ? so play the SBR file.
        PLAYBACK_SessionStarted = 126,
        //
        // Summary:
        //     movie playback is off, silent ? so stop the SBR file playback.Or app terminate.
        //All ressourcefreed.
        PLAYBACK_SessionEnded = 127,
        //
        // Summary:
        //     close app when movie player is in playback. close movie player when SBR file is in playback. 
        //To ask all app reduce the volume to zero or right-click stop to release playback.
        //All ressourcefreed.
        PLAYBACK_SessionClose = 128,
    }

    //<audiodevice.*def.h>
    public delegate void PlaybackSessionCB(CTPLAYBACKSESSION nEventID, int lParam);

    //<audiomgr.h>
    public delegate void PlaybackDeviceEventCB(uint iEventID, uint iEventParam, int iUserParam);

    #endregion
    #region playback volume and mute event
    //<audiodevice.*def.h>
    public enum PlayEventID
    {
        /// <summary>
        /// The play event ids start at 110, and each later member adds one, so PLAY_DEVICE_REMOVE
        /// is 114. These values must stay in step with the native header.
        /// </summary>
        PLAY_VOLUME_CHANGED = 110,
        PLAY_MUTE_CHANGED,
        PLAY_DEFAULT_CHANGE,
        PLAY_DEVICE_ARRIVE,
        PLAY_DEVICE_REMOVE,
    }

    //<audiodevice.*def.h>
    public delegate void PlayEventCB(double AVolume, bool AMute, uint unDeviceID, uint unLineID, int iUserParam);

    //<audiomgr.h>
    public enum MixerLineID
    {
        // Summary:
        //     id of the anolog mic line on 5.1 devices
        MIXLINE_MICARRAY = 0x1000,

        /// <summary>
        /// This id is used for the AGC and voice clarity calls and differs from MIXLINE_MICARRAY by
        /// 3.
        /// </summary>
        MIXLINE_MICROPHONE = 0x1003
    }
    #endregion
    #region device management
    //<audiodevice.*def.h>
    public enum RecEventID
    {
        /// <summary>
        /// The recording event ids start at 120, so REC_MUTE_CHANGED is 124. They do not overlap
        /// the play ids from 110 to 114 or the session ids from 126 to 128.
        /// </summary>
        REC_DEVICE_ARRIVED = 120,
        REC_DEVICE_REMOVED,
        REC_RECORD_ABORTED,
        REC_VOLUME_CHANGED,
        REC_MUTE_CHANGED,
    }

    //<audiodevice.*def.h>
    public delegate void RecDeviceEventCB(uint iEventID, uint iEventParam, int iUserParam);

    //<audiodevice.*def.h>
    public delegate void RecEventCB(double AVolume, bool AMute, uint unDeviceID, uint unLineID, int iUserParam);

    #endregion

    #region playback event method enums
    /// <summary>
    /// Bits for the uiFlags argument of StartPlayback. With this bit set, the sample rate given is
    /// kept, or the system upsamples it to 48000.
    /// </summary>
    public enum PlayFlags
    {
        /// <summary>
        /// Value 1 marks the buffer as keeping its stated sample rate. Leaving it out passes zero.
        /// </summary>
        PLAY_FLAGS_KEEP_SAMPLE = 1
    }
    #endregion
    #region recording event method enums
    //<audiomgr.h>
    public enum RecCBOptions
    {
        /// <summary>
        /// The values are 0 and 1 in declaration order.
        /// </summary>
        REC_CBOPTIONS_AUDIO_SAMPLES,
        REC_CBOPTIONS_MAX_SAMPLE_LEVEL
    }
    #endregion
}

namespace Meltazo
{
    #region IEventParamHandler
    /// <summary>
    /// The last parameter takes the type T, so the bool form fits a handler whose last parameter is a Boolean.
    /// </summary>
    public delegate void MeltazoHWProfileStatusChangedEventHandler<T>(object sender, MeltazoHWProfileStatusID AID, T AUpdateNow);

    /// <summary>
    /// Carries only the sender, so handlers must read any selection state from the sender.
    /// </summary>
    public delegate void ProfileAvatarSelectedEventHandler(object sender);
    #endregion

    /// <summary>
    /// What changed in a hardware profile, as MeltazoHWProfile raises it.
    /// </summary>
    public enum MeltazoHWProfileStatusID
    {
        ProfileNameChanged,
        ProfileAvatarChanged,
        ProfileDetailChanged,
        ProfileInfoChanged,
        ProfileSelectedChanged,
        MeltazoFeatureChanged
    }

    //<audiodevice.*def.h>
    public enum MeltazoHWType : uint
    {
        //
        // Summary:
        //     Only has volume, mute line and it is the parameter of all playback routine.
        Playback = 0,
        //
        // Summary:
        //     It has Microphonem volume, mute ,clarity, Gain and it is the parameter of all recording routine.
        Recording = 1
    }
}
