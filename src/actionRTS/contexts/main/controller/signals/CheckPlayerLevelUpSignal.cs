using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.controller.signals
{
    /*
     * Should be dispatched <b>after</b> SaveLoadService has saved the changes of PlayerEntity,
     * to ensure that all entity behaviours, e.g. recalculation of slot sizes or unlocking routines have completed
     */
    public class CheckPlayerLevelUpSignal : Signal
    {
    }
}
