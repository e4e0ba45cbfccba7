/*
 * Carries the demolish confirmation dialog's data: the slot id and a list of refund rewards, both
 * left unset by default.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.ui.vos;
using com.elroria.actionRTS.contexts.gameplay.view.signals.vo;

namespace com.elroria.actionRTS.contexts.basemanagement.view.mediators.ui.vos
{
    public class DemolishConfirmationDialogPropertiesVO : IScreenPropertiesVO
    {
        public List<RewardVO> Refunds { get; set; }
        public int SlotId { get; set; }

    }
}
