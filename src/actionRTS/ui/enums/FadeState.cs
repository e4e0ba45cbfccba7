/*
 * Fade state: not fading, fading in, or fading out.
 */
namespace com.elroria.actionRTS.ui.enums
{
    public enum FadeState
    {
        None,
        FadeIn,
        FadeOut
    }
}
