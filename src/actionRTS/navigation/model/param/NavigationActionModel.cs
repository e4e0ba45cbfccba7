/*
 * Wraps one action's parameter object. Type is read from Params on each access, and
 * NavigationHandlerService.AddStep uses it to split steps.
 */
using com.elroria.actionRTS.navigation.enums;
using strange.extensions.command.api;
using strange.extensions.signal.impl;
using System;

namespace com.elroria.actionRTS.navigation.model.param
{
    public class NavigationActionModel
    {
        public NavigationActionModel(INavigationActionParam parameters)
        {
            Params = parameters;

            // Every new action starts with this true until a caller clears it.
            DisablesInputManager = true;
        }

        public bool DisablesInputManager { get; set; }

        public INavigationActionParam Params { get; set; }

        public NavigationActionType Type
        {
            get { return Params.Type; }
        }

    }
}
