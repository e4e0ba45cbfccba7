/*
 * Device kinds for tracking; UNKNOWN is value 0 and so the default.
 */
namespace Elroria.Core.Tracking
{
	public enum DeviceType
	{
		UNKNOWN,
		DESKTOP,
		IPAD,
		IPOD,
		IPHONE,
		ANDROID_PHONE,
		WINDOWS_PHONE,
		ANDROID_TABLET,
		WINDOWS_TABLET,
		AMAZON_DEVICE,
		APPLE_TV
	}
}
