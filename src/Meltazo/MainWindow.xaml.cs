using System;
using System.IO;
using System.Windows;
using Modem;

namespace Meltazo
{
    /// <summary>
    /// Makes the device layer's library, the feature control and the hardware profile, shows
    /// ProductPage and MultiplePage side by side and passes them each change.
    /// </summary>
    public partial class MainWindow : Window
    {
        private readonly CTAudioLibrary AudioLibrary;
        private readonly MeltazoControl MalCtrl;
        private readonly MeltazoHWProfile HWProfileMgr;
        private readonly MeltazoPage[] MeltazoPageList;

        public MainWindow()
        {
            InitializeComponent();
            AudioLibrary = new CTAudioLibrary();
            MalCtrl = new MeltazoControl();
            HWProfileMgr = new MeltazoHWProfile(MalCtrl, Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Meltazo", "HWProfile.txt"));
            MeltazoPageList = new MeltazoPage[] { new ProductPage(AudioLibrary), new MultiplePage(MalCtrl, HWProfileMgr, Close) };
            frmProduct.Content = MeltazoPageList[0];
            frmMultiple.Content = MeltazoPageList[1];
            MalCtrl.MeltazoFeatureChanged += OnMeltazoFeatureChanged;
            AudioLibrary.DeviceChanged += OnAudioDeviceChanged;
        }

        private void OnMeltazoFeatureChanged(object sender, MeltazoGroupID AGroupID, MeltazoControlID AID)
        {
            foreach (MeltazoPage APage in MeltazoPageList)
                APage.UpdateFeature(AGroupID, AID, true);
        }

        private void OnAudioDeviceChanged(object sender, EventArgs e)
        {
            // The device manager calls back on its own thread.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                foreach (MeltazoPage APage in MeltazoPageList)
                    APage.ResetPage(true);
            }));
        }
    }
}
