using System;
using System.Text;
using System.Runtime.InteropServices;

namespace Creative.Win32.Device.Audio
{
    /// <summary>
    /// Static bindings to AVDevMan.dll for playback devices. The overloads without a device id act
    /// on the active device, those named Default act on the default master line, and those taking
    /// uID act on the given device.
    /// </summary>
    public class Playback
    {
        /// <summary>
        /// Lower bound of the linear 0 to 100 volume scale used by the SetVolume overloads.
        /// </summary>
        public const int VOLUME_RANGE_MIN = 0;
        /// <summary>
        /// Upper bound of that scale. A value of 50 is therefore half of full scale, not a decibel
        /// level.
        /// </summary>
        public const int VOLUME_RANGE_MAX = 100;
        /// <summary>
        /// Upper bound of the name length for a playback device. It is larger than the matching
        /// Recording value of 128, so the two cannot be swapped.
        /// </summary>
        public const int MAX_AUDIO_NAME_LENGTH = 256;
        /// <summary>
        /// A StringBuilder passed to GetDevice or GetDeviceProductPath should have at least this
        /// capacity, and iLength should match it.
        /// </summary>
        public const int MAX_DEVPATH_LENGTH = 128;
        #region playback device management
        /// <summary>
        /// initialize device manager for playback.
        /// </summary>
        /// <returns>DEVICE_MGR_SUCCEEDED if succeeds.</returns>
        [DllImport("AVDevMan.dll", EntryPoint = "InitDeviceManager")]
        public static extern int InitDeviceMgr();

        /// <summary>
        /// Get the number of playback devices.
        /// </summary>
        /// <returns>device number</returns>
        [DllImport("AVDevMan.dll", EntryPoint = "GetAudioPlaybackDeviceCount")]
        public static extern int GetDeviceCount();

        /// <summary>
        /// Get the active device's master line's control line count
        /// </summary>
        /// <param name="uDeviceID">device id</param>
        /// <returns>Valid count if successful and -1 on error</returns>
        [DllImport("AVDevMan.dll", EntryPoint = "GetAudioPlaybackDeviceControlLineCount")]
        public static extern int GetDeviceControlLineCount(uint uDeviceID);

        /// <summary>
        /// Get the master control line ID for particular device and index
        /// </summary>
        /// <param name="uIndex">index</param>
        /// <param name="stLineName">Control Line Name of the details of the device line</param>
        /// <param name="iLineID">Control line ID for the array of rendering device</param>
        /// <param name="iLength">Length can be (MAX_LINENAME + LINE_INFO_LENGTH + 1)</param>
        /// <returns>DEVICE_MGR_SUCCEEDED if successful</returns>
        [DllImport("AVDevMan.dll", EntryPoint = "GetAudioPlaybackControlLineID", CharSet = CharSet.Unicode)]
        public static extern int GetControlLineID(int uIndex, StringBuilder stLineName, int iLength, ref uint iLineID);

        /// <summary>
        /// Get the device path of the playback device on particular device ID
        /// </summary>
        /// <param name="uID">id</param>
        /// <param name="stDevName">Device path</param>
        /// <param name="iLength">Length can be MAX_DEVPATH_LENGTH</param>
        /// <returns>DEVICE_MGR_SUCCEEDED if successful</returns>
        [DllImport("AVDevMan.dll", EntryPoint = "GetAudioPlaybackDevice", CharSet = CharSet.Unicode)]
        public static extern int GetDevice(uint uID, StringBuilder stDevName, int iLength);

        /// <summary>
        /// Get the device path of the playback device
        /// </summary>
        /// <param name="uDeviceID">device id</param>
        /// <param name="stDevName">Device path</param>
        /// <param name="iLength">Length can be MAX_DEVPATH_LENGTH</param>
        /// <returns>DEVICE_MGR_SUCCEEDED if successful</returns>
        [DllImport("AVDevMan.dll", EntryPoint = "GetAudioPlaybackDeviceProductPath", CharSet = CharSet.Unicode)]
        public static extern int GetDeviceProductPath(uint uDeviceID, StringBuilder stDevName, int iLength);

        /// <summary>
        /// Get default playback device ID
        /// </summary>
        /// <returns>Valid device ID if successful</returns>
        [DllImport("AVDevMan.dll", EntryPoint = "GetDefaultAudioPlaybackDevice")]
        public static extern int GetDefaultDeviceIndex();

        /// <summary>
        /// Get the id of the default master line on particular device
        /// </summary>
        /// <returns>Line ID. 0xFFFD = No master line,  
        /// 0xFFFE = error enumerating control lines, 
        /// 0xFFFF = no playback device active or present</returns>
        [DllImport("AVDevMan.dll", EntryPoint = "GetDefaultAudioPlaybackMasterLineID")]
        public static extern uint GetDefaultMasterLineID();

