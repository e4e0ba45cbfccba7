/*
 * Makes a single call to the injected battle log DAO, which marks the current battle to be reset
 * on restart.
 */
using strange.extensions.command.impl;

using com.elroria.actionRTS.dao;

using UnityEngine;

namespace com.elroria.actionRTS.contexts.gameplay.controller.commands
{
    public class SetBattleShouldResetCommand : Command
    {
        [Inject]
        public IBattleLogDAO BattleDAO { get; set; }

        public override void Execute()
        {
            BattleDAO.SetCurrentBattleShouldResetIfRestart();
        }
    }
}
