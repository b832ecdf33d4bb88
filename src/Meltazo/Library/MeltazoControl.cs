using System;

namespace Meltazo
{
    /// <summary>
    /// The feature groups, each shown as a tab of MultiplePage.
    /// </summary>
    public enum MeltazoGroupID
    {
        SBXProStudio,
        Equalizer
    }

    /// <summary>
    /// The features: the SBX effects in the order of MiniviewTHXSetting, then the equalizer.
    /// </summary>
    public enum MeltazoControlID
    {
        Surround,
        Crystalizer,
        Bass,
        SmartVolume,
        DialogPlus,
        Equalizer
    }

    public delegate void MeltazoFeatureChangedEventHandler(object sender, MeltazoGroupID AGroupID, MeltazoControlID AID);

    /// <summary>
    /// Keeps each feature's on or off state, every feature off at first, and raises
    /// MeltazoFeatureChanged with the feature's group and id when a value changes.
    /// </summary>
    public class MeltazoControl
    {
        public static readonly MeltazoControlID[] FeatureIDList = (MeltazoControlID[])Enum.GetValues(typeof(MeltazoControlID));
        private readonly bool[] FeatureList = new bool[FeatureIDList.Length];

        public event MeltazoFeatureChangedEventHandler MeltazoFeatureChanged;

        public bool GetFeature(MeltazoControlID AID)
        {
            return FeatureList[(int)AID];
        }

        public void SetFeature(MeltazoControlID AID, bool bEnabled)
        {
            if (FeatureList[(int)AID] == bEnabled)
                return;
            FeatureList[(int)AID] = bEnabled;
            MeltazoGroupID AGroupID = AID == MeltazoControlID.Equalizer ? MeltazoGroupID.Equalizer : MeltazoGroupID.SBXProStudio;
            if (MeltazoFeatureChanged != null) MeltazoFeatureChanged(this, AGroupID, AID);
        }
    }
}
