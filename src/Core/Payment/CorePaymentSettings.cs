using Core.Configurations;

namespace Core.Payment
{
	public class CorePaymentSettings : CoreSettings<CorePaymentSettings>
	{
		/// <summary>
		/// The store's public key for in-app billing (reported with purchase errors).
		/// </summary>
		public string IABKey { get; set; }

		/// <summary>
		/// Which Android store the build sells through.
		/// </summary>
		public AndroidPlatform AndroidPlatform { get; set; }
	}
}
