using com.elroria.actionRTS.contexts.main.signals;
using strange.extensions.command.api;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace com.elroria.actionRTS.strangeioc
{
    /// <summary>
    /// Context of one game scene. After mapping, Start runs the scene's init commands (from
    /// getInitCommands) once, in sequence, and ends the sequence by announcing the loaded scene
    /// through SceneLoadedSignal.
    /// </summary>
    public abstract class ASceneContext : ACustomContext
    {
        protected ASceneContext(MonoBehaviour view, bool autoStartup) : base(view, autoStartup)
        {
        }

        protected override void mapBindings()
        {
            base.mapBindings();
            injectionBinder.Bind<SceneContextInitSignal>().ToSingleton();
        }

        public override IContext Start()
        {
            base.Start();

            ICommandBinding initSequence = commandBinder.Bind<SceneContextInitSignal>().InSequence().Once();
            getInitCommands(initSequence);
            initSequence.To<SceneContextReadyCommand>();

            injectionBinder.GetInstance<SceneContextInitSignal>().Dispatch();
            return this;
        }

        /// <summary>
        /// Adds the scene's init commands to the sequence, in the order they must run.
        /// </summary>
        protected virtual void getInitCommands(ICommandBinding initSequence)
        {
        }
    }

    /// <summary>
    /// Starts the init sequence of a scene context.
    /// </summary>
    public class SceneContextInitSignal : Signal
    {
    }

    /// <summary>
    /// Last step of a scene context's init sequence: reports the active scene as loaded (when the
    /// main context that handles scene loading is there), then starts the queued navigation steps
    /// (tutorial, teachings); with none, NavigationFinishedSignal tells the scene to start.
    /// </summary>
    public class SceneContextReadyCommand : Command
    {
        public override void Execute()
        {
            SceneLoadedSignal sceneLoadedSignal = injectionBinder.GetInstance<SceneLoadedSignal>();
            if (sceneLoadedSignal != null)
            {
                sceneLoadedSignal.Dispatch(SceneManager.GetActiveScene().name);
                injectionBinder.GetInstance<com.elroria.actionRTS.navigation.signals.NavigationCheckSignal>().Dispatch();
            }
        }
    }
}
