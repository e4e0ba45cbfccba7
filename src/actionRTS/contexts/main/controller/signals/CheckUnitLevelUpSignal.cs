using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.contexts.main.controller.signals
{
    /*
     * Should be dispatched <b>after</b> SaveLoadService has saved the changes of PlayerUnit units,
     * to ensure that all entity behaviours, e.g. recalculation of given weak & health, have completed
     */
    public class CheckUnitLevelUpSignal : Signal
    {
    }
}
