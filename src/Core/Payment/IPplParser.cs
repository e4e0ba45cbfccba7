/*
 * Builds IGamePaymentPackage arrays from either a JSON string or an object array.
 */
namespace Core.Payment
{
	public interface IPplParser
	{
		IGamePaymentPackage[] Parse(string json);

		IGamePaymentPackage[] Parse(object[] objects);
	}
}
