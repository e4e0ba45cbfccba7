/*
 * Exposes base-management cheat commands through the command handler system, and lazily finds and
 * caches the StrangeIoC context and injection binder of the scene's base management context.
 * Register must run before the handler methods can be invoked from that system. Unregister removes
 * them and clears both cached references, so the next access searches the scene again.
 */
using strange.extensions.context.impl;
using strange.extensions.injector.api;
using UnityEngine;
using Opencoding.CommandHandlerSystem;
using com.elroria.actionRTS.contexts.basemanagement.view.views.basemanagement;

namespace com.elroria.actionRTS.contexts.basemanagement.view.utils
{
    public class BaseManagementCheatCommands
    {
        static MVCSContext strangeContext;

        public static MVCSContext StrangeContext
        {
            get
            {
                // Looks the context up only while nothing is cached; if no game object named
                // BaseManagementContext exists, null is returned and the search repeats on the
                // next access.
                if (strangeContext == null)
                {
                    var baseManagementContextGameObject = GameObject.Find("BaseManagementContext");
                    if (baseManagementContextGameObject != null)
                    {
                        var baseManagemnetContextEntryPoint = baseManagementContextGameObject.GetComponent<com.elroria.actionRTS.contexts.basemanagement.startup.BaseManagementContextEntryPoint>();
                        // The as cast yields null when the entry point's context is not an
                        // MVCSContext, which leaves the cache empty.
                        strangeContext = baseManagemnetContextEntryPoint.context as MVCSContext;
                    }
                }
                return strangeContext;
            }
        }
        
        static IInjectionBinder strangeBinder;
        public static IInjectionBinder StrangeBinder
        {
            get
            {
                // Goes through the StrangeContext getter, so reading the binder also triggers the
                // context lookup; it stays null while no context can be found.
                if (strangeBinder == null && StrangeContext != null)
                {
                    strangeBinder = StrangeContext.injectionBinder;
                }
                return strangeBinder;
            }
        }

        public BaseManagementCheatCommands()
        {}

        public static void Register()
        {
            CommandHandlers.RegisterCommandHandlers(typeof(BaseManagementCheatCommands));
        }

        public static void Unregister()
        {
            CommandHandlers.UnregisterCommandHandlers(typeof(BaseManagementCheatCommands));
            // The static caches persist past the context, so without clearing them later access
            // would return the old context and binder.
            strangeContext = null;
            strangeBinder = null;
        }

        /// <summary>
        /// Forwards the typed index to the first BaseManagementCameraView found in the scene;
        /// nothing happens when no such view exists.
        /// </summary>
        [CommandHandler(Description="Type an index of properties")]
        public static void SetBaseManagementCameraProperties(int index)
        {
            var baseManagementCameraView = GameObject.FindObjectOfType<BaseManagementCameraView>();
            if (baseManagementCameraView != null)
                {
                    baseManagementCameraView.SetProperties(index);
                }
        }
    }
}
