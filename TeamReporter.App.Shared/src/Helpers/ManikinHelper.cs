/*
 * Keeps the connected manikin's battery state and training guidelines ready for a session and
 * decides whether a session may start. UpdateBatteryState reads the battery level from
 * ManikinManager.Current.Device and writes both the raw level and a banded state back to
 * ManikinManager.Current. IsAbleToStartSession later reads that banded state and warns when it is
 * Critical, so the battery state must be refreshed first for that warning to be current. The two
 * guideline getters build limit objects either from per-guideline user settings or from
 * per-guideline defaults. ConvertManikinTypeToGuideline supplies the Guideline value that those
 * getters expect.
 */
using System;
using Autofac;
using System.Threading.Tasks;
using Zalrevel.Ble.Constants.Enums;
using static Xamarin.Essentials.Permissions;
using TeamReporter.App.Shared.Views;
using TeamReporter.App.Shared.Services;
using TeamReporter.App.Shared.Constants;
using Xamarin.Essentials;
using TeamReporter.App.Shared.Models.Common;
using BlePermission = TeamReporter.App.Shared.Models.Common.BlePermission;
using TeamReporter.App.Shared.Localization.TrainingSettingsModule;
using Zalrevel.Ble.ServiceDefinitions.Guideline;
using TeamReporter.App.Shared.Views.Pages.ConnectionModule;
using TeamReporter.App.Shared.Models.ConnectionModule;

namespace TeamReporter.App.Shared.Helpers
{
    public static class ManikinHelper
    {
        /// <summary>
        /// Does nothing when there is no device or it is not connected, so the previous level and
        /// state are kept.
        /// </summary>
        public static async Task UpdateBatteryState()
        {
            var connectedDevice = ManikinManager.Current.Device;
            if (connectedDevice is { IsConnected: true })
            {
                var newBatteryLevel = await connectedDevice.ReadBatteryLevelAsync();
                // The thresholds are strict and differ by device type. For example, a level of
                // 0.48 is Medium on SkillGui or SkillGuiBaby (above 0.45) but Low on other types
                // (at or below 0.50, above 0.10). A level of exactly 0.99 gives High, not Full.
                ManikinManager.Current.DeviceInfo.BatteryLevel = newBatteryLevel;

                //Not the best naming as it refers to capacity, but this is the only indicator we have.
                var batteryState = connectedDevice.DeviceType switch
                {
                    ZalrevelDeviceType.SkillGui or ZalrevelDeviceType.SkillGuiBaby
                        => newBatteryLevel switch
                        {
                            > 0.99 => ManikinBatteryState.Full,
                            > 0.74 => ManikinBatteryState.High,
                            > 0.45 => ManikinBatteryState.Medium,
                            > 0.15 => ManikinBatteryState.Low,
                            _ => ManikinBatteryState.Critical
                        },
                    _ => newBatteryLevel switch
                        {
                            > 0.99 => ManikinBatteryState.Full,
                            > 0.74 => ManikinBatteryState.High,
                            > 0.50 => ManikinBatteryState.Medium,
                            > 0.10 => ManikinBatteryState.Low,
                            _ => ManikinBatteryState.Critical
                        },
                };
                ManikinManager.Current.BatteryState = batteryState;
            }
        }

