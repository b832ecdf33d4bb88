using System;
using System.Text;
using System.Runtime.InteropServices;

namespace Creative.Win32.Device.Audio
{
    /// <summary>
    /// Static bindings to AVDevMan.dll for recording devices. Besides volume and mute they cover
    /// mic array lines and the AGC level, and FreeResources releases what the device manager holds.
    /// The playback InitDeviceMgr sits in the Playback class.
    /// </summary>
    public class Recording
    {
        /// <summary>
        /// Lower bound of the linear volume scale for recording lines, matching the playback scale.
        /// </summary>
        public const int VOLUME_RANGE_MIN = 0;
        /// <summary>
        /// Upper bound of that scale, which GetVolume reads back as it is.
        /// </summary>
        public const int VOLUME_RANGE_MAX = 100;
        /// <summary>
        /// Upper bound of the name length for a recording device. It is half the playback value, so
        /// buffers sized for one class may not fit the other.
        /// </summary>
        public const int MAX_AUDIO_NAME_LENGTH = 128;
        #region recording device management
        /// <summary>
        /// Get the number of recording devices.
        /// </summary>
        /// <returns>Device number</returns>
        [DllImport("AVDevMan.dll", EntryPoint = "GetAudioRecordingDeviceCount")]
        public static extern int GetDeviceCount();

        /// <summary>
        /// Get the device path of the recording device
        /// </summary>
        /// <param name="uID">device id</param>
        /// <param name="stDevName">Device path</param>
        /// <param name="iLength">Length (DEVPATH_LENGTH)</param>
        [DllImport("AVDevMan.dll", EntryPoint = "GetAudioRecordingDevice", CharSet = CharSet.Unicode)]
       public static extern int GetDevice(uint uID, StringBuilder stDevName, int iLength);

        /// <summary>
        /// Get the active device's speaker line's master control line count
        /// </summary>
        /// <param name="uDeviceID">device id</param>
        [DllImport("AVDevMan.dll", EntryPoint = "GetAudioRecordingDeviceControlLineCount")]
        public static extern int GetDeviceControlLineCount(uint uDeviceID);

        /// <summary>
        /// Get the control line count on array mic for particular device
        /// </summary>
        /// <param name="uDeviceID">device id</param>
        /// <returns>The count, -1 if failed</returns>
        [DllImport("AVDevMan.dll", EntryPoint = "GetAudioRecordingMicControlLineCount")]
        public static extern int GetMicControlLineCount(uint uDeviceID);

        /// <summary>
        /// Recording counterpart of GetControlLineID for mic lines. The index should run from 0 up
        /// to the count from GetMicControlLineCount. The StringBuilder needs capacity for iLength
        /// Unicode characters, and the line id is written back through iLineID.
        /// </summary>
        [DllImport("AVDevMan.dll", EntryPoint = "GetAudioRecordingMicControlLineID", CharSet = CharSet.Unicode)]
        public static extern int GetMicControlLineID(int uIndex, StringBuilder stLineName, int iLength, ref uint iLineID);

        /// <summary>
        /// Get the device path of the recording device
        /// </summary>
        /// <param name="uDeviceID">device id</param>
        [DllImport("AVDevMan.dll", EntryPoint = "GetAudioRecordingDeviceProductPath")]
        public static extern int GetDeviceProductPath(uint uDeviceID);

        /// <summary>
        /// Get the master control line ID for particular device and index
        /// </summary>
        /// <param name="uIndex">index</param>
        /// <param name="stLineName">Control Line Name of the details of the device line</param>
        /// <param name="iLength">Length can be (MAX_LINENAME + LINE_INFO_LENGTH + 1)</param>
        /// <param name="iLineID">Control line ID for the array of recording device</param>
        /// <returns>DEVICE_MGR_SUCCEEDED if successful</returns>
        [DllImport("AVDevMan.dll", EntryPoint = "GetAudioRecordingControlLineID", CharSet = CharSet.Unicode)]
        public static extern int GetControlLineID(int uIndex, StringBuilder stLineName, int iLength, ref uint iLineID);

        /// <summary>
        /// Get the control line ID of the array mic
        /// </summary>
        /// <param name="iLineID">Control line ID of the array mic</param>
        /// <returns>DEVICE_MGR_SUCCEEDED if successful</returns>
        [DllImport("AVDevMan.dll", EntryPoint = "GetAudioRecordingMicArrayLineID", CharSet = CharSet.Unicode)]
        public static extern int GetMicArrayControlLineID(ref uint iLineID);

