/*
 * Drives a row of ECG rhythm buttons for a manikin with an AED skin. The buttons are ordered by a
 * stored use count. A chosen rhythm is written to the device through the AED link service, and the
 * running rhythm is then read back into SelectedRhytm. A tap switches the rhythm at once. A long
 * tap only queues it in AwaitingRhytm, and it is written when the session info reports
 * ShockDelivered. RhytmIsChanging is true while a switch is in progress, and session events reach
 * this view model only between InitializePropertyChanged and DisposePropertyChanged.
 */
namespace TeamReporter.App.Shared.ViewModels.RecordingSessionModule
{
    using System;
    using System.Linq;
    using System.Windows.Input;
    using Xamarin.Forms;
    using System.Collections.Generic;
    using Zalrevel.Events.Models.Enums;
    using InteractionType = Zalrevel.Events.Models.Enums.InteractionType;
    using Autofac;
    using Zalrevel.Ble.ServiceDefinitions;
    using Zalrevel.Ble.ServiceDefinitions.AedLink;
    using System.Threading.Tasks;
    using TeamReporter.App.Shared.Models.RecordingSessionModule;
    using TeamReporter.App.Shared.Services;
    using System.ComponentModel;
    using TeamReporter.App.Shared.AOP.Attributes;
    using TeamReporter.App.Shared.Helpers;
    using TeamReporter.App.Shared.Services.Interfaces;
    using TeamReporter.App.Shared.Extensions;
    using Microsoft.AppCenter.Crashes;

    public class AEDLinkViewModel : BaseViewModel
    {
        #region Fields
        private readonly IAedLinkService aedLinkService;
        private IEnumerable<ShockLinkButtonModel> itemsSource;
        private int selectedRhytm;
        /// <summary>
        /// A value of 0 is treated as "nothing queued": the tap, long-tap and shock paths all
        /// compare against 0 to decide what to do.
        /// </summary>
        private int awaitingRhytm;
        private bool rhytmIsChanging;
        #endregion

        #region Ctor

