/*
 * A WPF page that shows a device image looked up from the audio library's hardware ID, loaded on
 * first display or on a reset.
 */
using System.Windows;
using Modem;

namespace Meltazo
{
	/// <summary>
	/// Interaction logic for ProductPage.xaml
	/// </summary>

	public partial class ProductPage : MeltazoPage
	{
		private CTAudioLibrary AudioLibrary;
		/// <summary>
		/// Stays true until the next Loaded event or an immediate reset loads the image.
		/// </summary>
		private bool bFirstLaunch = true;

		public ProductPage(CTAudioLibrary AudioLib)
		{
			InitializeComponent();
			AudioLibrary = AudioLib;
		}

		/// <summary>
		/// When AUpdateNow is false, the reload waits: setting the flag again makes the next Loaded
		/// event reload the image.
		/// </summary>
		public override void ResetPage(bool AUpdateNow)
		{
			if (AUpdateNow)
			{
				this.bFirstLaunch = false;
				this.InitializePage();
			}
			else
				bFirstLaunch = true;
		}

		private void InitializePage()
		{
			this.InitializeControls();
		}

		private void InitializeControls()
		{
			this.InitializeProductImage(this.AudioLibrary.HardwareID);
		}

		private void ProductPg_Loaded(object sender, RoutedEventArgs e)
		{
			if (this.bFirstLaunch)
			{
				this.bFirstLaunch = false;
				this.InitializePage();
			}
		}


        private void InitializeProductImage(string AHardwareID)
		{
			this.imgProductDevice.Source = ProductInfo.GetDeviceImageSource(AHardwareID);
		}

	}
}
