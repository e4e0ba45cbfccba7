/*
 * Numbering starts at 1: PRIVATE_OFFERS is 1 and GLOBAL_OFFERS is 2, so the default value 0 has no
 * name.
 */
namespace Elroria.Core.Tracking
{
	public enum OfferType
	{
		PRIVATE_OFFERS = 1,
		GLOBAL_OFFERS
	}
}
