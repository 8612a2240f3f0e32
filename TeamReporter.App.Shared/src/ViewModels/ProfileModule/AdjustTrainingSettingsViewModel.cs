/*
 * Runs the training settings screen. It holds one GuidelineSettinsViewModel for each of the Adult,
 * Child and Baby guidelines, plus one depth unit shared by all three. The constructor sets up the
 * commands and then calls InitializeGuidelines, which reads the stored depth unit from
 * SettingsManager, builds the three child view models with the same limits, initializes them and
 * collects them into SettingsViewModels. CurrentPage and CurrentGuideline are kept in step:
 * setting the page casts it to a guideline, and selecting a guideline sets the page. Saving and
 * resetting both end in SaveGuidelinesSettings, which writes the depth unit and then saves each
 * child view model in turn.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Autofac;
using Zalrevel.Events.Models.Enums;
using InteractionType = Zalrevel.Events.Models.Enums.InteractionType;
using MvvmHelpers.Commands;
using TeamReporter.App.Shared.AOP.Attributes;
using TeamReporter.App.Shared.Constants;
using TeamReporter.App.Shared.Localization.ProfileModule;
using TeamReporter.App.Shared.Localization.TrainingSettingsModule;
using TeamReporter.App.Shared.Models.Common;
using TeamReporter.App.Shared.Services;

namespace TeamReporter.App.Shared.ViewModels.ProfileModule
{
    public class AdjustTrainingSettingsViewModel : BaseViewModel
    {
        private readonly IAlertDialogService alertDialogService;
        private int currentPage;
        private DepthUnits depthUnits;
        private Guideline currentGuideline;
        private GuidelineSettinsViewModel adultSettingsViewModel;
        private GuidelineSettinsViewModel childSettingsViewModel;
        private GuidelineSettinsViewModel babySettingsViewModel;
        private List<GuidelineSettinsViewModel> settingsViewModels;
        private ICommand selectGuidelineCommand;
        private ICommand resetSettingsCommand;
        private ICommand saveSettingsCommand;
        /// <summary>
        /// Set before the constructor body runs, so InitializeGuidelines can read from it.
        /// Assigning a different manager later only raises a change notification and does not
        /// reload the child view models.
        /// </summary>
        private UserSettingsStorageManager settingsManager = UserSettingsStorageManager.Current;

        public Guideline CurrentGuideline
        {
            get { return currentGuideline; }

            set
            {
                if (currentGuideline == value) return;

                currentGuideline = value;
                OnPropertyChanged();
            }
        }

        public GuidelineSettinsViewModel AdultSettingsViewModel
        {
            get { return adultSettingsViewModel; }

            set
            {
                if (Equals(adultSettingsViewModel, value)) return;

                adultSettingsViewModel = value;
                OnPropertyChanged();
            }
        }

        public GuidelineSettinsViewModel ChildSettingsViewModel
        {
            get { return childSettingsViewModel; }

            set
            {
                if (Equals(childSettingsViewModel, value)) return;

                childSettingsViewModel = value;
                OnPropertyChanged();
            }
        }

        public GuidelineSettinsViewModel BabySettingsViewModel
        {
            get { return babySettingsViewModel; }

            set
            {
                if (Equals(babySettingsViewModel, value)) return;

                babySettingsViewModel = value;
                OnPropertyChanged();
            }
        }

        public List<GuidelineSettinsViewModel> SettingsViewModels
        {
            get { return settingsViewModels; }

            set
            {
                if (Equals(settingsViewModels, value)) return;

                settingsViewModels = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Each change is pushed to all three child view models, so this value may only change
        /// after InitializeGuidelines has created them.
        /// </summary>
        public DepthUnits SelectedDepthUnits
        {
            get { return depthUnits; }

            set
            {
                if (depthUnits == value) return;

                depthUnits = value;
                OnPropertyChanged();
                AdultSettingsViewModel.DepthUnits = value;
                ChildSettingsViewModel.DepthUnits = value;
                BabySettingsViewModel.DepthUnits = value;
            }
        }

        public ICommand SelectGuidelineCommand
        {
            get { return selectGuidelineCommand; }

            set
            {
                if (Equals(selectGuidelineCommand, value)) return;

                selectGuidelineCommand = value;
                OnPropertyChanged();
            }
        }

        public ICommand ResetSettingsCommand
        {
            get { return resetSettingsCommand; }

            set
            {
                if (Equals(resetSettingsCommand, value)) return;

                resetSettingsCommand = value;
                OnPropertyChanged();
            }
        }

        public ICommand SaveSettingsCommand
        {
            get { return saveSettingsCommand; }

            set
            {
                if (Equals(saveSettingsCommand, value)) return;

                saveSettingsCommand = value;
                OnPropertyChanged();
            }
        }

        public UserSettingsStorageManager SettingsManager
        {
            get { return settingsManager; }

            set
            {
                if (Equals(settingsManager, value)) return;

                settingsManager = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The page index is cast directly to Guideline, so page 1 selects whichever Guideline has
        /// the numeric value 1. CurrentPage raises its own notification before CurrentGuideline is
        /// updated.
        /// </summary>
        public int CurrentPage
        {
            get { return currentPage; }

            set
            {
                if (currentPage == value) return;

                currentPage = value;
                OnPropertyChanged();
                CurrentGuideline = (Guideline)currentPage;
            }
        }

        #region Constructors

        public AdjustTrainingSettingsViewModel()
        {
            alertDialogService = App.Container.Resolve<IAlertDialogService>();
            SelectGuidelineCommand = new Command(OnSelectGuideline);
            ResetSettingsCommand = new AsyncCommand(OnResetSettings);
            SaveSettingsCommand = new AsyncCommand(OnSaveSettings);
            // currentPage already holds 0, so this assignment stops at the equality check and
            // changes nothing. CurrentGuideline keeps its default value until a page or guideline
            // is chosen.
            CurrentPage = 0;
            Title = ProfileResource.SettingsLabel;
            InitializeGuidelines();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Accepts any command parameter whose ToString names a Guideline. For example, "Child"
        /// sets CurrentGuideline to Child and CurrentPage to (int)Guideline.Child, and the page
        /// setter then casts back to the same guideline, which changes nothing. A parameter that
        /// does not parse leaves the guideline as it is and only realigns the page with it.
        /// </summary>
        private void OnSelectGuideline(object obj)
        {
            if (Enum.TryParse(obj.ToString(), out Guideline guideline))
            {
                CurrentGuideline = guideline;
            }

            CurrentPage = (int)CurrentGuideline;

            // Logs the guideline in effect after the selection, which is the previous one when
            // parsing failed.
            AnalyticProvider.TrackEvent(
                nameof(AdjustTrainingSettingsViewModel),
                InteractionType.Press,
                "Select Guideline Button",
                EventType.UserInteraction,
                CurrentGuideline.ToString());
        }

        /// <summary>
        /// Restores defaults in memory and then persists them at once, so a reset is always saved.
        /// Analytics and the toast run only if every save completes, while IsBusy is cleared either
        /// way.
        /// </summary>
        [AsyncErrorHandler]
        private async Task OnResetSettings()
        {
            try
            {
                IsBusy = true;
                ResetSettings();
                await SaveGuidelinesSettings();

                AnalyticProvider.TrackEvent(
                    nameof(AdjustTrainingSettingsViewModel),
                    InteractionType.Press,
                    "Reset Button",
                    EventType.UserInteraction);

                alertDialogService.Toast(TrainingSettingsResource.SettingsHasRestoredToDefault);
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Persists whatever the depth unit and the three child view models currently hold. As with
        /// reset, the analytics event and the toast are skipped if any save throws.
        /// </summary>
        [AsyncErrorHandler]
        private async Task OnSaveSettings()
        {
            try
            {
                IsBusy = true;
                await SaveGuidelinesSettings();

                AnalyticProvider.TrackEvent(
                    nameof(AdjustTrainingSettingsViewModel),
                    InteractionType.Press,
                    "Save Button",
                    EventType.UserInteraction);

                alertDialogService.Toast(TrainingSettingsResource.ChangesHasApplied);
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Builds new child view models every time it is called, replacing any previous ones and
        /// the SettingsViewModels list.
        /// </summary>
        private void InitializeGuidelines(bool isDefault = false)
        {
            // TryParse writes straight into the depthUnits field, with Millimeters passed to
            // GetSetting as the fallback value. A stored string that does not parse leaves the
            // field at the enum's default value.
            Enum.TryParse(
                SettingsManager.GetSetting(ManikinSettingsConstants.DepthUnits ?? "", DepthUnits.Millimeters.ToString()),
                out depthUnits);
            // The field already holds the parsed value, so the setter's equality check returns at
            // once. No change notification is raised and nothing is pushed to the child view
            // models, which do not exist yet at this point.
            SelectedDepthUnits = depthUnits;

            // All three guidelines start with identical bounds, in the depth unit just read: depth
            // from MinimumValueForDetection to 70, and volume from MinimumValueForDetection to
            // 800.
            AdultSettingsViewModel = new GuidelineSettinsViewModel
            {
                MaxDepth = 70,
                MinDepth = ManikinSettingsConstants.MinimumValueForDetection,
                MaxVolume = 800,
                MinVolume = ManikinSettingsConstants.MinimumValueForDetection,
                Guideline = Guideline.Adult,
                DepthUnits = SelectedDepthUnits
            };

            ChildSettingsViewModel = new GuidelineSettinsViewModel
            {
                MaxDepth = 70,
                MinDepth = ManikinSettingsConstants.MinimumValueForDetection,
                MaxVolume = 800,
                MinVolume = ManikinSettingsConstants.MinimumValueForDetection,
                Guideline = Guideline.Child,
                DepthUnits = SelectedDepthUnits
            };

            BabySettingsViewModel = new GuidelineSettinsViewModel
            {
                MaxDepth = 70,
                MinDepth = ManikinSettingsConstants.MinimumValueForDetection,
                MaxVolume = 800,
                MinVolume = ManikinSettingsConstants.MinimumValueForDetection,
                Guideline = Guideline.Baby,
                DepthUnits = SelectedDepthUnits
            };

            // Initialize is called only after each object's bounds, guideline and unit have been
            // set by its initializer.
            AdultSettingsViewModel.Initialize();
            ChildSettingsViewModel.Initialize();
            BabySettingsViewModel.Initialize();

            // The list holds the same three instances as the individual properties, in the order
            // Adult, Child, Baby.
            SettingsViewModels = new List<GuidelineSettinsViewModel>
            {
                AdultSettingsViewModel,
                ChildSettingsViewModel,
                BabySettingsViewModel
            };
        }

        /// <summary>
        /// Changes only the in-memory values. Callers must save afterwards to persist them.
        /// </summary>
        private void ResetSettings()
        {
            AdultSettingsViewModel.SetDefaultSettings();
            ChildSettingsViewModel.SetDefaultSettings();
            BabySettingsViewModel.SetDefaultSettings();
        }

        /// <summary>
        /// The depth unit is written first, and then each guideline is saved one after another. If
        /// one save throws, the later saves are not attempted, but the depth unit has already been
        /// stored.
        /// </summary>
        [AsyncErrorHandler]
        private async Task SaveGuidelinesSettings()
        {
            SettingsManager.AddSetting(ManikinSettingsConstants.DepthUnits ?? "", SelectedDepthUnits.ToString());

            await AdultSettingsViewModel.Save();
            await ChildSettingsViewModel.Save();
            await BabySettingsViewModel.Save();
        }

        #endregion
    }
}
