/*
 * Screen properties for a unit management dialog: a unit id, the selected consumable slot type,
 * info entries for units and the player's inventory items.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.contexts.main.vos;
using com.elroria.actionRTS.ui.vos;

namespace com.elroria.actionRTS.commons.ui.vos
{
    public class UnitManagementDialogPropertiesVO : IScreenPropertiesVO
    {
        /// <summary>
        /// Used to paginate on the provided types.
        /// </summary>
        public int UnitEntityId { get; set; }

        public ConsumableSlotType SelectedSlotType { get; set; }
        public List<UnitInfoVO> UnitInfoList { get; set; }

        public List<IPlayerInventoryItemVO> PlayerInventoryItems { get; set; }
    }
}