        /// <summary>
        /// Get default recording device ID
        /// </summary>
        /// <returns>Valid device ID if successful</returns>
        [DllImport("AVDevMan.dll", EntryPoint = "GetDefaultAudioRecordingDevice")]
        public static extern int GetDefaultDeviceIndex();

        /// <summary>
        /// Register audio recording device event callback.
        /// </summary>
        /// <param name="lpfnEvent">A callback of Recording Device add/removal event.</param>
        /// <param name="lpUserParam">User param(0)</param>
        /// <returns>DEVICE_MGR_SUCCEEDED if succeeds.</returns>
        [DllImport("AVDevMan.dll", EntryPoint = "RegisterAudioRecordingDeviceEventCallback")]
        [System.Security.SuppressUnmanagedCodeSecurity]
        public static extern int RegisterDeviceCallback(RecDeviceEventCB lpfnEvent, int lpUserParam);

        /// <summary>
        /// UnRegister recording device event callback.
        /// </summary>
        /// <param name="uDeviceID">device id of the device to unregister the callback for or 0xFFFF to unregister for all devices</param>
        /// <returns>DEVICE_MGR_SUCCEEDED if succeeds.</returns>
        [DllImport("AVDevMan.dll", EntryPoint = "UnRegisterAudioRecordingEventCallback")]
        [System.Security.SuppressUnmanagedCodeSecurity]
        public static extern int UnRegisterEventCallback(uint uDeviceID);

        /// <summary>
        /// Register callback for audio recording event on particular device.
        /// </summary>
        /// <param name="uDeviceID">device id</param>
        /// <param name="lpfnPlayEvent">A callback of right side microphone event.</param>
        /// <param name="lpUserParam">User param (0)</param>
        /// <returns>DEVICE_MGR_SUCCEEDED if succeeds.</returns>
        [DllImport("AVDevMan.dll", EntryPoint = "RegisterAudioRecordingEventCallback")]
        public static extern int RegisterEventCallback(uint uDeviceID, RecEventCB lpfnPlayEvent, int lpUserParam);

        /// <summary>
        /// Set the active recording device
        /// </summary>
        /// <param name="uID">Device ID</param>
        /// <returns>DEVICE_MGR_SUCCEEDED if successful.</returns>
        [DllImport("AVDevMan.dll", EntryPoint = "SetActiveAudioRecordingDevice")]
        public static extern int SetActiveDevice(uint uID);

        /// <summary>
        /// Get the active recording device
        /// </summary>
        /// <returns>Valid recording device ID if successful</returns>
        [DllImport("AVDevMan.dll", EntryPoint = "GetActiveAudioRecordingDevice")]
        public static extern int GetActiveDevice();

        #endregion
        #region control volume and mute
        /// <summary>
        /// Set the volume of the active recording device
        /// </summary>
        /// <param name="iControlLine">(int)(MixerLineID.MIXLINE_MASTERVOLUME) for master line</param>
        /// <param name="uVolume">Linear volume range(VOLUME_RANGE_MIN ~ VOLUME_RANGE_MAX)</param>
        /// <returns>DEVICE_MGR_SUCCEEDED on success or DEVICE_MGR_SUPPLIED_ID_IS_INVALID and error code otherwise</returns>
        [DllImport("AVDevMan.dll", EntryPoint = "SetActiveAudioRecordingDeviceVolume")]
        [System.Security.SuppressUnmanagedCodeSecurity]
        public static extern int SetVolume(uint iControlLine, double uVolume);


        /// <summary>
        /// Get the volume of the active recording device
        /// </summary>
        /// <param name="iControlLine">(int)(MixerLineID.MIXLINE_MASTERVOLUME) for master line</param>
        /// <param name="dbVolume">The pointer to the volume</param>
        /// <returns>DEVICE_MGR_SUCCEEDED on success or DEVICE_MGR_SUPPLIED_ID_IS_INVALID or error code otherwise</returns>
        [DllImport("AVDevMan.dll", EntryPoint = "GetActiveAudioRecordingDeviceVolume")]
        [System.Security.SuppressUnmanagedCodeSecurity]
        public static extern int GetVolume(uint iControlLine, ref double dbVolume);

