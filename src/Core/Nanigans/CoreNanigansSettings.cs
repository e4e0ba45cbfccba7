using Core.Configurations;

namespace Core.Nanigans
{
	public class CoreNanigansSettings : CoreSettings<CoreNanigansSettings>
	{
		public string FacebookAppId { get; set; }

		/// <summary>
		/// 0 (unset) keeps the ad tracking off.
		/// </summary>
		public int NanigansAppId { get; set; }
	}
}
