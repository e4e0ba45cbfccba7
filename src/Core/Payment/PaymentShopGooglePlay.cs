namespace Core.Payment
{
	/// <summary>
	/// The Google Play store as the game server names it.
	/// </summary>
	public static class PaymentShopGooglePlay
	{
		public const string Id = "googleplay";
	}
}
