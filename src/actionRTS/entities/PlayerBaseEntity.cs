/*
 * Holds a player base's buildings, defense buildings and unlocked slot ids on top of its game
 * entity values.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.balancing.gen.vos;
using com.elroria.actionRTS.contexts.main.enums;
using com.elroria.gameEntity;
using com.elroria.gameEntity.model;

namespace com.elroria.actionRTS.entities
{
    public class PlayerBaseEntity : AGameEntity
    {
        private BalancingModel balancingModel;

        public PlayerBaseEntity(IGameEntityToken gameEntityToken, BalancingModel balancingModel) : base(gameEntityToken)
        {
            this.balancingModel = balancingModel;
            // The lists start empty so callers can add to them at once; Buildings and
            // DefenseBuildings can only be filled, not replaced, from outside.
            Buildings = new List<BuildingEntity>();
            UnlockedSlotIds = new List<int>();
            DefenseBuildings = new List<BuildingEntity>();
        }

        public List<BuildingEntity> Buildings { get; private set; }

        public List<int> UnlockedSlotIds { get; set; }

        public List<BuildingEntity> DefenseBuildings { get; private set; }
    }
}
