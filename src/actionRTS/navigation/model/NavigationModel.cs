/*
 * Holds the shared queue of pending steps, and NavigationHandlerService treats index 0 as the
 * current step.
 */
using com.elroria.actionRTS.navigation.model.param;
using strange.extensions.signal.impl;
using System.Collections.Generic;

namespace com.elroria.actionRTS.navigation.model
{
    public class NavigationModel
    {
        //stores all pending steps
        public List<NavigationStepModel> StepsToPerform = new List<NavigationStepModel>();
    }
}
