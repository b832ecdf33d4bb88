using System;
using System.Runtime.InteropServices;

namespace PlayWavFile
{
    /// <summary>
    /// Holds winmm bindings for wave playback: PlaySound for a file, alias or memory image, and
    /// mciSendString as a second path driven by text commands.
    /// </summary>
    class PlaybackAudio
    {
        /// <summary>
        /// The parameters of the sound being played can be specified by setting the 
        /// fdwSound (=flags) parameter, and also a combination of the sounds names 
        /// specified in the flags (ultimately, its just playing a well known sound) 
        /// using a bitwise OR operator. 
        /// 
        /// Here are some more flags (taken from MSDN):
        /// SND_ASYNC        :Play the sound asynchronously.The PlaySound 
        ///                   function returns immediately after beginning the 
        ///                   sound. To terminate an asynchronously played 
        ///                   waveform sound, call PlaySound with pszSound set 
        ///                   to NULL.
        ///SND_LOOP          :Play the sound repeatedly; the SND_ASYNC flag 
        ///                   must also be set. Use the PlaySound(NULL, 0, 0)
        ///                   function to end the sound.
        ///SND_NOSTOP        :Do not interrupt playback of a sound event that 
        ///                   is already playing. If this bit is clear and a 
        ///                   sound event is already playing, the PlaySound 
        ///                   function returns immediately without playing the 
        ///                   new sound event.
        ///SND_SYNC          :Play the sound synchronously; the function 
        ///                   returns only after the sound event completes. 
        ///                   This is the default value.
        ///</summary>
        [DllImport("winmm.dll", EntryPoint = "PlaySound", SetLastError = true)]
        public static extern bool PlaySound(String pszSound, IntPtr hMod, SoundFlags sf);

        /// <summary>
        /// Flags are combined with a bitwise OR and passed as the third PlaySound argument.
        /// SND_SYNC is zero, so it only means the absence of SND_ASYNC and cannot be tested with
        /// HasFlag.
        /// </summary>
        [Flags]
        public enum SoundFlags : int
        {
            /// <summary>
            /// Zero is the default, so a call passing no flags blocks until the sound ends.
            /// </summary>
            SND_SYNC = 0x0000,  /* play synchronously (default) */
            /// <summary>
            /// PlaySound returns right after starting. The sound keeps playing until another
            /// PlaySound call, or one with a null name, stops it.
            /// </summary>
            SND_ASYNC = 0x0001,  /* play asynchronously */
            /// <summary>
            /// Without this flag a missing sound falls back to the system default sound instead of
            /// staying silent.
            /// </summary>
            SND_NODEFAULT = 0x0002,  /* silence (!default) if sound not found */
            /// <summary>
            /// With this flag the name argument must point to a whole wave image in memory, so a
            /// string marshalled from a path no longer fits.
            /// </summary>
            SND_MEMORY = 0x0004,  /* pszSound points to a memory file */
            /// <summary>
            /// Only valid together with SND_ASYNC. Without it the call would block forever.
            /// </summary>
            SND_LOOP = 0x0008,  /* loop the sound until next sndPlaySound */
            SND_NOSTOP = 0x0010,  /* don"t stop any currently playing sound */
            SND_NOWAIT = 0x00002000, /* don"t wait if the driver is busy */
            SND_ALIAS = 0x00010000, /* name is a registry alias */
            /// <summary>
            /// This value shares its high bits with SND_ALIAS, so a mask test for SND_ALIAS also
            /// matches SND_ALIAS_ID.
            /// </summary>
            SND_ALIAS_ID = 0x00110000, /* alias is a predefined ID */
            /// <summary>
            /// Use this flag when passing a path, so the name is not looked up as an alias first.
            /// </summary>
            SND_FILENAME = 0x00020000, /* name is file name */
            /// <summary>
            /// This value includes the SND_MEMORY bit, so a mask test for SND_MEMORY is also true
            /// for resource names.
            /// </summary>
            SND_RESOURCE = 0x00040004  /* name is resource name or atom */
        }

        #region alt. playback using mci commands
        // play audio using mmsystem
        [DllImport("winmm.dll", EntryPoint = "mciSendString")]
        private static extern int mciSendString(string lpstrCommand, string lpstrReturnString, int returnLength, int hwndCallBack);
        #endregion
    }
}
