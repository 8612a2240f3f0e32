/*
 * Android implementation of the device readings, taken from the Build class, the secure settings
 * and the application context's display metrics, each read again on every call.
 */
using System;
using Android.App;
using Android.OS;
using Android.Provider;
using Android.Util;

namespace JsonEvents.CPREvents.ClientSpecificClass.DeviceInfo
{
    public class ClientDeviceInformation : BaseClientDeviceInfo
    {
        public override string GetMobileDeviceId()
        {
            // Reads the Android ID secure setting through the application context's content
            // resolver.
            return Settings.Secure.GetString(Application.Context.ContentResolver, Settings.Secure.AndroidId);
        }

        public override string GetMobileDeviceMaker()
        {
            return Build.Manufacturer;
        }

        public override string GetMobileDeviceModel()
        {
            return Build.Model;
        }

        public override string GetMobileDeviceScreenSize()
        {
            DisplayMetrics displayMetrics = Application.Context.Resources.DisplayMetrics;
            // Width first, then height, in pixels, with spaces around the comma, e.g. 1080 and
            // 2340 give "1080 , 2340".
            return String.Format("{0} , {1}", displayMetrics.WidthPixels, displayMetrics.HeightPixels);

        }

        public override string GetMobileDeviceArchitecture()
        {
            // Reports the single ABI string that Build.CpuAbi holds, e.g. "arm64-v8a".
            return Build.CpuAbi;
        }

        public override string GetMobileDeviceOsVersion()
        {
            // Casts the SdkInt enum to its numeric API level, so the result is e.g. "30" and not a
            // release name.
            return ((int)Build.VERSION.SdkInt).ToString();
        }
    }
}
