/*
 * Leaves a battle replay. A message id stored in the scene parameters sends the player to that
 * inbox message. Without one, the player goes back to the base management scene.
 */
namespace com.elroria.actionRTS.contexts.gameplay.controller.commands
{
    using System.Collections.Generic;
    using com.elroria.actionRTS.balancing.gen.enums;
    using com.elroria.actionRTS.contexts.main.enums;
    using com.elroria.actionRTS.contexts.main.model;
    using com.elroria.actionRTS.contexts.main.signals;
    using com.elroria.actionRTS.contexts.main.signals.vos;
    using strange.extensions.command.impl;

    public class ExitBattleReplayCommand : Command
    {
        [Inject]
        public ShowMeSignal ShowMeSignal { get; set; }

        [Inject]
        public LoadPreviousSceneSignal LoadPreviousSceneSignal { get; set; }

        [Inject]
        public ISceneModel SceneModel { get; set; }

        public override void Execute()
        {
            object messageObject;
            SceneModel.Params.TryGetValue("MESSAGE_ID", out messageObject);
            // A missing or null entry becomes -1, and a stored id of -1 is treated the same way.
            int messageId = messageObject != null ? (int)messageObject : -1;
            if (messageId == -1)
            {
                // The previous scene is loaded with an empty parameter set.
                LoadPreviousSceneSignal.Dispatch(SceneEnum.BaseManagement, new Dictionary<string, object>());
            }
            else
            {
                ShowMeSignal.Dispatch(new ShowMeVO() { ConditionType = ConditionType.OpenInboxMessage, Data = messageId });
            }
        }
    }
}
