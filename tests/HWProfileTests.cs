/*
 * Tests MeltazoHWProfile together with MeltazoControl: change detection, events, saving, reading
 * back and resetting. xUnit makes a new instance for each test, so each test gets its own empty
 * temporary directory for the profile file, and Dispose removes it. The last test checks
 * CTAudioLibrary.HardwareID against the device manager.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Modem;
using Xunit;

namespace Meltazo.Tests
{
    public class HWProfileTests : IDisposable
    {
        private readonly string ProfileFilePath;

        public HWProfileTests()
        {
            // Only the directory is created, not the file. A new profile therefore finds no file
            // and starts with every feature off.
            ProfileFilePath = Path.Combine(Directory.CreateTempSubdirectory().FullName, "HWProfile.txt");
        }

        public void Dispose()
        {
            // The recursive delete also removes any profile file a test saved.
            Directory.Delete(Path.GetDirectoryName(ProfileFilePath), true);
        }

        [Fact]
        public void FeatureChangeMakesProfileModified()
        {
            MeltazoControl MalCtrl = new MeltazoControl();
            MeltazoHWProfile HWProfileMgr = new MeltazoHWProfile(MalCtrl, ProfileFilePath);
            List<string> AEvents = new List<string>();
            MalCtrl.MeltazoFeatureChanged += (sender, AGroupID, AID) => AEvents.Add(AGroupID + "/" + AID);
            HWProfileMgr.MeltazoHWProfileStatusChanged += (sender, AID, bNow) => AEvents.Add(AID + "/" + bNow);
            Assert.False(HWProfileMgr.IfCurrentProfileModified());

            MalCtrl.SetFeature(MeltazoControlID.Equalizer, true);
            // Setting the same value a second time raises no event, so only one pair is recorded
            // below.
            MalCtrl.SetFeature(MeltazoControlID.Equalizer, true);
            Assert.True(HWProfileMgr.IfCurrentProfileModified());
            // The profile subscribed to the control in its constructor, before this test did. Its
            // status event is therefore recorded first, then the control's group/id event.
            Assert.Equal(new[] { "MeltazoFeatureChanged/True", "Equalizer/Equalizer" }, AEvents);
        }

        [Fact]
        public void SavedProfileIsReadBack()
        {
            MeltazoControl MalCtrl = new MeltazoControl();
            MeltazoHWProfile HWProfileMgr = new MeltazoHWProfile(MalCtrl, ProfileFilePath);
            MalCtrl.SetFeature(MeltazoControlID.Bass, true);
            MeltazoHWProfileStatusID? AStatus = null;
            HWProfileMgr.MeltazoHWProfileStatusChanged += (sender, AID, bNow) => AStatus = AID;
            HWProfileMgr.SaveCurrentHWProfile();
            // Saving copies the control's values into the profile, so nothing is left modified.
            Assert.False(HWProfileMgr.IfCurrentProfileModified());
            Assert.Equal(MeltazoHWProfileStatusID.ProfileDetailChanged, AStatus);

            MeltazoControl ANewCtrl = new MeltazoControl();
            // A new profile reads the file and sets its values on the new control. Bass is on and
            // the rest stay off.
            MeltazoHWProfile ANewProfile = new MeltazoHWProfile(ANewCtrl, ProfileFilePath);
            Assert.True(ANewCtrl.GetFeature(MeltazoControlID.Bass));
            Assert.False(ANewCtrl.GetFeature(MeltazoControlID.Surround));
            Assert.True(ANewProfile.CurrentHWProfile.IsCustomizable);
            Assert.False(ANewProfile.IfCurrentProfileModified());
        }

        [Fact]
        public void ResetReturnsToSavedValuesOrDefaults()
        {
            File.WriteAllLines(ProfileFilePath, new[] { "Surround=True", "Crystalizer=True" });
            MeltazoControl MalCtrl = new MeltazoControl();
            MeltazoHWProfile HWProfileMgr = new MeltazoHWProfile(MalCtrl, ProfileFilePath);
            // The control now differs from the file, so the reset below gets true and goes back to
            // the saved values.
            MalCtrl.SetFeature(MeltazoControlID.Surround, false);
            MalCtrl.SetFeature(MeltazoControlID.DialogPlus, true);

            HWProfileMgr.ResetCurrentHWProfile(HWProfileMgr.IfCurrentProfileModified());
            Assert.True(MalCtrl.GetFeature(MeltazoControlID.Surround));
            Assert.False(MalCtrl.GetFeature(MeltazoControlID.DialogPlus));
            Assert.False(HWProfileMgr.IfCurrentProfileModified());

            // With nothing modified, the reset sets every feature off, even the two saved as on.
            HWProfileMgr.ResetCurrentHWProfile(HWProfileMgr.IfCurrentProfileModified());
            Assert.All(MeltazoControl.FeatureIDList, AID => Assert.False(MalCtrl.GetFeature(AID)));
        }

        [Fact]
        public void HardwareIDIsTheActivePlaybackDevicePath()
        {
            StandIn.Init("Speakers;Headphones");
            CTAudioLibrary AudioLibrary = new CTAudioLibrary();
            Assert.Equal(0, Creative.Win32.Device.Audio.Playback.SetActiveDevice(1));
            // The active device's product path here is the name given in the device list.
            Assert.Equal("Headphones", AudioLibrary.HardwareID);
        }
    }
}
