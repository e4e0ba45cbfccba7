/*
 * Reads the display size and density through Unity's Android bridge, replaces readings that are
 * not positive with fallbacks, and writes resolution, density, centimetre size and diagonal into
 * the model in one pass. The resolution falls back as a pair: both dimensions are replaced
 * whenever either one is not positive.
 */
using System;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.utils.helpers;
using UnityEngine;

namespace com.elroria.actionRTS.deviceInfo.helper
{
    /// <summary>
    /// Fills the screen facts of the device model: resolution in pixels, pixel density and the
    /// physical size. Values come from Android's DisplayMetrics; a missing resolution falls back to
    /// Screen's size, then to the model's FallbackResolution, and a missing density to FallbackDPI.
    /// </summary>
    public static class DisplayMetricsHelper
    {
        private const float CmPerInch = 2.54f;

        public static void SetDisplayMetrics(IDeviceInfoModelModifier model)
        {
            int width = 0;
            int height = 0;
            float xdpi = 0f;
            float ydpi = 0f;

            // The Java references are disposed as soon as the four values are read, and nothing
            // later touches Java.
            using (AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject activity = player.GetStatic<AndroidJavaObject>("currentActivity"))
            using (AndroidJavaObject resources = activity.Call<AndroidJavaObject>("getResources"))
            using (AndroidJavaObject metrics = resources.Call<AndroidJavaObject>("getDisplayMetrics"))
            {
                width = metrics.Get<int>("widthPixels");
                height = metrics.Get<int>("heightPixels");
                xdpi = metrics.Get<float>("xdpi");
                ydpi = metrics.Get<float>("ydpi");
            }

            if (width <= 0 || height <= 0)
            {
                width = Screen.width;
                height = Screen.height;
            }

            // This second check replaces the size only when Screen's size is not positive either.
            if (width <= 0 || height <= 0)
            {
                width = model.FallbackResolution.X;
                height = model.FallbackResolution.Y;
            }

            // Both densities are replaced together, even when only one of them is not positive.
            if (xdpi <= 0f || ydpi <= 0f)
            {
                xdpi = model.FallbackDPI;
                ydpi = model.FallbackDPI;
            }

            model.Resolution = new IntVector2(width, height);
            model.DPIVector = new Vector2(xdpi, ydpi);
            model.DPI = (xdpi + ydpi) / 2f;

            // Inches are pixels divided by dots per inch: 1080 px at 432 dpi gives 2.5 in, which
            // is 6.35 cm. The guard leaves 0 when FallbackDPI itself is not positive.
            float widthInches = xdpi > 0f ? width / xdpi : 0f;
            float heightInches = ydpi > 0f ? height / ydpi : 0f;
            model.ScreenSizeCm = new Vector2(widthInches * CmPerInch, heightInches * CmPerInch);
            // The diagonal comes from Pythagoras on the inch sizes: 2.5 in and 4.44 in (1920 px at
            // 432 dpi) give about 5.1 in.
            model.ScreenDiagonalInches = (float)Math.Sqrt(widthInches * widthInches + heightInches * heightInches);
        }
    }
}
