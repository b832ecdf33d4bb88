/*
 * Hosts two child pages in lazily filled frames, animates between them, and keeps the profile
 * reset and save buttons in step with the hardware profile manager's events. ResetPage and
 * UpdateFeature forward to each child page already created, passing the update-now flag only to
 * the one on screen. bFirstLaunch holds back initialization until the page loads or is reset with
 * an immediate update. bUpdateHWProfileUI records profile changes that arrived while updates were
 * deferred, so the next Loaded can apply them. Switching pages takes two stages:
 * AnimateToMalcomPage starts HideMainFrameStoryboard, and that storyboard's Completed handler
 * shows the new frame and starts ZoomFadeStoryboard.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Meltazo
{
    /// <summary>
    /// MultiplePage.xaml 的交互逻辑
    /// </summary>
    public partial class MultiplePage : MeltazoPage
    {
        /// <summary>
        /// The enum values double as indexes into MeltazoFramePageList, so they must stay 0 and 1
        /// to match the array slots.
        /// </summary>
        private enum MultiplePageIndex
        {
            SBXProStudio = 0,
            Equalizer
        }
        /// <summary>
        /// While true, UpdateFeature does nothing and the next Loaded runs InitializePage.
        /// </summary>
        private bool bFirstLaunch = true;
        /// <summary>
        /// Set when a profile change arrives with a deferred update. It is applied and cleared by
        /// UpdateHWProfileControls on the next Loaded.
        /// </summary>
        private bool bUpdateHWProfileUI = false;

        private MeltazoControl MalCtrl = null;
        private MeltazoHWProfile HWProfileMgr = null;
        private MeltazoPageChangedNotify HWProfilePageChangeHandler;
        private Frame[] MeltazoFramePageList = null;
        private Frame CurrentFrame = null;
        /// <summary>
        /// Starts as SBXProStudio (0) before any page is selected.
        /// </summary>
        private MultiplePageIndex CurrentIndex;

        public MultiplePage(MeltazoControl ACtrl, MeltazoHWProfile AHWProfileMgr, MeltazoPageChangedNotify ANotifyProc)
        {
            InitializeComponent();
            MalCtrl = ACtrl;
            HWProfileMgr = AHWProfileMgr;
            HWProfileMgr.MeltazoHWProfileStatusChanged += OnMeltazoHWProfileStatusChanged;
            HWProfilePageChangeHandler += ANotifyProc;

            // The size must equal the enum's member count. A new enum value also needs its own
            // branch in GetMeltazoFramePage.
            MeltazoFramePageList = new Frame[2]; // TotalPageCount
            MeltazoFramePageList[(int)MultiplePageIndex.SBXProStudio] = new Frame();
            MeltazoFramePageList[(int)MultiplePageIndex.Equalizer] = new Frame();
        }
        #region MeltazoPage
        public override void ResetPage(bool AUpdateNow)
        {
            // Only frames whose content exists are reset. For example, with CurrentIndex Equalizer
            // and AUpdateNow true, slot 0 gets false and slot 1 gets true.
            for (int icnt = 0; icnt < MeltazoFramePageList.Length; icnt++)
                if (MeltazoFramePageList[icnt].Content != null && MeltazoFramePageList[icnt].Content is MeltazoPage)
                    ((MeltazoPage)MeltazoFramePageList[icnt].Content).ResetPage(AUpdateNow && (int)CurrentIndex == icnt);
            // Without an immediate update, bFirstLaunch goes back to true, so the next Loaded
            // re-initializes the page.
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
            // Feature updates are dropped while initialization is pending. The later
            // InitializePage, or the children's own reset, is what refreshes the view.
            if (bFirstLaunch)
            {
                Util.PrintDebug("MultiplePage: Do not need to update");
            }
            else
            {
                for (int icnt = 0; icnt < MeltazoFramePageList.Length; icnt++)
                    if (MeltazoFramePageList[icnt].Content != null && MeltazoFramePageList[icnt].Content is MeltazoPage)
                        ((MeltazoPage)MeltazoFramePageList[icnt].Content).UpdateFeature(AGroupID, AID, AUpdateNow && (int)CurrentIndex == icnt);
            }
        }
        #endregion
        
        private void MultiplePg_Loaded(object sender, RoutedEventArgs e)
        {
            if (bFirstLaunch)
            {
                bFirstLaunch = false;
                InitializePage();
            }
            else
            {
                if (bUpdateHWProfileUI)
                    UpdateHWProfileControls();
            }
            // Each load returns to the studio page without animation. Checking btnSBX raises
            // btnSBX_Checked, but CurrentIndex already matches, so no animation starts.
            SelectMalcomPage(MultiplePageIndex.SBXProStudio);
            btnSBX.IsChecked = true;
        }

        private void InitializePage()
        {
            UpdateHWProfileControls();
        }
        private void UpdateHWProfileControls()
        {
            // Cleared first because this full refresh covers any pending change.
            bUpdateHWProfileUI = false;
            UpdateHWProfileControlsFromProfileDetail();
            UpdateHWProfileControlsFromProfileInfo();
        }
        private void UpdateHWProfileControlsFromProfileDetail()
        {
            HWProfileObject AObj = HWProfileMgr.CurrentHWProfile;
            if (AObj != null)
            {
                // Save is enabled only when a customizable profile has unsaved modifications.
                btnProfileSave.IsEnabled = AObj.IsCustomizable && HWProfileMgr.IfCurrentProfileModified();
            }
            else
            {
                btnProfileSave.IsEnabled = false;
            }
        }
        private void UpdateHWProfileControlsFromProfileInfo()
        {
            HWProfileObject AObj = HWProfileMgr.CurrentHWProfile;
            if (AObj != null)
            {
                btnProfileReset.IsEnabled = true;
            }
            else
            {
                btnProfileReset.IsEnabled = false;
            }
        }
        private void OnMeltazoHWProfileStatusChanged(Object Sender, MeltazoHWProfileStatusID AID, Boolean AUpdateProfileDetailNow)
        {
            switch (AID)
            {
                // Name and avatar changes do not affect either button.
                case MeltazoHWProfileStatusID.ProfileNameChanged:
                case MeltazoHWProfileStatusID.ProfileAvatarChanged:
                    break;
                case MeltazoHWProfileStatusID.ProfileDetailChanged:
                    UpdateHWProfileControlsFromProfileDetail();
                    break;
                case MeltazoHWProfileStatusID.ProfileInfoChanged:
                    UpdateHWProfileControlsFromProfileInfo();
                    break;
                // A selection change refreshes both buttons now, or marks them for refresh on the
                // next Loaded.
                case MeltazoHWProfileStatusID.ProfileSelectedChanged:
                    if (AUpdateProfileDetailNow) UpdateHWProfileControls(); else bUpdateHWProfileUI = true;
                    break;
                case MeltazoHWProfileStatusID.MeltazoFeatureChanged:
                    if (AUpdateProfileDetailNow) UpdateHWProfileControlsFromProfileDetail(); else bUpdateHWProfileUI = true;
                    break;
            }
        }

        private void SelectMalcomPage(MultiplePageIndex AIndex)
        {
            // Clearing the grid first means only the chosen frame is ever its child.
            gridPage.Children.Clear();
            CurrentFrame = GetMeltazoFramePage(AIndex);
            CurrentIndex = AIndex;
            gridPage.Children.Add(CurrentFrame);
        }
        private void AnimateToMalcomPage(MultiplePageIndex AIndex)
        {
            // The outgoing frame is painted into gridTransition as a brush, so its picture stays
            // visible after the frame itself is removed.
            gridTransition.Background = new VisualBrush(CurrentFrame);
            gridPage.Children.Clear();
            CurrentFrame = GetMeltazoFramePage(AIndex);
            CurrentIndex = AIndex;
            Storyboard HideMainFrameStoryboard = (Storyboard)Resources["HideMainFrameStoryboard"];
            // The new frame is not added here; HideMainFrameStoryboard_Completed adds it when the
            // storyboard ends.
            HideMainFrameStoryboard.Begin(this);
        }
        /// <summary>
        /// Child pages are created on first request and reused afterwards. Any other index returns
        /// null.
        /// </summary>
        private Frame GetMeltazoFramePage(MultiplePageIndex APageIndex)
        {
            if (APageIndex == MultiplePageIndex.SBXProStudio)
            {
                if (MeltazoFramePageList[(int)APageIndex].Content == null)
                    MeltazoFramePageList[(int)APageIndex].Content = new THXTruStudioProPage(MalCtrl);
                return MeltazoFramePageList[(int)APageIndex];
            }
            else if (APageIndex == MultiplePageIndex.Equalizer)
            {
                if (MeltazoFramePageList[(int)APageIndex].Content == null)
                    MeltazoFramePageList[(int)APageIndex].Content = new EqualizerPage(MalCtrl);
                return MeltazoFramePageList[(int)APageIndex];
            }
            else
                return null;
        }

        private void btnSBX_Checked(object sender, RoutedEventArgs e)
        {
            // This guard stops the animation from restarting when the button is checked for the
            // page already shown.
            if (CurrentIndex != MultiplePageIndex.SBXProStudio)
                AnimateToMalcomPage(MultiplePageIndex.SBXProStudio);
        }
        private void btnEqualizer_Checked(object sender, RoutedEventArgs e)
        {
            if (CurrentIndex != MultiplePageIndex.Equalizer)
                AnimateToMalcomPage(MultiplePageIndex.Equalizer);
            
        }

        private void ZoomFadeStoryboard_Completed(object sender, EventArgs e)
        {
        }
        private void HideMainFrameStoryboard_Completed(object sender, EventArgs e)
        {
            // Adds the frame that AnimateToMalcomPage chose, then plays the entry animation.
            gridPage.Children.Add(CurrentFrame);
            Storyboard ZoomFadeStoryboard = (Storyboard)Resources["ZoomFadeStoryboard"];
            ZoomFadeStoryboard.Begin(this);
        }
        private void btnProfileReset_Click(object sender, RoutedEventArgs e)
        {
            if (HWProfileMgr != null)
            {
                // Reset is disabled while the call runs. The current Save state is passed along,
                // telling the manager whether unsaved modifications existed.
                btnProfileReset.IsEnabled = false;
                HWProfileMgr.ResetCurrentHWProfile(btnProfileSave.IsEnabled);
                btnProfileReset.IsEnabled = true;
            }
        }
        private void btnProfileSave_Click(object sender, RoutedEventArgs e)
        {
            if (HWProfileMgr != null)
            {
                HWProfileMgr.SaveCurrentHWProfile();
            }
        }
        private void btnProfileClose_Click(object sender, RoutedEventArgs e)
        {
            // Tells the owner, through the handler given to the constructor, that the page should
            // close.
            if (HWProfilePageChangeHandler != null) HWProfilePageChangeHandler();
        }
    }
}
