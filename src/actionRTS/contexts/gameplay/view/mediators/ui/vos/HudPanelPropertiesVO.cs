/*
 * Plain settings holder for the battle HUD: stars and battle info, attacker identity, and two
 * flags that hide HUD buttons. The empty constructor leaves everything at its default, so
 * AttackerName is null until set.
 */
namespace com.elroria.actionRTS.contexts.gameplay.view.mediators.ui.vos
{
    using com.elroria.actionRTS.ui.vos;
    using com.elroria.actionRTS.contexts.gameplay.enums;

    public class HudPanelPropertiesVO : IScreenPropertiesVO
    {
        public HudPanelPropertiesVO()
        {
        }

        public int NumberOfStarsCollected { get; set; }
        public BattleDifficulty Difficulty { get; set; }
        public bool HideRetreatButton { get; set; }
        public BattleType Type { get; set; }
        public string AttackerName { get; set; }
        public int AttackerLevel { get; set; }
        public bool HideSpeedButton { get; set; }
    }
}
