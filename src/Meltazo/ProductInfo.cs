using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Resources;

namespace Meltazo
{
    /// <summary>
    /// The device pictures that the app holds as resources: Images/ with the hardware ID as the
    /// name, each character other than a letter or digit made '_', and Images/DefaultDevice.png
    /// for a device without a picture of its own.
    /// </summary>
    public static class ProductInfo
    {
        private const string DefaultDeviceImage = "Images/DefaultDevice.png";

        public static ImageSource GetDeviceImageSource(string AHardwareID)
        {
            StreamResourceInfo AImage = null;
            try
            {
                AImage = Application.GetResourceStream(new Uri("Images/" + Regex.Replace(AHardwareID, "[^A-Za-z0-9]", "_") + ".png", UriKind.Relative));
            }
            catch (IOException)
            {
            }
            if (AImage == null)
                AImage = Application.GetResourceStream(new Uri(DefaultDeviceImage, UriKind.Relative));
            return BitmapFrame.Create(AImage.Stream, BitmapCreateOptions.None, BitmapCacheOption.OnLoad);
        }
    }
}
