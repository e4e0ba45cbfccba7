/*
 * Carries the consumable texts and icons for one unit button. UnitPanelMediator.GetBuffersForUnit
 * fills it, always setting all four text values but leaving an icon null when none could be
 * resolved.
 */
using com.elroria.actionRTS.localization.vos;
using UnityEngine;

namespace com.elroria.actionRTS.contexts.gameplay.view.mediators.ui.vos
{
    public class UnitBufferVo
    {
        public UnitBufferVo()
        {
        }

        public TextLocalizeVO CombatSlotDescription { get; set; }
        public TextLocalizeVO CombatSlotAmount { get; set; }
        public TextLocalizeVO BoosterSlotDescription { get; set; }
        public TextLocalizeVO BoosterSlotAmount { get; set; }
        public Sprite CombatItemIcon { get; set; }
        public Sprite BoosterItemIcon { get; set; }
    }
}
