/*
 * Numbers device kinds from 0 to 10, with 0 kept for an unknown device.
 */
namespace Elroria.Legendsofhonor.Tracking
{
    public enum DeviceType
    {
        /// <summary>
        /// Zero is the enum default, so an unset field reads as UNKNOWN.
        /// </summary>
        UNKNOWN           = 0,
        DESKTOP           = 1,
        IPAD              = 2,
        IPOD              = 3,
        IPHONE            = 4,
        ANDROID_PHONE     = 5,
        WINDOWS_PHONE     = 6,
        ANDROID_TABLET    = 7,
        WINDOWS_TABLET    = 8,
        AMAZON_DEVICE     = 9,
        APPLE_TV          = 10
    }
}