        /// <summary>
        /// Register audio playback device event callback.
        /// </summary>
        /// <param name="lpfnEvent">A callback of Playback Device add/removal event.</param>
        /// <param name="lpUserParam">User param(0)</param>
        /// <returns>DEVICE_MGR_SUCCEEDED if succeeds.</returns>
        [DllImport("AVDevMan.dll", EntryPoint = "RegisterAudioPlaybackDeviceEventCallback")]
        [System.Security.SuppressUnmanagedCodeSecurity]
        public static extern int RegisterDeviceCallback(PlaybackDeviceEventCB lpfnEvent, int lpUserParam);

        /// <summary>
        /// UnRegister playback device event callback.
        /// </summary>
        /// <param name="uDeviceID">device id of the device to unregister the callback for or 0xFFFF to unregister for all devices</param>
        /// <returns>DEVICE_MGR_SUCCEEDED if succeeds.</returns>
        [DllImport("AVDevMan.dll", EntryPoint = "UnRegisterAudioPlaybackEventCallback")]
        [System.Security.SuppressUnmanagedCodeSecurity]
        public static extern int UnRegisterAudioPlaybackCallback(uint uDeviceID);

        /// <summary>
        /// register callback function for audio playback event.
        /// </summary>
        /// <param name="uDeviceID">device id</param>
        /// <param name="lpfnPlayEvent">A callback of playback volume and mute events.</param>
        /// <param name="lpUserParam">User param(0)</param>
        /// <returns>DEVICE_MGR_SUCCEEDED if succeeds.</returns>
        [DllImport("AVDevMan.dll", EntryPoint = "RegisterAudioPlaybackEventCallback")]
        public static extern int RegisterEventCallback(uint uDeviceID, PlayEventCB lpfnPlayEvent, int lpUserParam);

        /// <summary>
        /// Set the active playback device
        /// </summary>
        /// <param name="uID">Device ID</param>
        /// <returns>DEVICE_MGR_SUCCEEDED if successful</returns>
        [DllImport("AVDevMan.dll", EntryPoint = "SetActiveAudioPlaybackDevice")]
        public static extern int SetActiveDevice(uint uID);

        /// <summary>
        /// Get the active playback device
        /// </summary>
        /// <returns>Valid playback device ID if successful</returns>
        [DllImport("AVDevMan.dll", EntryPoint = "GetActiveAudioPlaybackDevice")]
        public static extern int GetActiveDevice();
        #endregion

        #region control volume and mute
        /// <summary>
        /// Set the volume of the active master control line
        /// </summary>
        /// <param name="iControlLine">(int)(MixerLineID.MIXLINE_MASTERVOLUME) for master line</param>
        /// <param name="uVolume">Linear volume range(VOLUME_RANGE_MIN ~ VOLUME_RANGE_MAX)</param>
        /// <returns>DEVICE_MGR_SUCCEEDED on success or DEVICE_MGR_SUPPLIED_ID_IS_INVALID and error code otherwise</returns>
        [DllImport("AVDevMan.dll", EntryPoint = "SetActiveAudioPlaybackDeviceVolume")]
        [System.Security.SuppressUnmanagedCodeSecurity]
        public static extern int SetVolume(uint iControlLine, double uVolume);

        /// <summary>
        /// Get the volume of the active master control line
        /// </summary>
        /// <param name="iControlLine">(int)(MixerLineID.MIXLINE_MASTERVOLUME) for master line</param>
        /// <param name="dbVolume">The pointer to the volume</param>
        /// <returns>DEVICE_MGR_SUCCEEDED on success or DEVICE_MGR_SUPPLIED_ID_IS_INVALID or error code otherwise</returns>
        [DllImport("AVDevMan.dll", EntryPoint = "GetActiveAudioPlaybackDeviceVolume")]
        [System.Security.SuppressUnmanagedCodeSecurity]
        public static extern int GetVolume(uint iControlLine, ref double dbVolume);

        /// <summary>
        /// Set the mute of the active master control line
        /// </summary>
        /// <param name="iControlLine">(int)(MixerLineID.MIXLINE_MASTERVOLUME) for master line</param>
        /// <param name="bMute">True if mutes</param>
        /// <returns>DEVICE_MGR_SUCCEEDED on success or DEVICE_MGR_SUPPLIED_ID_IS_INVALID and error code otherwise</returns>
        [DllImport("AVDevMan.dll", EntryPoint = "SetActiveAudioPlaybackDeviceMute")]
        [System.Security.SuppressUnmanagedCodeSecurity]
        public static extern int SetMute(uint iControlLine, bool bMute);

