/*
 * Serializable starting state of a replayed battle. It holds the map and balancing versions,
 * player name and level, unit allowance, PvP layout id, starting fuel, hard currency and support
 * tool points, and the map and unit entity lists.
 */
using System;
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.gameplay.model.map.commons;
using UnityEngine;

namespace com.elroria.actionRTS.contexts.main.model.network
{
    [Serializable]
    public class ReplayBattleInitData
    {
        [SerializeField]
        public string mapVersion;

        [SerializeField]
        public string balancingVersion;

        [SerializeField]
        public string playerName;

        [SerializeField]
        public int playerLevel;

        [SerializeField]
        public int allowedUnitAmount;

        [SerializeField]
        public int pvpLayoutMapId;

        [SerializeField]
        public long initialFuel;

        [SerializeField]
        public long initialHardCurrency;

        /// <summary>
        /// An int here, while BattleLogLocalData stores SupportToolPoints as a long.
        /// </summary>
        [SerializeField]
        public int initialSupportToolPoints;

        [SerializeField]
        public List<BattleObjectModelBase> MapModelEntities;

        [SerializeField]
        public List<BattleObjectModelBase> UnitEntities;
    }
}
