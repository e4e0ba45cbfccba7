namespace com.elroria.actionRTS.commons.ui.view.views.tooltips
{
    /// <summary>Shared numbers of the UI code.</summary>
    public static class UIConstants
    {
        /// <summary>Index of the first entry of a UI list.</summary>
        public const int UiNumberZero = 0;
    }
}
