/*
 * One inventory entry: the item's XML id, the amount held, its package type, and a list of
 * allowed-unit balancing nodes.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.balancing.gen.vos;

namespace com.elroria.actionRTS.contexts.main.vos
{
	public interface IPlayerInventoryItemVO
	{
		int ItemXmlId { get; set; }
		int ItemInventoryAmount { get; set; }
		PackageType ItemPackageType { get; set; }
		List<IAllowedUnitItemNodeVO> AllowedUnit { get; set; }
	}
}
