/*
 * Sends the player back to the scene recorded as previous in ISceneModel. When that scene cannot
 * be returned to, the command substitutes the injected fallback scene and writes an external log
 * entry.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.main.enums;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.contexts.main.signals;
using com.elroria.externalLogging.vos;
using com.elroria.ggLog;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.contexts.main.controller.commands
{
    public class LoadPreviousSceneCommand : Command
    {
        [Inject] public LoadSceneSignal LoadSceneSignal { get; set; }
        [Inject] public ISceneModel SceneModel { get; set; }
        
        [Inject] public SceneEnum FallbackScene { get; set; }
        [Inject] public Dictionary<string, object> Params { get; set; }

        public override void Execute()
        {     
            SceneEnum previousScene = SceneModel.PreviousScene;
            
            // Rejected targets are None, Intro, Reset, Start, Transition, and the scene that is
            // currently active. For example, a PreviousScene of Transition, or one equal to
            // ActiveScene, is replaced by FallbackScene.
            if (previousScene == SceneEnum.None || previousScene == SceneEnum.Intro || previousScene == SceneEnum.Reset || previousScene == SceneEnum.Start || previousScene == SceneEnum.Transition || previousScene == SceneModel.ActiveScene)
            {
                previousScene = FallbackScene;
                // The message uses SceneModel.PreviousScene, so it records the rejected scene
                // rather than the fallback that replaced it in the local variable.
                ExtLogVO log = new ExtLogVO("7000", "7001", "Could not restore previous scene: "+SceneModel.PreviousScene);
                GGLog.LogToSplunk(log);
            }
            
            // The injected Params pass through unchanged, and the load is never flagged as
            // initial.
            LoadSceneSignal.Dispatch(previousScene, Params, false);
        }
    }
}
