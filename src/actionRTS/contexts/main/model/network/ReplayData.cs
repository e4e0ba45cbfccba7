/*
 * Serializable replay bundle that combines init data, the list of actions and the results in one
 * object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.elroria.actionRTS.contexts.main.model.network
{
    [Serializable]
    public class ReplayData
    {
        [SerializeField]
        public ReplayBattleInitData BattleInitData;

        [SerializeField]
        public List<ReplayBattleActionData> Actions;

        [SerializeField]
        public ReplayBattleResultsData BattleResultsData;
    }
}
