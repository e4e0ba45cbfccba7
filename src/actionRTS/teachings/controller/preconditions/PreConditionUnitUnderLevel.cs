/*
 * Precondition that passes when the player's unit with the given id is below a given level. The
 * level is read from the static unit level data addressed by the unit's level id.
 */
using com.elroria.actionRTS.balancing.gen.vos;
using com.elroria.actionRTS.contexts.main.controller.services;
using System.Collections.Generic;

namespace com.elroria.actionRTS.teachings.controller.preconditions
{
    public class PreConditionUnitUnderLevel : IPreConditionValidator
    {
		private readonly int UnitID;
		private readonly int Level;
        private readonly IPlayerBaseService PlayerBaseService;
		private readonly IStaticDataService StaticDataService;

		public PreConditionUnitUnderLevel(int unitID, int level, IPlayerBaseService playerBaseService, IStaticDataService staticDataService)
        {
            PlayerBaseService = playerBaseService;
			StaticDataService = staticDataService;
			UnitID = unitID;
			Level = level;
            Target = null;
        }

        public object Target { get; private set; }

        public bool Validate()
        {
            List<contexts.main.model.IPlayerBaseUnitModel> unitModels = PlayerBaseService.GetUnitModels(); 
            for (int i = 0; i < unitModels.Count; ++i)
            {
                contexts.main.model.IPlayerBaseUnitModel current = unitModels[i];
                if (current.UnitId == UnitID)
                {
					// The base unit model stores only a level id; the static data turns it into
					// the numeric level.
					IUnitlevelItemNodeVO unitLevel = StaticDataService.GetUnitLevel(current.UnitLevelId);

					// Strictly below: with Level 3, a unit at level 2 passes and one at level 3
					// fails.
					if (unitLevel.Level < Level)
					{
						return true;
					}
					else
					{
						return false;
					}
				}
            }
			// An unowned unit fails rather than counting as under the level.
			return false;
        }
    }
}
