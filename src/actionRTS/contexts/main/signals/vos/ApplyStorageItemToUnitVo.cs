/*
 * Mutable payload pairing a package balancing id with a unit balancing id, both zero until set.
 */
namespace com.elroria.actionRTS.contexts.main.signals.vos
{
	public class ApplyStorageItemToUnitVo
	{
		public ApplyStorageItemToUnitVo(){}
		
		public int PackageBalancingId
		{
			get; set;
		}
		
		public int UnitBalancingId
		{
			get; set;
		}
	}
}
