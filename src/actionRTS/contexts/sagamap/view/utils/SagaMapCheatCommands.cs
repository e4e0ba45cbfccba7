/*
 * Console cheat commands for the saga map scene. Register and Unregister add and remove this
 * type's [CommandHandler] methods with the command handler system. Each command reaches the game
 * through an injection binder that is found lazily from the scene's SagaMapContext object.
 */
using Opencoding.CommandHandlerSystem;
using com.elroria.actionRTS.ui.signals;
using com.elroria.actionRTS.ui.vos;
using com.elroria.actionRTS.ui;
using com.elroria.actionRTS.contexts.sagamap.startup;
using strange.extensions.context.impl;
using strange.extensions.injector.api;
using com.elroria.actionRTS.ui.enums;
using com.elroria.actionRTS.contexts.main.rateme.view.vos;

namespace com.elroria.actionRTS.contexts.sagamap.view.utils
{
    public class SagaMapCheatCommands
    {
        private static MVCSContext strangeContext;
        public static MVCSContext StrangeContext
        {
            get
            {
                // The context is looked up on first access and cached in a static field. While no
                // object named SagaMapContext exists, the result stays null and the search repeats
                // on the next access. The as cast yields null if the context is not an
                // MVCSContext.
                if(strangeContext == null)
                {
                    UnityEngine.GameObject contextObj = UnityEngine.GameObject.Find("SagaMapContext");
                    if(contextObj != null)
                    {
                        SagaMapContextEntryPoint entryPoint = contextObj.GetComponent<SagaMapContextEntryPoint>();
                        strangeContext = entryPoint.context as MVCSContext;
                    }
                }
                return strangeContext;
            }
        }

        private static IInjectionBinder strangeBinder;
        public static IInjectionBinder StrangeBinder
        {
            get
            {
                // The binder is cached only once a context has been found, so a null binder means
                // no context has been found yet.
                if(strangeBinder == null && StrangeContext != null)
                {
                    strangeBinder = StrangeContext.injectionBinder;
                }
                return strangeBinder;
            }
        }

        public static void Register()
        {
            CommandHandlers.RegisterCommandHandlers(typeof(SagaMapCheatCommands));
        }

        public static void Unregister()
        {
            CommandHandlers.UnregisterCommandHandlers(typeof(SagaMapCheatCommands));
        }

        [CommandHandler]
        public static void rateMeShow()
        {
            // Without a binder the command returns without opening anything.
            if(StrangeBinder == null)
            {
                return;
            }

            // The signal instance comes from the scene context's binder, so the dialog opens
            // through the same signal the saga map mediators use.
            OpenDialogSignal openDialogSignal = StrangeBinder.GetInstance<OpenDialogSignal>();
            ScreenIdentifier screenIdentifier = new ScreenIdentifier("RateMeDialog", "Default");
            RateMeDialogPropertiesVO properties = new RateMeDialogPropertiesVO();
            OpenDialogVO openDialogVO = new OpenDialogVO(screenIdentifier, properties);
            openDialogSignal.Dispatch(openDialogVO, DialogPriority.ForceForeground);
        }
    }
}
