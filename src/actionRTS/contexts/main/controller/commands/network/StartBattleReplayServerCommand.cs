/*
 * Requests the stored replay of a PvP battle and, on success, opens the gameplay scene in replay
 * mode. The battle id and message id come from the injected StartBattleReplayVO. ValidateAction
 * lets the request through only for a present VO with a real server id. The confirm-action base
 * class handles the response, and OnSuccessfulResponse deserializes the replay and hands it to the
 * scene loader as a parameter dictionary.
 */
using com.elroria.actionRTS.contexts.gameplay.enums;
using com.elroria.actionRTS.contexts.main.controller.commands.network.vos;
using com.elroria.actionRTS.contexts.main.controller.signals.server;
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.main.enums;
using com.elroria.actionRTS.contexts.main.model.network;
using com.elroria.actionRTS.contexts.main.signals;
using com.elroria.actionRTS.contexts.main.vos;
using com.elroria.actionRTS.utils.helpers;
using Extensions.External.DallaBex.messageHandling.controller.commands.@base;
using Gen.Com.Elroria.Rts.Commands.Data;
using Gen.Com.Elroria.Rts.Commands.Messages.Responses;
using Gen.Com.Elroria.Rts.Commands.Requests;
using System.Collections.Generic;

namespace com.elroria.actionRTS.contexts.main.controller.commands.network
{
    public class StartBattleReplayServerCommand : ConfirmActionSyncServerCommand<RequestGetBattleReplayNetwork, ResponseGetBattleReplayNetwork, StartBattleReplayConfirmSignal, StartBattleReplayConfirmVO>
    {
        [Inject]
        public StartBattleReplayVO replayVO { get; set; }

        [Inject]
        public LoadSceneSignal LoadSceneSignal { get; set; }

        protected override DataNetworkCommandNetwork.DataNetworkCommandType ServerCommand()
        {
            return DataNetworkCommandNetwork.DataNetworkCommandType.GetBattleReplay;
        }

        protected override RequestGetBattleReplayNetwork ServerRequestParams()
        {
            var request = new RequestGetBattleReplayNetwork
            {
                PvpBattleId = replayVO.ServerBattleId
            };
            return request;
        }

        protected override bool ValidateAction(ref CommandStatusEnum requestStatus)
        {
            // A ServerBattleId of -1 marks a VO with no battle to fetch. This method returns false
            // without writing requestStatus, so the status stays whatever the caller passed in.
            return replayVO != null && replayVO.ServerBattleId != -1;
        }

        protected override void OnSuccessfulResponse(ResponseGetBattleReplayNetwork message, StartBattleReplayConfirmVO confirmVo)
        {
            if (confirmVo == null)
            {
                confirmVo = new StartBattleReplayConfirmVO();
            }
            confirmVo.MessageId = replayVO.MessageId;
            // The replay arrives as serialized bytes in the response and is turned into ReplayData
            // before the scene is loaded. The allowed unit amount is read from its BattleInitData.
            var replayData = SerializationHelper.Deserialize<ReplayData>(message.ReplayData);
            // The gameplay scene reads these string keys, so renaming one breaks the replay
            // hand-off. MESSAGE_ID repeats the id also stored on the confirm VO.
            var sceneParams = new Dictionary<string, object>();
            sceneParams["REPLAY_DATA"] = replayData;
            sceneParams["BATTLE_TYPE"] = BattleType.PvpReplay;
            sceneParams["MESSAGE_ID"] = replayVO.MessageId;
            sceneParams["ALLOWED_UNIT_AMOUNT"] = replayData.BattleInitData.allowedUnitAmount;

            LoadSceneSignal.Dispatch(SceneEnum.Gameplay, sceneParams, false);
        }
    }

}