        public AEDLinkViewModel()
        {
            // Resolved from App.Container at construction, so the container must already be built
            // when this view model is created.
            aedLinkService = App.Container.Resolve<IAedLinkService>();

            // Without an AED skin, nothing is written to the device and ItemsSource stays null, so
            // the view has no buttons to show.
            if (ManikinManager.Current.HasAEDSkin)
            {
                // The rhythm starts as VF whenever this view model is built. The selected button
                // then follows the value read back from the device, not the value that was
                // requested. The read-back runs on the UI thread once the write has succeeded, and
                // a failure of either is reported.
                aedLinkService
                    .SetCurrentRhythm(ManikinManager.Current.Device, AedEcgRhythms.VentricularFibrillation)
                    .ContinueWith(async r =>
                    {
                        // Awaiting the write task first makes the read-back run only after the
                        // write has completed without error.
                        await r;
                        await UpdateEcgRhytm(await AedLinkServiceDefinition.EcgRhythm.ReadAsync(ManikinManager.Current.Device, false));
                    }, TaskScheduler.FromCurrentSynchronizationContext())
                    .Unwrap()
                    .Forget();

                // May return null or lack some rhythms; GetPriority turns either case into a
                // priority of 0.
                var data = UserManager.Current.RestoreShockLinkButtonData();

                var source = new List<ShockLinkButtonModel>
                {
                    new ShockLinkButtonModel
                    {
                        // The rhythm is kept as an int; the commands cast it back through byte to
                        // AedEcgRhythms, and because every value here comes from that enum, the
                        // round trip returns the same member.
                        Rhytm = (int)AedEcgRhythms.NormalSinusRhythm,
                        Text = "Sinus",
                        Priority = GetPriority((int)AedEcgRhythms.NormalSinusRhythm, data),
                        SelectedStateImageSource = EmbeddedResourceHelper.GetShocklinkImageSource("ic_sinus_enabled.png"),
                        DefaultStateImageSource = EmbeddedResourceHelper.GetShocklinkImageSource("ic_sinus.png"),
                        AwaitingStateImageSource = EmbeddedResourceHelper.GetShocklinkImageSource("ic_sinus_awaiting.png"),
                    },
                    new ShockLinkButtonModel
                    {
                        Rhytm = (int)AedEcgRhythms.VentricularFibrillation,
                        Text = "VF",
                        Priority = GetPriority((int)AedEcgRhythms.VentricularFibrillation, data),
                        SelectedStateImageSource = EmbeddedResourceHelper.GetShocklinkImageSource("ic_vf_enabled.png"),
                        DefaultStateImageSource = EmbeddedResourceHelper.GetShocklinkImageSource("ic_vf.png"),
                        AwaitingStateImageSource = EmbeddedResourceHelper.GetShocklinkImageSource("ic_vf_awaiting.png"),
                    },
                    new ShockLinkButtonModel
                    {
                        Rhytm = (int)AedEcgRhythms.FastVentricularTachycardia,
                        Text = "VT Fast",
                        Priority = GetPriority((int)AedEcgRhythms.FastVentricularTachycardia, data),
                        SelectedStateImageSource = EmbeddedResourceHelper.GetShocklinkImageSource("ic_vt_fast_enabled.png"),
                        DefaultStateImageSource = EmbeddedResourceHelper.GetShocklinkImageSource("ic_vt_fast.png"),
                        AwaitingStateImageSource = EmbeddedResourceHelper.GetShocklinkImageSource("ic_vt_fast_awaiting.png"),
                    },
                    new ShockLinkButtonModel
                    {
                        Rhytm = (int)AedEcgRhythms.SlowVentricularTachycardia,
                        Text = "VT Slow",
                        Priority = GetPriority((int)AedEcgRhythms.SlowVentricularTachycardia, data),
                        SelectedStateImageSource = EmbeddedResourceHelper.GetShocklinkImageSource("ic_vt_slow_enabled.png"),
                        DefaultStateImageSource = EmbeddedResourceHelper.GetShocklinkImageSource("ic_vt_slow.png"),
                        AwaitingStateImageSource = EmbeddedResourceHelper.GetShocklinkImageSource("ic_vt_slow_awaiting.png")
                            ,
                    },
                    new ShockLinkButtonModel
                    {
                        Rhytm = (int)AedEcgRhythms.Asystole,
                        Text = "Asystole",
                        Priority = GetPriority((int)AedEcgRhythms.Asystole, data),
                        SelectedStateImageSource = EmbeddedResourceHelper.GetShocklinkImageSource("ic_asystole_enabled.png"),
                        DefaultStateImageSource = EmbeddedResourceHelper.GetShocklinkImageSource("ic_asystole.png"),
                        AwaitingStateImageSource = EmbeddedResourceHelper.GetShocklinkImageSource("ic_asystole_awaiting.png"),
                    },
                    new ShockLinkButtonModel
                    {
                        Rhytm = (int)AedEcgRhythms.PeaMode,
                        Text = "PEA",
                        Priority = GetPriority((int)AedEcgRhythms.PeaMode, data),
                        SelectedStateImageSource = EmbeddedResourceHelper.GetShocklinkImageSource("ic_pea_enabled.png"),
                        DefaultStateImageSource = EmbeddedResourceHelper.GetShocklinkImageSource("ic_pea.png"),
                        AwaitingStateImageSource = EmbeddedResourceHelper.GetShocklinkImageSource("ic_pea_awaiting.png"),
                    },
                    new ShockLinkButtonModel
                    {
                        Rhytm = (int)AedEcgRhythms.Bradycardia,
                        Text = "Brady",
                        Priority = GetPriority((int)AedEcgRhythms.Bradycardia, data),
                        SelectedStateImageSource = EmbeddedResourceHelper.GetShocklinkImageSource("ic_brady_enabled.png"),
                        DefaultStateImageSource = EmbeddedResourceHelper.GetShocklinkImageSource("ic_brady.png"),
                        AwaitingStateImageSource = EmbeddedResourceHelper.GetShocklinkImageSource("ic_brady_awaiting.png"),
                    },
                    new ShockLinkButtonModel
                    {
                        Rhytm = (int)AedEcgRhythms.SupraventricularTachycardia,
                        Text = "SVT",
                        Priority = GetPriority((int)AedEcgRhythms.SupraventricularTachycardia, data),
                        SelectedStateImageSource = EmbeddedResourceHelper.GetShocklinkImageSource("ic_svt_enabled.png"),
                        DefaultStateImageSource = EmbeddedResourceHelper.GetShocklinkImageSource("ic_svt.png"),
                        AwaitingStateImageSource = EmbeddedResourceHelper.GetShocklinkImageSource("ic_svt_awaiting.png"),
                    }
                };

                // OrderByDescending is a stable sort, so buttons with equal priority keep the list
                // order above. With no stored data, all are 0 and the order stays Sinus, VF, VT
                // Fast, and so on; with VF at 3, VF moves first. Order is set only here, so later
                // priority increments take effect when the view model is built again.
                ItemsSource = source.OrderByDescending(b => b.Priority).ToList();
            }
        }

