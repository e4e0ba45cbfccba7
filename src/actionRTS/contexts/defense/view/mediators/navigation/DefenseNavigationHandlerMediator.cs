/*
 * Handles two navigation action types for the defense context: FocusCamera and OpenContextMenu
 * both open the DefenseStateManager context menu for a model id. Every other type goes to the base
 * handler. Both handled branches log a warning when their parameters are unusable, but they still
 * finish the action and report it as handled.
 */
using com.elroria.actionRTS.commons;
using com.elroria.actionRTS.contexts.defense.view.managers;
using com.elroria.actionRTS.navigation.enums;
using com.elroria.actionRTS.navigation.model.param;
using com.elroria.actionRTS.navigation.view.mediators;
using com.elroria.ggLog;

namespace com.elroria.actionRTS.contexts.defense.view.mediators.navigation
{
    public class DefenseNavigationHandlerMediator : ANavigationHandlerMediator
    {
        public override bool HandleAction(NavigationActionModel action)
        {
            if (action.Type == NavigationActionType.FocusCamera)
            {
                // The as-cast gives null when the params are of another type; a null TargetObject
                // is treated the same way.
                var param = action.Params as NavigationActionParam_FocusCamera;
                if (param != null && param.TargetObject != null)
                {
                    MonoSingleton<DefenseStateManager>.Instance.StartContextMenu(param.TargetObject.ModelUniqueId);
                }
                else
                {
                    GGLog.LogWarning("No params for focus camera or invalid target type.", com.elroria.ggLog.LogMessageType.Tutorial);
                }

                // Called whether or not the menu opened, so the navigation flow is never left
                // waiting on this action.
                ActionFinished();
                return true;
            }
            else if (action.Type == NavigationActionType.OpenContextMenu)
            {
                // Only the params object is checked here; ModelUniqueId itself is passed on
                // unchecked.
                var param = action.Params as NavigationActionParam_OpenContextMenu;
                if (param != null)
                {
                    MonoSingleton<DefenseStateManager>.Instance.StartContextMenu(param.ModelUniqueId);
                }
                else
                {
                    GGLog.LogWarning("No params for focus camera or invalid target type.", com.elroria.ggLog.LogMessageType.Tutorial);
                }

                ActionFinished();
                return true;
            }

            // Types not handled above go to the base class.
            return base.HandleAction(action);
        }
    }
}
