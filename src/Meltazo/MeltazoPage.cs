using System.Windows.Controls;

namespace Meltazo
{
    /// <summary>
    /// Called by a page that asks its host to close it.
    /// </summary>
    public delegate void MeltazoPageChangedNotify();

    /// <summary>
    /// The root of Meltazo's pages. The host calls ResetPage when the device changes and
    /// UpdateFeature when a feature changes on MeltazoControl; with AUpdateNow false a page updates
    /// on its next Loaded instead.
    /// </summary>
    public class MeltazoPage : Page
    {
        public virtual void ResetPage(bool AUpdateNow)
        {
        }

        public virtual void UpdateFeature(MeltazoGroupID AGroupID, MeltazoControlID AID, bool AUpdateNow)
        {
        }
    }
}