        #endregion

        #region Properties

        public IEnumerable<ShockLinkButtonModel> ItemsSource
        {
            get => itemsSource;
            set
            {
                // Lists compare by reference here, so assigning a newly built list always raises
                // PropertyChanged.
                if (Equals(itemsSource, value)) return;
                itemsSource = value;
                OnPropertyChanged();
            }
        }

        public int SelectedRhytm
        {
            get => selectedRhytm;
            set
            {
                if (selectedRhytm == value) return;
                selectedRhytm = value;
                OnPropertyChanged();
            }
        }

        public int AwaitingRhytm
        {
            get => awaitingRhytm;
            set
            {
                if (awaitingRhytm == value) return;
                awaitingRhytm = value;
                OnPropertyChanged();
            }
        }

        public bool RhytmIsChanging
        {
            get => rhytmIsChanging;
            set
            {
                if (rhytmIsChanging == value) return;
                rhytmIsChanging = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The getter builds a new Command on every read, so each binding that reads it holds its
        /// own instance; the state it changes lives in the view model.
        /// </summary>
        public ICommand TapCommand => new Command(
            async m =>
            {
                // Parameters that are not button models are ignored, and RhytmIsChanging is left
                // untouched.
                if (!(m is ShockLinkButtonModel model)) return;

                RhytmIsChanging = true;

                try
                {
                    // Tapping the queued button only cancels the queue, with no device call.
                    // Tapping the already selected button does nothing. Any other button is
                    // written at once.
                    if (AwaitingRhytm == model.Rhytm)
                    {
                        AwaitingRhytm = 0;
                    }
                    else if (SelectedRhytm != model.Rhytm)
                    {
                        // AwaitingRhytm is not cleared here, so a rhythm queued earlier is still
                        // written on the next shock after this tap.
                        await aedLinkService.SetCurrentRhythm(ManikinManager.Current.Device, (AedEcgRhythms)(byte)model.Rhytm);
                        var readData = await AedLinkServiceDefinition.EcgRhythm.ReadAsync(ManikinManager.Current.Device, false);
                        // SelectedRhytm follows what the device reports back, which may differ
                        // from the rhythm just requested.
                        await UpdateEcgRhytm(readData);

                        AnalyticProvider.TrackEvent(nameof(AEDLinkViewModel), InteractionType.Click, ((AedEcgRhythms)(byte)model.Rhytm).ToString());

                        // This is reached only after the write and read-back succeed, so a failed
                        // switch leaves the count unchanged. For example, VF at 3 becomes 4, and
                        // the indexer stores 4 under the VF key, adding the key if it was missing.
                        model.Priority++;
                        UserManager.Current.ShockLinkButtonData[model.Rhytm] = model.Priority;
                    }
                }
                catch (Exception exception)
                {
                    // A failed write or read-back, e.g. after a disconnection, is reported and
                    // leaves the running rhythm as it was.
                    Crashes.TrackError(exception);
                }
                finally
                {
                    RhytmIsChanging = false;
                }
            });

        /// <summary>
        /// Queues a rhythm for the next shock instead of writing it. Long-tapping the selected or
        /// already queued button is ignored, and long-tapping another button replaces the queued
        /// one.
        /// </summary>
        public ICommand LongTapCommand => new Command(
            async m =>
            {
                if (!(m is ShockLinkButtonModel model)) return;

                // The lambda has no await, so it runs to the end synchronously; observers see the
                // flag go true and then false within the same call.
                RhytmIsChanging = true;

                if (SelectedRhytm != model.Rhytm && AwaitingRhytm != model.Rhytm)
                {
                    AwaitingRhytm = model.Rhytm;
                    AnalyticProvider.TrackEvent(nameof(AEDLinkViewModel), InteractionType.LongPress, ((AedEcgRhythms)(byte)model.Rhytm).ToString());
                }

                RhytmIsChanging = false;
            });

        #endregion

        #region Methods

        /// <summary>
        /// Subscribes to ManikinManager.Current.SessionInfo as it is at call time. Each call adds
        /// the handler once more, so it should be matched by exactly one DisposePropertyChanged.
        /// </summary>
        public void InitializePropertyChanged()
        {
            ManikinManager.Current.SessionInfo.PropertyChanged += OnRhythmPropertyChanged;
        }

        public void DisposePropertyChanged()
        {
            // Removes one subscription from the SessionInfo current at this call, which should be
            // the same object that InitializePropertyChanged subscribed to.
            ManikinManager.Current.SessionInfo.PropertyChanged -= OnRhythmPropertyChanged;
        }

        [ExceptionHandler]
        public async Task UpdateEcgRhytm(AedEcgRhythm ecgRhytm)
        {
            if (ecgRhytm != null)
            {
                SelectedRhytm = (int)ecgRhytm.RunningEcg;
            }
        }

        /// <summary>
        /// Both property names are checked independently of each other. The EcgRhythm branch calls
        /// UpdateEcgRhytm without awaiting it, which still takes effect at once because that method
        /// completes synchronously.
        /// </summary>
        public async void OnRhythmPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(ManikinSessionInfo.EcgRhythm))
            {
                UpdateEcgRhytm(ManikinManager.Current.SessionInfo.EcgRhythm);
            }

            if (e.PropertyName == nameof(ManikinSessionInfo.ShockDelivered))
            {
                // A shock with nothing queued changes nothing; only a queued rhythm is written to
                // the device.
                if (AwaitingRhytm != 0)
                {
                    RhytmIsChanging = true;

                    try
                    {
                        // Writes the queued rhythm and then reads it back, following the same
                        // order as the tap path so that SelectedRhytm reflects the device.
                        await aedLinkService.SetCurrentRhythm(ManikinManager.Current.Device, (AedEcgRhythms)(byte)AwaitingRhytm);
                        var readData = await AedLinkServiceDefinition.EcgRhythm.ReadAsync(ManikinManager.Current.Device, false);
                        await UpdateEcgRhytm(readData);

                        // Finds the queued rhythm's button so that a rhythm applied by a shock
                        // earns a priority point, just as a tapped rhythm does.
                        var model = ItemsSource.FirstOrDefault(b => b.Rhytm == AwaitingRhytm);

                        // If no button matches the awaiting rhythm, this returns before
                        // AwaitingRhytm is cleared, which keeps its value until a later command
                        // sets it.
                        if (model == null) return;

                        model.Priority++;
                        UserManager.Current.ShockLinkButtonData[model.Rhytm] = model.Priority;
                        // Cleared only after success, so the next shock does nothing unless a new
                        // rhythm is queued.
                        AwaitingRhytm = 0;
                    }
                    catch (Exception exception)
                    {
                        // A failed write or read-back is reported; the rhythm stays queued for
                        // the next shock.
                        Crashes.TrackError(exception);
                    }
                    finally
                    {
                        RhytmIsChanging = false;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the stored count for a rhythm, or 0 when the data is null or has no entry for
        /// it. For example, with data {VF: 3}, VF gets 3 and Sinus gets 0.
        /// </summary>
        private int GetPriority(int rhytm, IDictionary<int, int> data)
        {
            if (data != null && data.ContainsKey(rhytm))
            {
                return data[rhytm];
            }
            return 0;
        }
        #endregion
    }
}