        /// <summary>
        /// Setting keys are the guideline name joined with a constant suffix, so each guideline
        /// keeps its own values. A missing "is set" flag defaults to false, which returns the
        /// default lower and upper depths and leaves the too-deep penalty enabled or disabled
        /// according to the default constant.
        /// </summary>
        public static CompressionDepthGuideline GetSavedCompressionGuideLine(Guideline guidelineType)
        {
            var userSettingManager = UserSettingsStorageManager.Current;
            var guidelineIsSet = bool.Parse(userSettingManager.GetSetting($"{guidelineType}{ManikinSettingsConstants.GuidelineIsSet}", bool.FalseString));

            if (!guidelineIsSet)
            {
                return new CompressionDepthGuideline
                {
                    DisableScorePenaltyOnToDeep = !ManikinSettingsConstants.DefaultIsTooDeepCompressionEnabled,
                    LowerLimit = Convert.ToByte(ManikinSettingsConstants.GetDefaultLowerDepth(guidelineType)),
                    UpperLimit = Convert.ToByte(ManikinSettingsConstants.GetDefaultUpperDepth(guidelineType))
                };
            }

            // Once the flag is true, the stored lower depth must be an integer string in the range
            // 0 to 255. If it is not, byte.Parse throws.
            var lowerDepthString = userSettingManager.GetSetting($"{guidelineType}{ManikinSettingsConstants.LowerDepth}");
            var upperDepthString = userSettingManager.GetSetting($"{guidelineType}{ManikinSettingsConstants.UpperDepth}");

            // A null result counts as disabled, so the stored upper depth is then never read.
            var isTooDeepCompressionEnabled = bool.Parse(userSettingManager.GetSetting($"{guidelineType}{ManikinSettingsConstants.IsTooDeepCompressionEnabled}") ?? bool.FalseString);

            // With too-deep disabled, the penalty is switched off and UpperLimit falls back to the
            // default upper depth for this guideline, ignoring any stored value. With it enabled,
            // the stored upper depth is parsed and must fit in a byte.
            return new CompressionDepthGuideline
            {
                DisableScorePenaltyOnToDeep = !isTooDeepCompressionEnabled,
                LowerLimit = byte.Parse(lowerDepthString),
                UpperLimit = isTooDeepCompressionEnabled ? byte.Parse(upperDepthString) : Convert.ToByte(ManikinSettingsConstants.GetDefaultUpperDepth(guidelineType))
            };
        }

        /// <summary>
        /// Works like the compression getter but has no enable switch. When the flag is set, both
        /// stored volumes are parsed as ushort and must be numeric strings from 0 to 65535.
        /// </summary>
        public static VentilationVolumeGuideline GetSavedVentilationGuideLine(Guideline guidelineType)
        {
            var userSettingManager = UserSettingsStorageManager.Current;
            var guidelineIsSet = bool.Parse(userSettingManager.GetSetting($"{guidelineType}{ManikinSettingsConstants.GuidelineIsSet}", bool.FalseString));

            if (!guidelineIsSet)
            {
                return new VentilationVolumeGuideline
                {
                    MinVentilationVolumeInMl = Convert.ToUInt16(ManikinSettingsConstants.GetDefaultLowerVolume(guidelineType)),
                    MaxVentilationVolumeInMl = Convert.ToUInt16(ManikinSettingsConstants.GetDefaultUpperVolume(guidelineType))
                };
            }

            var volumeLowerString = userSettingManager.GetSetting($"{guidelineType}{ManikinSettingsConstants.LowerVolume}");
            var volumeUpperString = userSettingManager.GetSetting($"{guidelineType}{ManikinSettingsConstants.UpperVolume}");

            return new VentilationVolumeGuideline
            {
                MinVentilationVolumeInMl = ushort.Parse(volumeLowerString),
                MaxVentilationVolumeInMl = ushort.Parse(volumeUpperString)
            };
        }

