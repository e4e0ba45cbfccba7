using Elroria.Core.Tracking;

namespace com.elroria.deviceInfo.helper
{
    /// <summary>
    /// Tells phones from tablets by the physical screen size.
    /// </summary>
    public static class DeviceCategoryHelper
    {
        /// <summary>
        /// Screens of this diagonal (inches) and larger count as tablets.
        /// </summary>
        public const float TabletMinDiagonalInches = 7f;

        /// <summary>
        /// UNKNOWN when the diagonal is not known (0 or less).
        /// </summary>
        public static DeviceType GetDeviceCategory(float screenDiagonalInches)
        {
            if (screenDiagonalInches <= 0f)
            {
                return DeviceType.UNKNOWN;
            }

            return screenDiagonalInches >= TabletMinDiagonalInches ? DeviceType.ANDROID_TABLET : DeviceType.ANDROID_PHONE;
        }
    }
}
