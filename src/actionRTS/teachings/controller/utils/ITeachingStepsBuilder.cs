/*
 * Contract that expands one TeachingModel into the list of navigation steps that present it.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.navigation.model.param;
using com.elroria.actionRTS.teachings.model;

namespace com.elroria.actionRTS.teachings.controller.utils
{
    public interface ITeachingStepsBuilder
    {
        List<NavigationStepModel> CreateStepsFor(TeachingModel teaching);
    }
}
