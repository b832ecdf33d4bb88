using System;
using System.IO;
using System.Linq;

namespace Meltazo
{
    /// <summary>
    /// One hardware profile: whether it may be changed, and the feature values saved in it.
    /// </summary>
    public class HWProfileObject
    {
        public HWProfileObject(bool bCustomizable)
        {
            IsCustomizable = bCustomizable;
            FeatureList = new bool[MeltazoControl.FeatureIDList.Length];
        }

        public bool IsCustomizable { get; private set; }

        /// <summary>
        /// The saved on or off value of each feature, indexed by MeltazoControlID.
        /// </summary>
        public bool[] FeatureList { get; private set; }
    }

    /// <summary>
    /// Keeps the current hardware profile in a plain text file, one feature a line
    /// ("Surround=True"), and compares, saves and resets the control's values against it.
    /// </summary>
    public class MeltazoHWProfile
    {
        private readonly MeltazoControl MalCtrl;
        private readonly string ProfileFilePath;

        public event MeltazoHWProfileStatusChangedEventHandler<bool> MeltazoHWProfileStatusChanged;

        public HWProfileObject CurrentHWProfile { get; private set; }

        /// <summary>
        /// Reads the profile from AFilePath, every feature off when there is no file, and sets
        /// its values on the control.
        /// </summary>
        public MeltazoHWProfile(MeltazoControl ACtrl, string AFilePath)
        {
            MalCtrl = ACtrl;
            ProfileFilePath = AFilePath;
            CurrentHWProfile = new HWProfileObject(true);
            if (File.Exists(ProfileFilePath))
                foreach (string ALine in File.ReadAllLines(ProfileFilePath))
                {
                    string[] AParts = ALine.Split('=');
                    bool bEnabled;
                    if (AParts.Length == 2 && Enum.IsDefined(typeof(MeltazoControlID), AParts[0]) && bool.TryParse(AParts[1], out bEnabled))
                        CurrentHWProfile.FeatureList[(int)Enum.Parse(typeof(MeltazoControlID), AParts[0])] = bEnabled;
                }
            foreach (MeltazoControlID AID in MeltazoControl.FeatureIDList)
                MalCtrl.SetFeature(AID, CurrentHWProfile.FeatureList[(int)AID]);
            MalCtrl.MeltazoFeatureChanged += OnMeltazoFeatureChanged;
        }

        public bool IfCurrentProfileModified()
        {
            return MeltazoControl.FeatureIDList.Any(AID => MalCtrl.GetFeature(AID) != CurrentHWProfile.FeatureList[(int)AID]);
        }

        public void SaveCurrentHWProfile()
        {
            foreach (MeltazoControlID AID in MeltazoControl.FeatureIDList)
                CurrentHWProfile.FeatureList[(int)AID] = MalCtrl.GetFeature(AID);
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(ProfileFilePath)));
            File.WriteAllLines(ProfileFilePath, MeltazoControl.FeatureIDList.Select(AID => AID + "=" + CurrentHWProfile.FeatureList[(int)AID]));
            RaiseStatusChanged(MeltazoHWProfileStatusID.ProfileDetailChanged);
        }

        /// <summary>
        /// With unsaved changes (bModified) the control goes back to the saved values, without
        /// them to the defaults, every feature off.
        /// </summary>
        public void ResetCurrentHWProfile(bool bModified)
        {
            foreach (MeltazoControlID AID in MeltazoControl.FeatureIDList)
                MalCtrl.SetFeature(AID, bModified && CurrentHWProfile.FeatureList[(int)AID]);
            RaiseStatusChanged(MeltazoHWProfileStatusID.ProfileDetailChanged);
        }

        private void OnMeltazoFeatureChanged(object sender, MeltazoGroupID AGroupID, MeltazoControlID AID)
        {
            RaiseStatusChanged(MeltazoHWProfileStatusID.MeltazoFeatureChanged);
        }

        private void RaiseStatusChanged(MeltazoHWProfileStatusID AID)
        {
            if (MeltazoHWProfileStatusChanged != null) MeltazoHWProfileStatusChanged(this, AID, true);
        }
    }
}
