/*
 * Stores the injected LastSeenLevelUp value for the injected unit entity through IUnitDAO.
 */
using com.elroria.actionRTS.dao;
using com.elroria.actionRTS.entities;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.contexts.main.controller.commands
{
    public class UpdateLastSeenUnitLevelUpCommand : Command
    {
        [Inject]
        public int LastSeenLevelUp { get; set; } 
        
        [Inject]
        public int BalancingId { get; set; }
        
        [Inject]
        public UnitEntity Unit { get; set; }

        [Inject]
        public IUnitDAO UnitDao { get; set; }
        
        public override void Execute()
        {
            // The value is saved against the UnitEntity instance passed in.
            UnitDao.SaveLastSeenUnitLevelUp(Unit, LastSeenLevelUp);
        }
    }
}
