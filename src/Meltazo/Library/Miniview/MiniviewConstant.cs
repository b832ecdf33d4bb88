/*
 * Declares enums naming miniview features, sound settings and speaker types, plus one double
 * constant; nothing here holds state or runs code.
 */
using System;

namespace Meltazo.Library.Miniview
{
    public enum MiniviewFeaturesId
    {
        THX,
        MicSetting,
        Profile
    }
    public enum MiniviewTHXSetting
    {
        Surround,
        Crystalizer,
        Bass,
        SmartVolume,
        DialogPlus, 
    }

    public class ApolloEightConstant
    {
        /// <summary>
        /// As a const, this value is compiled into its callers, so changing it means rebuilding
        /// them.
        /// </summary>
        public const Double EQdbByApolloEight = 4.0;

    }

    public enum ApolloEightSpeakerType
    {
        Headphones,
        BuiltInSpeakers,
        ExternalSpeakers,
        Default
    }
}
