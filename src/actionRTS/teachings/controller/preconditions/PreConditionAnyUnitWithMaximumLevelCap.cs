/*
 * Precondition that passes when the own player owns at least one unit that the player base service
 * reports as having reached its level cap. It records that unit as Target.
 */
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.entities;

namespace com.elroria.actionRTS.teachings.controller.preconditions
{
    public class PreConditionAnyUnitWithMaximumLevelCap : IPreConditionValidator
    {
        private readonly IGameEntityService GameEntityService;
        private readonly IPlayerBaseService PlayerBaseService;
        private readonly IStaticDataService StaticDataService;

        public PreConditionAnyUnitWithMaximumLevelCap(IGameEntityService gameEntityService,
            IPlayerBaseService playerBaseService, IStaticDataService staticDataService)
        {
            GameEntityService = gameEntityService;
            PlayerBaseService = playerBaseService;
            StaticDataService = staticDataService;
        }

        /// <summary>
        /// Set to the first capped unit found; a failing Validate leaves the previous value in
        /// place.
        /// </summary>
        public object Target { get; private set; }

        public bool Validate()
        {
            // A missing entity service or a missing own player makes the check fail rather than
            // throw.
            if (GameEntityService == null)
                return false;

            PlayerEntity ownPlayer = GameEntityService.GetOwnPlayer();

            if (ownPlayer == null)
                return false;

            var ownedUnits = ownPlayer.Units;

            for (int i = 0; i < ownedUnits.Count; i++)
            {
                UnitEntity ownedUnit = ownedUnits[i];

                // Units are checked in list order, so the first capped one wins; an empty unit
                // list returns false.
                bool unitCapped = PlayerBaseService.HasReachedLevelCap(ownedUnit);

                if (unitCapped)
                {
                    Target = ownedUnit;

                    return true;
                }
            }

            return false;
        }
    }
}
