/*
 * Stores the last seen level-up for each unit entity, and can remove all unit data.
 */
using com.elroria.actionRTS.entities;

namespace com.elroria.actionRTS.dao
{
	public interface IUnitDAO
	{
		int GetLastSeenLevelUp(UnitEntity unit);
		void SaveLastSeenUnitLevelUp(UnitEntity unit, int level);
		void RemoveAllUnitsData ();
	}
}
