/*
 * Payment package extended with the original product identifier and shop data, plus a settable
 * position.
 */
namespace Core.Payment
{
	public interface IGamePaymentPackage : IPaymentPackage
	{
		string ProductIdentifierOriginal { get; }

		IShopData ShopDataOriginal { get; set; }

		int PackagePosition { get; set; }
	}
}