        /// <summary>
        /// Get the mute of the active master control line
        /// </summary>
        /// <param name="iControlLine">(int)(MixerLineID.MIXLINE_MASTERVOLUME) for master line</param>
        /// <param name="biMute">True if mute</param>
        /// <returns>DEVICE_MGR_SUCCEEDED on success or DEVICE_MGR_SUPPLIED_ID_IS_INVALID and error code otherwise</returns>
        [DllImport("AVDevMan.dll", EntryPoint = "GetActiveAudioPlaybackDeviceMute")]
        [System.Security.SuppressUnmanagedCodeSecurity]
        public static extern int GetMute(uint iControlLine, ref bool biMute);


        /// <summary>
        /// Set the volume of a master control line
        /// </summary>
        /// <param name="uID">id of the device the control line belongs to</param>
        /// <param name="iControlLine">(int)(MixerLineID.MIXLINE_MASTERVOLUME) for master line</param>
        /// <param name="uVolume">Linear volume range(VOLUME_RANGE_MIN ~ VOLUME_RANGE_MAX)</param>
        /// <returns>DEVICE_MGR_SUCCEEDED on success or DEVICE_MGR_SUPPLIED_ID_IS_INVALID and error code otherwise</returns>
        [DllImport("AVDevMan.dll", EntryPoint = "SetAudioPlaybackDeviceVolume")]
        [System.Security.SuppressUnmanagedCodeSecurity]
        public static extern int SetVolume(uint uID, uint iControlLine, double uVolume);

        /// <summary>
        /// Get the volume of a master control line
        /// </summary>
        /// <param name="uID">id of the device the control line belongs to</param>
        /// <param name="iControlLine">(int)(MixerLineID.MIXLINE_MASTERVOLUME) for master line</param>
        /// <param name="dbVolume">The pointer to the volume</param>
        /// <returns>DEVICE_MGR_SUCCEEDED on success or DEVICE_MGR_SUPPLIED_ID_IS_INVALID or error code otherwise</returns>
        [DllImport("AVDevMan.dll", EntryPoint = "GetAudioPlaybackDeviceVolume")]
        [System.Security.SuppressUnmanagedCodeSecurity]
        public static extern int GetVolume(uint uID, uint iControlLine, ref double dbVolume);

        /// <summary>
        /// Set the mute of a master control line
        /// </summary>
        /// <param name="uID">id of the device the control line belongs to</param>
        /// <param name="iControlLine">(int)(MixerLineID.MIXLINE_MASTERVOLUME) for master line</param>
        /// <param name="iMute">True if mutes</param>
        /// <returns>DEVICE_MGR_SUCCEEDED on success or DEVICE_MGR_SUPPLIED_ID_IS_INVALID and error code otherwise</returns>
        [DllImport("AVDevMan.dll", EntryPoint = "SetAudioPlaybackDeviceMute")]
        [System.Security.SuppressUnmanagedCodeSecurity]
        public static extern int SetMute(uint uID, uint iControlLine, bool iMute);

        /// <summary>
        /// Get the mute of a master control line
        /// </summary>
        /// <param name="uID">id of the device the control line belongs to</param>
        /// <param name="iControlLine">(int)(MixerLineID.MIXLINE_MASTERVOLUME) for master line</param>
        /// <param name="iMute">True if mute</param>
        /// <returns>DEVICE_MGR_SUCCEEDED on success or DEVICE_MGR_SUPPLIED_ID_IS_INVALID and error code otherwise</returns>
        [DllImport("AVDevMan.dll", EntryPoint = "GetAudioPlaybackDeviceMute")]
        [System.Security.SuppressUnmanagedCodeSecurity]
        public static extern int GetMute(uint uID, uint iControlLine, ref bool iMute);


        /// <summary>
        /// Set the volume of the default master line
        /// </summary>
        /// <param name="uVolume">Linear volume range(VOLUME_RANGE_MIN ~ VOLUME_RANGE_MAX)</param>
        /// <returns>DEVICE_MGR_SUCCEEDED on success or DEVICE_MGR_SUPPLIED_ID_IS_INVALID and error code otherwise</returns>
        [DllImport("AVDevMan.dll", EntryPoint = "SetDefaultAudioPlaybackDeviceVolume")]
        [System.Security.SuppressUnmanagedCodeSecurity]
        public static extern int SetDefaultVolume(double uVolume);

