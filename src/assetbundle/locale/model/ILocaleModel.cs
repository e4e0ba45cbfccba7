/*
 * Holds locale codes: one locale code, plus language and country codes for both the device and the
 * current selection.
 */
namespace com.elroria.assetbundle.locale.model
{
	public interface ILocaleModel
	{
		 string LocaleCode { get; set; }
		 string DeviceLanguageCode { get; set; }
		 string DeviceCountryCode { get; set; }
		 string CurrentLanguageCode { get; set; }
		 string CurrentCountryCode { get; set; }
	}
}