        /// <summary>
        /// Acts as a sequential gate: the first failed check returns false, so later prompts and
        /// alerts are not shown. True is returned only when every permission is granted, any
        /// low-battery warning is confirmed, free space and upload state allow it, and a manikin is
        /// already connected.
        /// </summary>
        public static async Task<bool> IsAbleToStartSession()
        {
            if (await PermissionManager.Current.RequestPermissionAndCustomPopupAfter(new Camera()) is not PermissionStatus.Granted)
                return false;

            if (await PermissionManager.Current.RequestPermissionAndCustomPopupAfter(new Microphone()) is not PermissionStatus.Granted)
                return false;

            if (await PermissionManager.Current.RequestPermissionAndCustomPopupAfter(new Photos()) is not PermissionStatus.Granted)
                return false;

            // Storage read and write permissions are requested on every non-Android platform and
            // on Android versions below 13.0. They are skipped on Android 13.0 and later.
            if (DeviceInfo.Platform != DevicePlatform.Android || DeviceInfo.Version < Version.Parse("13.0"))
            {
                if (await PermissionManager.Current.RequestPermissionAndCustomPopupAfter(new StorageRead()) is not PermissionStatus.Granted)
                    return false;

                if (await PermissionManager.Current.RequestPermissionAndCustomPopupAfter(new StorageWrite()) is not PermissionStatus.Granted)
                    return false;
            }

            var alertService = App.Container.Resolve<IAlertDialogService>();

            // A phone charge level below 0.2 (20%) asks for confirmation. Choosing the wait button
            // stops the session start.
            if (Battery.ChargeLevel < 0.2 && !await alertService.ConfirmAsync(TrainingSettingsResource.LowBatteryTittle, TrainingSettingsResource.AreYouSureWantToContinueMessage, TrainingSettingsResource.TrainButtonText, TrainingSettingsResource.WaitButtonText))
                return false;

            // Less than 1024 in free space, as reported by the storage service, shows an alert and
            // blocks the session with no option to continue.
            if (App.Container.Resolve<IDeviceStorageService>().GetFreeSpaceMb() < 1024)
            {
                await alertService.AlertAsync(TrainingSettingsResource.NotEnoughtSpaceModalTittle, TrainingSettingsResource.NotEnoughtSpaceModalMessage, TrainingSettingsResource.NotEnoughtSpaceModalButton);
                return false;
            }

            if (SessionUploadingManager.Current.IsUploading)
            {
                await alertService.AlertAsync(TrainingSettingsResource.SessionIsUploadingAlertTitle, TrainingSettingsResource.SessionIsUploadingAlertDescription, TrainingSettingsResource.SessionIsUploadingAlertButton);
                return false;
            }

            if (ManikinManager.Current.IsConnected)
            {
                // Only the Critical manikin state triggers this confirmation. Lower bands such as
                // Low pass without a prompt.
                if (ManikinManager.Current.BatteryState == ManikinBatteryState.Critical && !await alertService.ConfirmAsync(TrainingSettingsResource.LowManikinBatteryTittle, TrainingSettingsResource.AreYouSureWantToContinueMessage, TrainingSettingsResource.TrainButtonText, TrainingSettingsResource.WaitButtonText))
                    return false;
            }
            else
            {
                // On Android 12.0 and later, the Bluetooth permission is requested before the
                // location permission.
                if (Xamarin.Forms.Device.RuntimePlatform == "Android" && DeviceInfo.Version >= Version.Parse("12.0"))
                {
                    if (await PermissionManager.Current.RequestPermissionAndCustomPopupAfter(App.Container.Resolve<BlePermission>()) is not PermissionStatus.Granted)
                        return false;
                }

                if (await PermissionManager.Current.RequestPermissionAndCustomPopupBeforeAndAfter(new LocationWhenInUse()) is not PermissionStatus.Granted)
                    return false;

                // Without a connected manikin, the method opens the connection page set to
                // continue to camera setup, but it still returns false. The caller therefore does
                // not start a session on this call.
                await NavigationHelper.OpenModal(new ConnectionPage(ConnectionPage.AfterNavigationType.SetupCameraPage));
                return false;
            }

            return true;
        }

        /// <summary>
        /// SkillGui, SkillGuiAdult and SkillGuiPad all map to Adult. Any type not listed throws
        /// ArgumentException instead of returning a fallback.
        /// </summary>
        public static Guideline ConvertManikinTypeToGuideline(ZalrevelDeviceType deviceType)
        {
            switch (deviceType)
            {
                case ZalrevelDeviceType.SkillGuiBaby:
                    return Guideline.Baby;
                case ZalrevelDeviceType.SkillGuiChild:
                    return Guideline.Child;
                case ZalrevelDeviceType.SkillGui:
                case ZalrevelDeviceType.SkillGuiAdult:
                case ZalrevelDeviceType.SkillGuiPad:
                    return Guideline.Adult;
                default:
                    throw new ArgumentException($"Unknown manikin type: {deviceType}");
            }
        }
    }
}
