using System.Runtime.InteropServices;
using Creative.Win32.Device.Audio;
using Xunit;

// The tests share the stand-in's state, so none runs in parallel with another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Meltazo.Tests
{
    static class StandIn
    {
        // .NET's Environment.SetEnvironmentVariable does not reach the native getenv on Linux.
        [DllImport("libc", EntryPoint = "setenv")]
        private static extern int SetEnv(string AName, string AValue, int iOverwrite);

        [DllImport("libc", EntryPoint = "unsetenv")]
        private static extern int UnSetEnv(string AName);

        /// <summary>
        /// Starts the device manager anew, with the playback devices given or its one default device.
        /// </summary>
        public static void Init(string APlaybackDevices = null)
        {
            if (APlaybackDevices == null) UnSetEnv("AVDEVMAN_PLAYBACK"); else SetEnv("AVDEVMAN_PLAYBACK", APlaybackDevices, 1);
            Assert.Equal(0, Playback.InitDeviceMgr());
        }
    }
}
