/*
 * Names of the cheat commands in the network command namespace.
 */
namespace com.elroria.actionRTS.contexts.main.cheats.controller.commands.network.enums
{
    public enum CheatName
    {
        SetProperty,
        SagaMap,
        IntervalSpent,
        TriggerPayment,
        ActivePrimeDay
    }
}
