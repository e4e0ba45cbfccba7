namespace com.elroria.actionRTS.contexts.gameplay.view.mediators.ui.vos
{
    /// <summary>
    /// Options for showing the battle HUD.
    /// </summary>
    public class GameplayUIVO
    {
        public bool HideCancelButton { get; set; }

        public bool HideRetreatButton { get; set; }
    }
}
