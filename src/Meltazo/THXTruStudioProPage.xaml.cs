namespace Meltazo
{
    /// <summary>
    /// The SBX Pro Studio tab of MultiplePage: one CheckBox per SBX effect.
    /// </summary>
    public partial class THXTruStudioProPage : MeltazoFeaturePage
    {
        public THXTruStudioProPage(MeltazoControl ACtrl) : base(ACtrl)
        {
            InitializeComponent();
        }
    }
}
