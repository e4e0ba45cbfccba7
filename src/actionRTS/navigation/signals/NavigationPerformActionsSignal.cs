/*
 * Carries one NavigationStepModel, and NavigationCheckCommand dispatches it with the step at the
 * head of the queue.
 */
using com.elroria.actionRTS.navigation.model.param;
using strange.extensions.signal.impl;

namespace com.elroria.actionRTS.navigation.signals
{
    public class NavigationPerformActionsSignal : Signal<NavigationStepModel>
    {
    }
}
