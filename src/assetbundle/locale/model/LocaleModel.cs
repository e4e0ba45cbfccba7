namespace com.elroria.assetbundle.locale.model
{
	/// <summary>
	/// Holds the language and country reported by the device and the ones the game currently uses.
	/// </summary>
	public class LocaleModel : ILocaleModel
	{
		public LocaleModel()
		{
		}

		private string deviceLanguageCode;
		private string deviceCountryCode;


		// Platform Dependet Properties

		public string LocaleCode {get; set;}

		public string DeviceLanguageCode
		{
			get
			{
				return this.deviceLanguageCode;
			}
			set
			{
				this.deviceLanguageCode = value;
				// Setting the device code also resets the current code, so a language chosen
				// earlier is overwritten.
				this.CurrentLanguageCode = this.deviceLanguageCode;
			}
		}


		public string DeviceCountryCode
		{
			get
			{
				return this.deviceCountryCode;
			}
			set
			{
				this.deviceCountryCode = value;
				// Likewise, setting the device country overwrites any current country chosen
				// earlier.
				this.CurrentCountryCode = this.deviceCountryCode;
			}
		}


		/// <summary>
		/// The currently configured Language code the game is set to. May differ from the devices LanguageCode.
		/// </summary>
		public string CurrentLanguageCode {get; set;}


		/// <summary>
		/// The currently configured Country code the game is set to. May differ from the devices CountryCode.
		/// </summary>
		public string CurrentCountryCode {get; set;}
	}
}
