using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Meltazo
{
    /// <summary>
    /// A page whose content is a panel of CheckBoxes, each with its MeltazoControlID as Tag. A click
    /// sets that feature on the control; ResetPage and UpdateFeature read the control's values
    /// again, at once when AUpdateNow is true, otherwise on the next Loaded, as ProductPage does.
    /// </summary>
    public class MeltazoFeaturePage : MeltazoPage
    {
        private readonly MeltazoControl MalCtrl;
        private bool bFirstLaunch = true;

        public MeltazoFeaturePage(MeltazoControl ACtrl)
        {
            MalCtrl = ACtrl;
            Loaded += FeaturePg_Loaded;
            AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(OnFeatureClick));
        }

        public override void ResetPage(bool AUpdateNow)
        {
            if (AUpdateNow)
            {
                bFirstLaunch = false;
                InitializePage();
            }
            else
                bFirstLaunch = true;
        }

        public override void UpdateFeature(MeltazoGroupID AGroupID, MeltazoControlID AID, bool AUpdateNow)
        {
            ResetPage(AUpdateNow);
        }

        private void FeaturePg_Loaded(object sender, RoutedEventArgs e)
        {
            if (bFirstLaunch)
            {
                bFirstLaunch = false;
                InitializePage();
            }
        }

        private void InitializePage()
        {
            foreach (UIElement AChild in ((Panel)Content).Children)
            {
                CheckBox chkFeature = AChild as CheckBox;
                if (chkFeature != null && chkFeature.Tag is MeltazoControlID)
                    chkFeature.IsChecked = MalCtrl.GetFeature((MeltazoControlID)chkFeature.Tag);
            }
        }

        private void OnFeatureClick(object sender, RoutedEventArgs e)
        {
            CheckBox chkFeature = e.OriginalSource as CheckBox;
            if (chkFeature != null && chkFeature.Tag is MeltazoControlID)
                MalCtrl.SetFeature((MeltazoControlID)chkFeature.Tag, chkFeature.IsChecked == true);
        }
    }
}
