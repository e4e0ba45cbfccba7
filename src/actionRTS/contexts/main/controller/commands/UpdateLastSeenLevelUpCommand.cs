/*
 * Stores the injected level as the last level-up shown to the player, through
 * IPlayerDAO.SaveLastSeenLevelUp.
 */
using com.elroria.actionRTS.dao;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.contexts.main.controller.commands
{
    public class UpdateLastSeenLevelUpCommand : Command
    {
        [Inject]
        public int Level { get; set; }

        [Inject]
        public IPlayerDAO PlayerDAO { get; set; }
        
        public override void Execute()
        {
            PlayerDAO.SaveLastSeenLevelUp(Level);
        }
    }
}
