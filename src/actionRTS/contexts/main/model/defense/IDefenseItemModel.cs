/*
 * Declares a defense item on the grid with a key, balancing id, settable position and defense
 * type, joining the cloning, context menu, battle entity and visual component contracts.
 */
using System;
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.commons.model;
using com.elroria.actionRTS.contexts.gameplay.model.map;
using com.elroria.actionRTS.contexts.gameplay.model.map.utils;
using System.Collections.Generic;

namespace com.elroria.actionRTS.contexts.main.model.defense {
    public interface IDefenseItemModel : ICloneable, IContextMenuItemModel, IBattleEntity, IVisualComponent {
        ServerEntityKey ModelUniqueId { get; }
        int BalancingId { get; }
        GridIndex Position { get; set; }
        DefenseType DefenseType { get; } 
        /// <summary>
        /// Range tiles depend on the target unit type and on shadowing.
        /// </summary>
        List<GridIndex> GetTilesInRangeWithShadowing(UnitType targetType);
    }
}
