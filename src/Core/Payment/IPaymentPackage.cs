/*
 * Minimal package: a read-only product identifier and settable shop display data.
 */
namespace Core.Payment
{
	public interface IPaymentPackage
	{
		string ProductIdentifier { get; }

		IShopData ShopData { get; set; }
	}
}
