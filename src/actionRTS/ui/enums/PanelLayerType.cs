/*
 * Layers a UI panel can be placed on, from the world layer up to the foreground.
 */
namespace com.elroria.actionRTS.ui.enums
{
    public enum PanelLayerType
    {
        World,
        HUD,
        Priority,
        Loading,
        Debug,
        Foreground
    }
}
