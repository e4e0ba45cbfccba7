/*
 * Serializable record of one replayed battle action. It carries the same action fields as
 * BattleActionLogLocalData, without the battle and action ids. Public fields marked SerializeField
 * are included by Unity's serializer.
 */
using System;
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.gameplay.model.actions;
using com.elroria.actionRTS.contexts.gameplay.model.map.utils;
using UnityEngine;

namespace com.elroria.actionRTS.contexts.main.model.network
{
    [Serializable]
    public class ReplayBattleActionData
    {
        [SerializeField]
        public int ActionType;

        [SerializeField]
        public long UnitId;

        [SerializeField]
        public long TargetId;

        [SerializeField]
        public bool UseHardCurrency;

        [SerializeField]
        public GridIndex TargetPosition;

        [SerializeField]
        public List<GridIndex> Path;

        [SerializeField]
        public List<LogicActionModel> VisualActions;
    }
}
