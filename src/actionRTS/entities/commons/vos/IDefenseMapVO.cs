/*
 * A map base extended with an allowed unit type string and a list of defense slots.
 */
using System.Collections.Generic;

namespace com.elroria.actionRTS.entities.commons.vos
{
	public interface IDefenseMapVO : IMapBaseVO
	{
		string AllowedUnitType { get; set; }
		List<IDefenseSlotItemNodeVO> DefenseSlots { get; }
	}
}