        /// <summary>
        /// Use it to set the array mic control line
        /// </summary>
        /// <param name="iControlLine">The control line ID to set.</param>
        /// <returns>DEVICE_MGR_SUCCEEDED and and error code otherwise</returns>
        [DllImport("AVDevMan.dll", EntryPoint = "SetActiveAudioRecordingDeviceLine")]
        [System.Security.SuppressUnmanagedCodeSecurity]
        public static extern int SetMicLine(uint iControlLine);

        /// <summary>
        /// Use it to retrieve the active array mic control line
        /// </summary>
        /// <param name="iControlLine">Set the pointer to the value of array mic control line</param>
        /// <returns>DEVICE_MGR_SUCCEEDED and and error code otherwise</returns>
        [DllImport("AVDevMan.dll", EntryPoint = "GetActiveAudioRecordingDeviceLine")]
        [System.Security.SuppressUnmanagedCodeSecurity]
        public static extern int GetMicLine(ref uint iControlLine);

        /// <summary>
        /// Set the mute of the active recording device
        /// </summary>
        /// <param name="iControlLine">(int)(MixerLineID.MIXLINE_MASTERVOLUME) for master line</param>
        /// <param name="bMute">True if mutes</param>
        /// <returns>DEVICE_MGR_SUCCEEDED on success or DEVICE_MGR_SUPPLIED_ID_IS_INVALID and error code otherwise</returns>
        [DllImport("AVDevMan.dll", EntryPoint = "SetActiveAudioRecordingDeviceMute")]
        [System.Security.SuppressUnmanagedCodeSecurity]
        public static extern int SetMute(uint iControlLine, bool bMute);

        /// <summary>
        /// Get the mute of the active recording device
        /// </summary>
        /// <param name="iControlLine">(int)(MixerLineID.MIXLINE_MASTERVOLUME) for master line</param>
        /// <param name="biMute">True if mute</param>
        /// <returns>DEVICE_MGR_SUCCEEDED on success or DEVICE_MGR_SUPPLIED_ID_IS_INVALID and error code otherwise</returns>
        [DllImport("AVDevMan.dll", EntryPoint = "GetActiveAudioRecordingDeviceMute")]
        [System.Security.SuppressUnmanagedCodeSecurity]
        public static extern int GetMute(uint iControlLine, ref bool biMute);

        /// <summary>
        /// Set Voice Clarification to the specified level.
        /// </summary>
        /// <param name="iControlLine">iControlLine  (int)(MixerLineID.MIXLINE_MICROPHONE) for master line</param>
        /// <param name="nVal">VOICE_CLARITY = 0% ~ 100%</param>
        /// <returns>DEVICE_MGR_SUCCEEDED if succeeds or error code otherwise.</returns>
        [DllImport("AVDevMan.dll", EntryPoint = "SetActiveAudioRecordingDeviceAGC")]
        [System.Security.SuppressUnmanagedCodeSecurity]
        public static extern int SetAGC(uint iControlLine, int nVal);

        /// <summary>
        /// Get Voice Clarification setting
        /// </summary>
        /// <param name="iControlLine">(int)(MixerLineID.MIXLINE_MICROPHONE) for master line</param>
        /// <param name="pnVal">The pointer to the stepped value.(Can get min, max and stepped value)
        /// max = VOICE_CLARITY =  count - 1 = 100
        /// min = 0 = 0
        /// stepped value = VOICE_CLARITY = 0% ~ 100%</param>
        /// <returns>DEVICE_MGR_SUCCEEDED if suceeds or error code otherwise.</returns>
        [DllImport("AVDevMan.dll", EntryPoint = "GetActiveAudioRecordingDeviceAGC")]
        [System.Security.SuppressUnmanagedCodeSecurity]
        public static extern int GetAGC(uint iControlLine, ref int pnVal);


        /// <summary>
        /// Set the volume of the recording device
        /// </summary>
        /// <param name="uID">device id</param>
        /// <param name="iControlLine">(int)(MixerLineID.MIXLINE_MASTERVOLUME) for master line</param>
        /// <param name="uVolume">Linear volume range(VOLUME_RANGE_MIN ~ VOLUME_RANGE_MAX)</param>
        /// <returns>DEVICE_MGR_SUCCEEDED on success or DEVICE_MGR_SUPPLIED_ID_IS_INVALID and error code otherwise</returns>
        [DllImport("AVDevMan.dll", EntryPoint = "SetAudioRecordingDeviceVolume")]
        [System.Security.SuppressUnmanagedCodeSecurity]
        public static extern int SetVolume(uint uID, uint iControlLine, double uVolume);

