/*
 * Tests the device layer's Playback and Recording calls. Each test first calls StandIn.Init, which
 * starts the device manager anew, so state from one test does not carry into the next. Every call
 * returns 0 on success and nonzero when it refuses. The tests check these codes, and they also
 * read values back to show that refused calls change nothing.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using Creative.Win32.Device.Audio;
using Xunit;

namespace Meltazo.Tests
{
    public class DeviceLayerTests
    {
        [Fact]
        public void PlaybackDevicesAreListedAndSelected()
        {
            // The two playback device names are separated by ';'. The first one, index 0, becomes
            // the default device.
            StandIn.Init("Speakers;Headphones");
            Assert.Equal(2, Playback.GetDeviceCount());
            Assert.Equal(0, Playback.GetDefaultDeviceIndex());
            StringBuilder stPath = new StringBuilder(Playback.MAX_DEVPATH_LENGTH);
            Assert.Equal(0, Playback.GetDevice(1, stPath, stPath.Capacity));
            Assert.Equal("Headphones", stPath.ToString());
            // A size of 5 gives four characters, "Head", and still returns 0, so cutting a name
            // short is not treated as an error.
            Assert.Equal(0, Playback.GetDevice(1, stPath, 5));
            Assert.Equal("Head", stPath.ToString());

            Assert.Equal(0, Playback.SetActiveDevice(1));
            // With only two devices, index 2 is out of range. The next assert shows that the
            // active device stays 1.
            Assert.NotEqual(0, Playback.SetActiveDevice(2));
            Assert.Equal(1, Playback.GetActiveDevice());
        }

        [Fact]
        public void VolumeAndMuteAreReadBackAndReported()
        {
            StandIn.Init();
            uint iLine = Playback.GetDefaultMasterLineID();
            double dbSeen = -1;
            bool bSeen = false;
            // The callback is kept in a local, and GC.KeepAlive at the end keeps it reachable
            // while the device manager may call it. The 7 registered below is the user parameter
            // it passes back.
            PlayEventCB AEventProc = (AVolume, AMute, unDeviceID, unLineID, iUserParam) => { dbSeen = AVolume; bSeen = AMute; };
            Assert.Equal(0, Playback.RegisterEventCallback(0, AEventProc, 7));

            Assert.Equal(0, Playback.SetVolume(iLine, 30));
            Assert.Equal(0, Playback.SetMute(iLine, true));
            double dbVolume = 0;
            bool bMute = false;
            // The overload that takes a device index reads the same line through device 0.
            Assert.Equal(0, Playback.GetVolume(0, iLine, ref dbVolume));
            Assert.Equal(0, Playback.GetDefaultMute(ref bMute));
            Assert.Equal((30.0, true), (dbVolume, bMute));
            // The callback has already run by the time the calls return; otherwise these values
            // would still be -1 and false.
            Assert.Equal((30.0, true), (dbSeen, bSeen));

            // An unknown device and a volume out of range are refused and change nothing.
            Assert.NotEqual(0, Playback.SetVolume(5, iLine, 10));
            // One step past VOLUME_RANGE_MAX is refused.
            Assert.NotEqual(0, Playback.SetVolume(iLine, Playback.VOLUME_RANGE_MAX + 1));
            Assert.Equal(0, Playback.UnRegisterAudioPlaybackCallback(0));
            Assert.Equal(0, Playback.SetMute(iLine, false));
            Assert.Equal(0, Playback.GetVolume(iLine, ref dbVolume));
            // The volume is still 30, so neither refused SetVolume changed it. bSeen is still true
            // after the unmute, which shows the callback is no longer called once unregistered.
            Assert.Equal((30.0, true), (dbVolume, bSeen));
            GC.KeepAlive(AEventProc);
        }

        [Fact]
        public void WaveFilesAndBuffersPlay()
        {
            StandIn.Init();
            string szFile = Path.Combine(Path.GetTempPath(), "meltazo-test.wav");
            // A file that begins with a RIFF/WAVE header plays. A missing file and a plain text
            // file are refused.
            File.WriteAllBytes(szFile, Encoding.ASCII.GetBytes("RIFF\x24\0\0\0WAVEfmt "));
            Assert.Equal(0, Playback.PlayFile(szFile, 0));
            Assert.NotEqual(0, Playback.PlayFile(szFile + ".missing", 0));
            File.WriteAllText(szFile, "not a wave file");
            Assert.NotEqual(0, Playback.PlayFile(szFile, 0));

            IntPtr pBuffer = Marshal.AllocHGlobal(64);
            try
            {
                // Play is refused before StartPlayback has been called.
                Assert.NotEqual(0, Playback.Play(pBuffer, 64));
                Assert.NotEqual(0, Playback.StartPlayback(2, 16, 44100, 0));
                // This combination of arguments starts playback, while the one above is refused.
                Assert.Equal(0, Playback.StartPlayback(2, 0, 16000, (uint)PlayFlags.PLAY_FLAGS_KEEP_SAMPLE));
                Assert.Equal(0, Playback.Play(pBuffer, 64));
                // An empty buffer is refused even while playback is running.
                Assert.NotEqual(0, Playback.Play(pBuffer, 0));
                Assert.Equal(0, Playback.StopPlayback());
                // After StopPlayback, Play is refused again.
                Assert.NotEqual(0, Playback.Play(pBuffer, 64));
            }
            finally
            {
                // The buffer is freed in finally, so it is released even when an assert throws.
                Marshal.FreeHGlobal(pBuffer);
            }
        }

        [Fact]
        public void RecordingLinesMicLineAGCAndVolume()
        {
            StandIn.Init();
            // Device 0 has two recording control lines. The one at index 1 is the microphone line.
            Assert.Equal(2, Recording.GetDeviceControlLineCount(0));
            uint iLine = 0;
            StringBuilder stName = new StringBuilder(Recording.MAX_AUDIO_NAME_LENGTH);
            Assert.Equal(0, Recording.GetControlLineID(1, stName, stName.Capacity, ref iLine));
            Assert.Equal((uint)MixerLineID.MIXLINE_MICROPHONE, iLine);
            Assert.Equal(0, Recording.GetMicArrayControlLineID(ref iLine));
            Assert.Equal((uint)MixerLineID.MIXLINE_MICARRAY, iLine);

            Assert.Equal(0, Recording.SetMicLine((uint)MixerLineID.MIXLINE_MICROPHONE));
            // 0x1234 is not a known line, so it is refused. GetMicLine below still reports the
            // microphone.
            Assert.NotEqual(0, Recording.SetMicLine(0x1234));
            Assert.Equal(0, Recording.GetMicLine(ref iLine));
            Assert.Equal((uint)MixerLineID.MIXLINE_MICROPHONE, iLine);

            int nAGC = 0;
            Assert.Equal(0, Recording.SetAGC((uint)MixerLineID.MIXLINE_MICROPHONE, 70));
            // 101 is refused and leaves the 70 set above in place.
            Assert.NotEqual(0, Recording.SetAGC(0, (uint)MixerLineID.MIXLINE_MICROPHONE, 101));
            Assert.Equal(0, Recording.GetAGC(0, (uint)MixerLineID.MIXLINE_MICROPHONE, ref nAGC));
            Assert.Equal(70, nAGC);

            double dbVolume = 0;
            Assert.Equal(0, Recording.SetVolume(0, (uint)MixerLineID.MIXLINE_MICARRAY, 20));
            Assert.Equal(0, Recording.GetVolume((uint)MixerLineID.MIXLINE_MICARRAY, ref dbVolume));
            // A volume set through the overload that takes a device index is read back by the
            // overload without one.
            Assert.Equal(20, dbVolume);
        }
    }
}
