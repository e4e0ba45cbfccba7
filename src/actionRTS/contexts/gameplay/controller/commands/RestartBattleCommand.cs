/*
 * Reloads the Gameplay scene with the parameters held by the scene model, passing false as the
 * third LoadSceneSignal argument.
 */
using com.elroria.actionRTS.contexts.main.signals;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.contexts.main.enums;

using strange.extensions.command.impl;

namespace com.elroria.actionRTS.contexts.gameplay.controller.commands
{
    public class RestartBattleCommand : Command
    {
        [Inject]
        public LoadSceneSignal LoadSceneSignal { get; set; }

        [Inject]
        public ISceneModel SceneModel { get; set; }

        public override void Execute()
        {
            LoadSceneSignal.Dispatch(SceneEnum.Gameplay, SceneModel.Params, false);
        }
    }
}
