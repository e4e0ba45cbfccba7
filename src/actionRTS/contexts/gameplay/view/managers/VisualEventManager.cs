using System;
using System.Diagnostics.CodeAnalysis;
using com.elroria.actionRTS.commons;
using com.elroria.actionRTS.contexts.gameplay.model.map.utils;
using com.elroria.actionRTS.contexts.gameplay.view.events.vo;
using com.elroria.actionRTS.contexts.gameplay.view.signals.vo;
using com.elroria.actionRTS.contexts.gameplay.view.views.map;
using com.elroria.actionRTS.contexts.main.model;

namespace com.elroria.actionRTS.contexts.gameplay.view.managers
{
    /// <summary>
    /// Shared hooks that gameplay views raise and other views subscribe to with +=.
    /// </summary>
    public class VisualEventManager : MonoSingleton<VisualEventManager>
    {
        /// <summary>
        /// Each hook starts with an empty delegate so it can be invoked with no subscribers and
        /// without a null check.
        /// </summary>
        [SuppressMessage("Info", "RCS1159:Use EventHandler<T>.")]
        public Action<ServerEntityKey> OnWillSelectUnit = delegate { };

        public Action OnWillCreateTarget = delegate { };

        public Action OnWillSelectEnemyTarget = delegate { };

        public Action<IEnemyWeaponView> OnWillShowEnemyInfo = delegate { };

        public Action OnWillCancelActions = delegate { };

        /// <summary>
        /// The bool and long arguments are passed through unchanged; their meaning is set by
        /// whoever raises the hook.
        /// </summary>
        public Action<ServerEntityKey, bool, long> OnWillSpawnUnit = delegate { };
        
        public Action<int> OnWillSelectSupportTool = delegate { };
        public Action<GridIndex> OnWillCreateSupportToolTarget = delegate { };
        public Action<int> OnWillUseSupportTool = delegate { };

        /// <summary>
        /// Callback when valid target is set and valid units from group need to do damage
        /// </summary>
        public Action<DamageEventVO> OnUnitDamage = delegate { };
        public Action<ServerEntityKey, GridIndex> OnUnitDestroyed = delegate { };
        
        public Action<DamageEventVO> OnEnemyDamage = delegate { };

        /// <summary>
        /// call when enemy destroyed
        /// </summary>
        public Action<ServerEntityKey, GridIndex, RewardVO[]> OnEnemyDestroyed;
        
        /// <summary>
        /// call when visual animation of collect star ended and unit will arrive to destination
        /// unitId, starId, starTileGridIndex
        /// </summary>
        public Action<ServerEntityKey, ServerEntityKey, GridIndex> OnCollect = delegate { };
        
        /// <summary>
        /// call when battle state changed to non cancelable and recon action performed
        /// </summary>
        public Action OnPlayerActionChangedToNotCancellableState = delegate { };
        
        /// <summary>
        /// call when enemy received damage from support tool
        /// </summary>
        public Action<ServerEntityKey, float, bool> OnEnemyDamagedBySupportTool = delegate { };
    }
}
