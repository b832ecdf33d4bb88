using System;
using System.Text;
using Creative.Win32.Device.Audio;

namespace Modem
{
    /// <summary>
    /// The app's view of the sound card through the device layer: the active playback device's
    /// hardware ID, and an event when the default device changes or a device arrives or is removed.
    /// </summary>
    public class CTAudioLibrary
    {
        // Kept in a field so that the delegate lives as long as the device manager may call it.
        private readonly PlaybackDeviceEventCB DeviceEventProc;

        public event EventHandler DeviceChanged;

        public CTAudioLibrary()
        {
            Playback.InitDeviceMgr();
            DeviceEventProc = OnPlaybackDeviceEvent;
            Playback.RegisterDeviceCallback(DeviceEventProc, 0);
        }

        /// <summary>
        /// The product path of the active playback device, empty when no device is active.
        /// </summary>
        public string HardwareID
        {
            get
            {
                int iDevice = Playback.GetActiveDevice();
                StringBuilder stPath = new StringBuilder(Playback.MAX_DEVPATH_LENGTH);
                if (iDevice < 0 || Playback.GetDeviceProductPath((uint)iDevice, stPath, stPath.Capacity) != 0)
                    return string.Empty;
                return stPath.ToString();
            }
        }

        private void OnPlaybackDeviceEvent(uint iEventID, uint iEventParam, int iUserParam)
        {
            switch ((PlayEventID)iEventID)
            {
                case PlayEventID.PLAY_DEFAULT_CHANGE:
                case PlayEventID.PLAY_DEVICE_ARRIVE:
                case PlayEventID.PLAY_DEVICE_REMOVE:
                    if (DeviceChanged != null) DeviceChanged(this, EventArgs.Empty);
                    break;
            }
        }
    }
}