        /// <summary>
        /// Get the volume of the default master line
        /// </summary>
        /// <param name="dbVolume">The pointer to the volume</param>
        /// <returns>DEVICE_MGR_SUCCEEDED on success or DEVICE_MGR_SUPPLIED_ID_IS_INVALID or error code otherwise</returns>
        [DllImport("AVDevMan.dll", EntryPoint = "GetDefaultAudioPlaybackDeviceVolume")]
        [System.Security.SuppressUnmanagedCodeSecurity]
        public static extern int GetDefaultVolume(ref double dbVolume);

        /// <summary>
        /// Set the mute of the default master line
        /// </summary>
        /// <param name="iMute">True if mutes</param>
        /// <returns>DEVICE_MGR_SUCCEEDED on success or DEVICE_MGR_SUPPLIED_ID_IS_INVALID and error code otherwise</returns>
        [DllImport("AVDevMan.dll", EntryPoint = "SetDefaultAudioPlaybackDeviceMute")]
        [System.Security.SuppressUnmanagedCodeSecurity]
        public static extern int SetDefaultMute(bool iMute);

        /// <summary>
        /// Get the mute of the default master line
        /// </summary>
        /// <param name="iMute">True if mute</param>
        /// <returns>DEVICE_MGR_SUCCEEDED on success or DEVICE_MGR_SUPPLIED_ID_IS_INVALID and error code otherwise</returns>
        [DllImport("AVDevMan.dll", EntryPoint = "GetDefaultAudioPlaybackDeviceMute")]
        [System.Security.SuppressUnmanagedCodeSecurity]
        public static extern int GetDefaultMute(ref bool iMute);
        #endregion
        #region playback control
        /// <summary>
        /// playback single audio data
        /// This is a blocking call
        /// </summary>
        /// <param name="usChannels">2 for stereo or 1 for mono</param>
        /// <param name="usBitsPerSample">Currently needs to be (16) for supported bits occupied per sample.
        /// Will default to (16) if 0 is passed in.</param>
        /// <param name="uiSamplesPerSec">Valid sample rates are 16000 and 48000.
        /// Will default to (48000) if 0 is passed in.</param>
        /// <param name="uiFlags">Optional flags to specify how to enable the playback.
        /// If PLAY_FLAGS_KEEP_SAMPLE is specified then the audio sample in pBuffer would keep the 
        /// sample rate which specified or be upsampling to 48000 automatically by the windows OS with 3rd software SRC.
        /// pBuffer limit to MAX_AUDIO_BUFFER only one buffer at a time. Flags are defined in PlayFlags enum.</param>
        /// <returns>DEVICE_MGR_SUCCEEDED on success</returns>
        [DllImport("AVDevMan.dll", EntryPoint = "StartAudioPlayback")]
        public static extern int StartPlayback(ushort usChannels, ushort usBitsPerSample, uint uiSamplesPerSec, uint uiFlags);

        /// <summary>
        /// This function is used to stop and close the audio render device
        /// </summary>
        /// <returns>DEVICE_MGR_SUCCEEDED on success</returns>
        [DllImport("AVDevMan.dll", EntryPoint = "StopAudioPlayback")]
        public static extern int StopPlayback();

        /// <summary>
        /// This function plays audio stream data retrieved earlier using other methods
        /// This is a blocking call.
        /// Data can play only for ONE device at a time.
        /// </summary>
        /// <param name="pBuffer">The audio data buffer.
        /// If PLAY_FLAGS_KEEP_SAMPLE is specified then just upsampling to 48000 with 3rd software SRC automatically in windows OS.
        ///The audio data should at least greater than MIN_PLAYBACK_SIZE_WAVE or fail</param>
        /// <param name="iSize">The size in bytes of the pBuffer array. must be less than MAX_AUDIO_BUFFER.</param>
        /// <returns>DEVICE_MGR_SUCCEEDED on success</returns>
        [DllImport("AVDevMan.dll", EntryPoint = "PlayAudio")]
        public static extern int Play(IntPtr pBuffer, int iSize);

        /// <summary>
        /// This function used to playback audio fromm a specified file.
        /// This function returns after file playback has been completed.
        /// </summary>
        /// <param name="szFilePath">File path of .wav file.</param>
        /// <param name="iLoop">If 0, then play once. If 1 then play forever until another file is played.</param>
        /// <returns>DEVICE_MGR_SUCCEEDED on success</returns>
        [DllImport("AVDevMan.dll", EntryPoint = "PlayAudioFile", CharSet = CharSet.Unicode)]
        public static extern int PlayFile(string szFilePath, int iLoop);
        #endregion
        #region software mode
        /// <summary>
        /// Enable echo cancellation.
        /// </summary>
        /// <param name="bEnable">True to enable</param>
        [DllImport("AVDevMan.dll", EntryPoint = "EnableEchoCancellation")]
        public static extern int EnableEchoCancellation(bool bEnable);

        #endregion
    }
}
