using System.Diagnostics;

namespace Meltazo
{
    public static class Util
    {
        /// <summary>
        /// Writes a line of debug output.
        /// </summary>
        public static void PrintDebug(string AMessage)
        {
            Debug.WriteLine(AMessage);
        }
    }
}
