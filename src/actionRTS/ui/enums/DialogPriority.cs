/*
 * How a new dialog is shown: queued behind others, or forced to the foreground.
 */
namespace com.elroria.actionRTS.ui.enums
{
    public enum DialogPriority
    {
        Enqueue,
        ForceForeground
    }
}
