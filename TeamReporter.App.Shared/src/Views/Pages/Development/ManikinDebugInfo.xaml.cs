/*
 * Reads the compression-depth and ventilation-volume guidelines from the current manikin device
 * and exposes them, along with a flag for manikin timestamp relations, as properties that raise
 * change notifications. The constructor builds the view, starts the guideline read without waiting
 * for it, and then copies the flag from the shared session info. The switch handler writes its
 * value to both the page property and the session info. The button closes the modal.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Zalrevel.Ble.ServiceDefinitions;
using Zalrevel.Ble.ServiceDefinitions.Guideline;
using TeamReporter.App.Shared.Helpers;
using TeamReporter.App.Shared.Services;

namespace TeamReporter.App.Shared.Views.Pages.Development
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ManikinDebugInfo
    {
        private bool _useManikinTimeStamps;
        private CompressionDepthGuideline _compressionDepthGuideline;
        private VentilationVolumeGuideline _ventilationVolumeGuideline;

        public bool UseManikinTimeStamps
        {
            get => _useManikinTimeStamps;
            set
            {
                // An unchanged value returns early, so no notification is raised when the same
                // value is assigned again.
                if (_useManikinTimeStamps == value) return;

                _useManikinTimeStamps = value;

                OnPropertyChanged();
            }
        }

        public CompressionDepthGuideline CompressionDepthGuideline
        {
            get => _compressionDepthGuideline;
            set
            {
                // The static Equals also covers null on either side, so clearing or first setting
                // a guideline works.
                if (Equals(_compressionDepthGuideline, value)) return;

                _compressionDepthGuideline = value;

                OnPropertyChanged();
            }
        }

        public VentilationVolumeGuideline VentilationVolumeGuideline
        {
            get => _ventilationVolumeGuideline;
            set
            {
                if (Equals(_ventilationVolumeGuideline, value)) return;

                _ventilationVolumeGuideline = value;

                OnPropertyChanged();
            }
        }

        public ManikinDebugInfo()
        {
            InitializeComponent();

            InitializeUI();

            // InitializeUI returns at its first await that does not complete synchronously, so
            // this can run before either guideline is set.
            UseManikinTimeStamps = ManikinManager.Current.SessionInfo.UseManikinTimeStampRelations;
        }

        public async void InitializeUI()
        {
            var device = ManikinManager.Current.Device;

            try
            {
                // The two reads run in sequence, so the ventilation read starts only after the
                // compression read succeeds.
                CompressionDepthGuideline = await GuidelinesServiceDefinition.CompressionDepth.ReadAsync(device, false);
                VentilationVolumeGuideline = await GuidelinesServiceDefinition.VentilationVolume.ReadAsync(device, false);
            }
            catch (Exception ex)
            {
                // A failed read leaves the remaining guideline rows blank.
                System.Diagnostics.Debug.WriteLine(ex);
            }
        }

        private void Button_Clicked(object sender, EventArgs e)
        {
            NavigationHelper.CloseModal();
        }

        private void Switch_Toggled(object sender, ToggledEventArgs e)
        {
            UseManikinTimeStamps = e.Value;
            // This writes the choice back to the shared session, so it outlasts this page.
            ManikinManager.Current.SessionInfo.UseManikinTimeStampRelations = e.Value;
        }
    }
}