        /// <summary>
        /// Get the volume of the recording device
        /// </summary>
        /// <param name="uID">device id</param>
        /// <param name="iControlLine">(int)(MixerLineID.MIXLINE_MASTERVOLUME) for master line</param>
        /// <param name="dbVolume">The pointer to the volume</param>
        /// <returns>DEVICE_MGR_SUCCEEDED on success or DEVICE_MGR_SUPPLIED_ID_IS_INVALID or error code otherwise</returns>
        [DllImport("AVDevMan.dll", EntryPoint = "GetAudioRecordingDeviceVolume")]
        [System.Security.SuppressUnmanagedCodeSecurity]
        public static extern int GetVolume(uint uID, uint iControlLine, ref double dbVolume);

        /// <summary>
        /// Set the mute of the recording device
        /// </summary>
        /// <param name="uID">device id</param>
        /// <param name="iControlLine">(int)(MixerLineID.MIXLINE_MASTERVOLUME) for master line</param>
        /// <param name="iMute">True if mutes</param>
        /// <returns>DEVICE_MGR_SUCCEEDED on success or DEVICE_MGR_SUPPLIED_ID_IS_INVALID and error code otherwise</returns>
        [DllImport("AVDevMan.dll", EntryPoint = "SetAudioRecordingDeviceMute")]
        [System.Security.SuppressUnmanagedCodeSecurity]
        public static extern int SetMute(uint uID, uint iControlLine, bool iMute);

        /// <summary>
        /// Get the mute of the recording device
        /// </summary>
        /// <param name="uID">device id</param>
        /// <param name="iControlLine">(int)(MixerLineID.MIXLINE_MASTERVOLUME) for master line</param>
        /// <param name="iMute">True if mute</param>
        /// <returns>DEVICE_MGR_SUCCEEDED on success or DEVICE_MGR_SUPPLIED_ID_IS_INVALID and error code otherwise</returns>
        [DllImport("AVDevMan.dll", EntryPoint = "GetAudioRecordingDeviceMute")]
        [System.Security.SuppressUnmanagedCodeSecurity]
        public static extern int GetMute(uint uID, uint iControlLine, ref bool iMute);

        /// <summary>
        /// Set Voice Clarification to the specified level.
        /// </summary>
        /// <param name="uID">device id</param>
        /// <param name="iControlLine">iControlLine  (int)(MixerLineID.MIXLINE_MICROPHONE) for master line</param>
        /// <param name="nVal">VOICE_CLARITY = 0% ~ 100%</param>
        /// <returns>DEVICE_MGR_SUCCEEDED on success or DEVICE_MGR_SUPPLIED_ID_IS_INVALID or error code otherwise</returns>
        [DllImport("AVDevMan.dll", EntryPoint = "SetAudioRecordingDeviceAGC")]
        [System.Security.SuppressUnmanagedCodeSecurity]
        public static extern int SetAGC(uint uID, uint iControlLine, int nVal);

        /// <summary>
        /// Get Voice Clarification setting
        /// </summary>
        /// <param name="uID">device id</param>
        /// <param name="iControlLine">(int)(MixerLineID.MIXLINE_MICROPHONE) for master line</param>
        /// <param name="pnVal">The pointer to the audio mode.(Can get min, max and stepped value)
        /// max = VOICE_CLARITY =  count - 1 = 100
        /// min = 0 = 0
        /// stepped value = VOICE_CLARITY = 0% ~ 100%</param>
        /// <returns>DEVICE_MGR_SUCCEEDED on success or DEVICE_MGR_SUPPLIED_ID_IS_INVALID or error code otherwise</returns>
        [DllImport("AVDevMan.dll", EntryPoint = "GetAudioRecordingDeviceAGC")]
        [System.Security.SuppressUnmanagedCodeSecurity]
        public static extern int GetAGC(uint uID, uint iControlLine, ref int pnVal);
        #endregion
        #region recording control
        /// <summary>
        /// Stops the audio recording on the active device.
        /// </summary>
        /// <returns>DEVICE_MGR_SUCCEEDED if succeeds.</returns>
        [DllImport("AVDevMan.dll", EntryPoint = "StopAudioRecord")]
        public static extern int StopRecord();

        /// <summary>
        /// A last method to free all system resources allocated by the above methods.
        /// </summary>
        [DllImport("AVDevMan.dll", EntryPoint = "FreeAudioRecordingResources")]
        public static extern void FreeResources();

        #endregion
    }
}
