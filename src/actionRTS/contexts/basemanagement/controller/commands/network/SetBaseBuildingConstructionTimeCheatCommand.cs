/*
 * Sends the construction-time cheat with the injected remaining duration as an extra parameter
 * and, once the server accepts it, loads the reset scene.
 */
using com.elroria.actionRTS.contexts.main.cheats.controller.commands.network.@base;
using com.elroria.actionRTS.contexts.main.enums;
using Gen.Com.Elroria.Rts.Commands.Messages.Responses;
using System;

namespace com.elroria.actionRTS.contexts.basemanagement.controller.commands.network
{
    public class SetBaseBuildingConstructionTimeCheatCommand : CheatCommand
    {
        #region Properties

        protected override string CheatName
        {
            get { return "baseBuildingConstructionTime"; }
        }

        [Inject] public Int32 RemainingDuration { get; set; }

        #endregion

        #region Protected

        protected override void AddParams(System.Collections.Generic.List<string> cheatParams)
        {
            base.AddParams(cheatParams);
            // Appended after the base parameters, so the duration follows whatever the base class
            // adds.
            cheatParams.Add(RemainingDuration.ToString());
        }

        protected override void OnSuccessfulResponse(ResponseCheatNetwork message)
        {
            base.OnSuccessfulResponse(message);

            // The scene name is the enum value's text followed by "Scene".
            string sceneName = SceneEnum.Reset + "Scene";
            UnityEngine.SceneManagement.SceneManager.LoadScene(sceneName);
        }

        #endregion
    }
}
