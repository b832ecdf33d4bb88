namespace Meltazo
{
    /// <summary>
    /// The Equalizer tab of MultiplePage: one CheckBox for the equalizer.
    /// </summary>
    public partial class EqualizerPage : MeltazoFeaturePage
    {
        public EqualizerPage(MeltazoControl ACtrl) : base(ACtrl)
        {
            InitializeComponent();
        }
    }
}
