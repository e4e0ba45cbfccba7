/*
 * Serializable result holding only the battle status. The field is public, so Unity serializes it
 * without SerializeField.
 */
using System;

namespace com.elroria.actionRTS.contexts.main.model.network
{
    [Serializable]
    public class ReplayBattleResultsData
    {
        public ReplayBattleStatus BattleStatus;
    }
}
