/*
 * Result of trying to use a support tool in battle.
 */
namespace com.elroria.actionRTS.contexts.gameplay.enums
{
    public enum SupportToolUseStatus
    {
        Success,
        Failure,
        NotEnoughHardCurrency
    }
}
