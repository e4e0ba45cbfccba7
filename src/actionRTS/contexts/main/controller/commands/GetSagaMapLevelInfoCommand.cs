/*
 * Sends a finish-repair request to the server for each unit process that is finished, and after
 * the responses are handled dispatches info about one saga map level. ServerRequestParams builds
 * the requests and sets unitsToFinish, and each HandleResponse call decreases the count and
 * applies any returned unit entity. When the count reaches zero, DispatchConfirmSignal reads the
 * level by SagaMapLevelId, converts its reward tables, and dispatches a SagaMapLevelInfoVO. The
 * counter is shared between request building and response handling, so requests must be built
 * before responses arrive.
 */
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.controller.signals.vo;
using com.elroria.actionRTS.contexts.main.model.sagaMap;
using com.elroria.actionRTS.contexts.main.vos;
using Extensions.External.DallaBex.messageHandling.controller.commands.@base.legacy;
using Gen.Com.Elroria.Rts.Commands.Data;
using Gen.Com.Elroria.Rts.Commands.Requests.Unit;
using Gen.Com.Elroria.Rts.Commands.Response.Unit;
using com.elroria.network.enums;
using strange.extensions.command.impl;
using System.Collections.Generic;

namespace com.elroria.actionRTS.contexts.main.controller.commands
{
    public class GetSagaMapLevelInfoCommand : AMultipleServerActionsCommand<RequestFinishRepairUnitNetwork, ResponseFinishRepairUnitNetwork>
	{
        /// <summary>
        /// Id of the saga map level whose info is dispatched once the responses are handled.
        /// </summary>
        [Inject]
        public int SagaMapLevelId { get; set; }

        [Inject]
        public ISagaMapService SagaMapService { get; set; }

        [Inject]
        public IStaticDataService StaticDataService { get; set; }

        [Inject]
        public IProcessesService ProcessesService { get; set; }

        [Inject]
        public IGameEntityService GameEntityService { get; set; }

        [Inject]
        public GetSagaMapLevelInfoConfirmSignal GetSagaMapLevelInfoConfirmSignal { get; set; }

        /// <summary>
        /// The number of finish requests still waiting for a response; it is set in
        /// ServerRequestParams and decreased in HandleResponse.
        /// </summary>
        int unitsToFinish;

        public GetSagaMapLevelInfoCommand()
        {

        }

        public override DataNetworkCommandNetwork.DataNetworkCommandType ServerCommand()
        {
            // Every request made by this command uses the FinishRepairUnit server command type.
            return DataNetworkCommandNetwork.DataNetworkCommandType.FinishRepairUnit;
        }

        /// <summary>
        /// One request is added for each finished unit process, identified by the element id from
        /// its entity token.
        /// </summary>
        public override List<RequestFinishRepairUnitNetwork> ServerRequestParams()
        {
            List<RequestFinishRepairUnitNetwork> requestFinishRepairUnitNetworks = new List<RequestFinishRepairUnitNetwork>();
            List<ProcessVO> unitProcesses = ProcessesService.GetUnitProcesses();
            // Reset before counting, so the counter matches the size of the list returned here.
            unitsToFinish = 0;

            for (int i = 0; i < unitProcesses.Count; i++)
            {
                if (unitProcesses[i].IsFinished)
                {
                    unitsToFinish++;
                    // Instant is false, so the request covers repairs that are already finished.
                    requestFinishRepairUnitNetworks.Add(new RequestFinishRepairUnitNetwork() { Instant = false, UnitId = unitProcesses[i].UnitEntityKey.EntityToken.ElementId });
                }
            }

            return requestFinishRepairUnitNetworks;
        }

        public override bool ValidateAction()
        {
            // No checks are made, so the command always goes ahead.
            return true;
        }

        public override bool HandleResponse(ServerCommandStatus status, ResponseFinishRepairUnitNetwork message)
        {
            // The counter drops on every response, failed ones included, so a failed request does
            // not hold back the confirm signal.
            unitsToFinish--;

            // The unit is updated only on success and only when a unit entity came back.
            if (status == ServerCommandStatus.SUCCESS && message != null && message.UnitEntity != null)
            {
                GameEntityService.UpdateUnit(message.UnitEntity);
            }//if

            // Reached on the response that brings the counter down to zero, so the confirm is
            // dispatched once, after the last response.
            if (unitsToFinish <= 0)
            {
                DispatchConfirmSignal();
            }

            return true;
        }

        private void DispatchConfirmSignal()
        {
            // The level is read at dispatch time, after the unit updates above have been applied.
            SagaMapLevelModel levelModel = SagaMapService.GetSagaMapLevel(SagaMapLevelId);

            // The star and map dictionaries are copied, and rewards and loot boxes go through the
            // same per-difficulty conversion.
            SagaMapLevelInfoVO levelInfoVO = new SagaMapLevelInfoVO()
            {
                ID = levelModel.ID,
                EarnedStars = new Dictionary<contexts.gameplay.enums.BattleDifficulty, int>(levelModel.EarnedStars),
                MapID = new Dictionary<contexts.gameplay.enums.BattleDifficulty, int>(levelModel.MapID),
                LevelType = levelModel.LevelType,
                IsUnlocked = levelModel.IsUnlocked,
                HasAvailableUnits = CheckAvailableUnitsForLevel(),
                AllowedUnitAmount = levelModel.AllowedUnitAmount,
                Rewards = ConvertToRewardVOs(levelModel.Rewards),
                LootBoxes = ConvertToRewardVOs(levelModel.LootBoxes)
            };

            GetSagaMapLevelInfoConfirmSignal.Dispatch(levelInfoVO);
        }

        bool CheckAvailableUnitsForLevel()
        {
            return false;
        }

        /// <summary>
        /// Builds a new dictionary with one entry per difficulty of the source; each reward list is
        /// converted by StaticDataService.
        /// </summary>
        Dictionary<contexts.gameplay.enums.BattleDifficulty, List<contexts.gameplay.view.signals.vo.RewardVO>> ConvertToRewardVOs(Dictionary<contexts.gameplay.enums.BattleDifficulty, List<SagaMapRewardModel>> rewards) 
        {
            Dictionary<contexts.gameplay.enums.BattleDifficulty, List<contexts.gameplay.view.signals.vo.RewardVO>> rewardVos = new Dictionary<contexts.gameplay.enums.BattleDifficulty, List<contexts.gameplay.view.signals.vo.RewardVO>>();
            foreach (KeyValuePair <contexts.gameplay.enums.BattleDifficulty, List<SagaMapRewardModel>> pair in rewards)
            {
                List<contexts.gameplay.view.signals.vo.RewardVO> convertedRewards = StaticDataService.ConvertToListOfRewardVOs(pair.Value);
                // Keys come from a source dictionary, so Add never sees a duplicate difficulty.
                rewardVos.Add(pair.Key, convertedRewards);
            }
            return rewardVos;
          
        }
    }
}
