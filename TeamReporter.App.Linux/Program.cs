using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Autofac;
using TeamReporter.App.Linux.Services;
using TeamReporter.App.Shared.Models.Common;
using TeamReporter.App.Shared.Models.RecordingSessionModule;
using TeamReporter.App.Shared.Services;
using TeamReporter.App.Shared.Services.AlertDialogService;
using TeamReporter.App.Shared.Services.Interfaces;
using TeamReporter.App.Shared.Views.Pages.SetupCameraModule;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Headless;
using Zalrevel.Ble;
using Zalrevel.Ble.Constants.Enums;
using Zalrevel.Ble.Firmware;
using SharedApp = TeamReporter.App.Shared.App;

namespace TeamReporter.App.Linux
{
    /// <summary>
    /// The platform project of the app on this machine (like the Android and iOS heads): starts the
    /// headless platform, builds App.Container, signs a returning user in again, then creates App and
    /// runs it until `quit` or the end of the input. Xamarin.Essentials needs no start here: it reads its data folder from
    /// TEAMREPORTER_DATA_DIR on each use.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            HeadlessPlatform.Init();

            // The firmware packages the app carries, offered to an outdated manikin when it connects. The
            // maker's images can't be had here: a blank placeholder stands for the main board firmware
            // 2.5.0 of the Resusci Anne manikins.
            FirmwarePackages.Add(new ZalrevelFirmwarePackage(typeof(Program).Assembly, "placeholder-resusci-anne-main-2.5.0.zip",
                new HashSet<ZalrevelDeviceType> { ZalrevelDeviceType.ResusciAnneMk2 }, FirmwarePackageType.Main, new Version(2, 5, 0)));

            // App's constructor resolves from the container, so it is built first.
            SharedApp.Container = BuildContainer();

            // App picks its starting page in its constructor from UserManager, so a returning user is
            // signed in first from the credentials the last login stored. A failure (offline, wrong
            // password) leaves the user signed out and App decides from the preferences. It runs off the
            // main loop, which is not turning yet.
            try
            {
                Task.Run(() => SharedApp.Container.Resolve<IAuthenticationService>().TryToAutoLogin()).GetAwaiter().GetResult();
            }
            catch (Exception)
            {
            }

            var app = new SharedApp();
            CameraViewRecorder.Register(app, SharedApp.Container.Resolve<IDeviceStorageService>());
            HeadlessPlatform.Paused += (sender, e) => PauseOrResumeRecording(SessionState.Started);
            HeadlessPlatform.Resumed += (sender, e) => PauseOrResumeRecording(SessionState.Paused);

            HeadlessPlatform.Run(app, Console.In);

            CameraViewRecorder.StopAll();
            SharedApp.Container.Dispose();
        }

        // The platform's part when the app leaves the screen and comes back (App does it itself only on
        // iOS): a started recording on the camera page is paused, a paused one resumed.
        static void PauseOrResumeRecording(SessionState state)
        {
            if ((SharedApp.Current.MainPage as NavigationPage)?.CurrentPage is SetupCameraPage page && SessionRecordingManager.Current.SessionState == state)
            {
                if (state == SessionState.Started)
                    page.PauseSession();
                else
                    page.ResumeSession();
            }
        }

        public static IContainer BuildContainer()
        {
            var builder = new ContainerBuilder();

            // One client for the whole app: login puts its token on it for every later call.
            builder.RegisterType<JsonClient>().As<IRestClient>().SingleInstance();
            builder.RegisterType<AuthenticationService>().As<IAuthenticationService>().SingleInstance();
            builder.RegisterType<ProfileService>().As<IProfileService>().SingleInstance();
            builder.RegisterType<BaseAlertDialogService>().As<IAlertDialogService>().SingleInstance();
            builder.RegisterType<AedLinkService>().As<IAedLinkService>().SingleInstance();
            // One LibVLC for every player; disposed with the container.
            builder.RegisterType<LibVLCLifeCycleManager>().SingleInstance();
            builder.RegisterType<BlePermission>();

            builder.RegisterType<FFmpegKitService>().As<IFFmpegKitService>().SingleInstance();
            builder.RegisterType<DeviceStorageService>().As<IDeviceStorageService>().SingleInstance();
            builder.RegisterType<DeviceInformationService>().As<IDeviceInformationService>().SingleInstance();
            builder.RegisterType<StatusBarService>().As<IStatusBarService>().SingleInstance();
            builder.RegisterType<KeyboardService>().As<IKeyboardService>().SingleInstance();
            builder.RegisterType<DeviceSettingNavigator>().As<IDeviceSettingNavigator>().SingleInstance();

            SharedApp.RegisterPages(builder);

            return builder.Build();
        }
    }
}
