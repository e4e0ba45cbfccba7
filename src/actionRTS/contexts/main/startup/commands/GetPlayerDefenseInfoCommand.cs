/*
 * Fetches the player's defense base and applies it as the active defense layout in two steps. On a
 * successful response, DefenseSyncHelper uses the game entity service to turn the defense base
 * into a DefenseLayoutMappingsVO, which is kept in mappingsVo. Entity updates use the PostProcess
 * strategy; once they are finished, the stored mappings become the active layout and the confirm
 * signal is dispatched. Logging for this command uses the ServerSync type.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.main.controller.enums;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.controller.signals;
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.main.vos;
using com.elroria.ggLog;
using Extensions.External.DallaBex.messageHandling.controller.commands.@base;
using Gen.Com.Elroria.Rts.Commands.Data;
using Gen.Com.Elroria.Rts.Commands.Messages.Responses.Defense;
using Gen.Com.Elroria.Rts.Commands.Requests.Defense;
using Gen.Com.Elroria.Warlands.Protocol.Data;


namespace com.elroria.actionRTS.contexts.main.startup.commands {
    public class GetPlayerDefenseInfoCommand : ActionSyncServerCommand<RequestDefenseBaseInfoNetwork, ResponseDefenseBaseInfoNetwork>
    {
        /// <summary>
        /// Carries the mappings from OnSuccessfulResponse to HandleUpdatesFinished; it stays null
        /// until a successful response has been handled.
        /// </summary>
        private DefenseLayoutMappingsVO mappingsVo;

        [Inject]
        public IDefenseService DefenseService { get; set; }

        [Inject]
        public GetPlayerDefenseInfoConfirmSignal GetPlayerDefenseInfoConfirmSignal { get; set; }

        [Inject]
        public IGameEntityService GameEntityService { get; set; }

        protected override LogMessageType LogMessageType
        {
            get { return LogMessageType.ServerSync; }
        }

        protected override EntityUpdatesHandlingStrategy EntityUpdatesHandlingStrategy
        {
            get { return EntityUpdatesHandlingStrategy.PostProcess; }
        }

        protected override void OnSuccessfulResponse(ResponseDefenseBaseInfoNetwork message)
        {
            mappingsVo = DefenseSyncHelper.CreateMappingVOs(GameEntityService, message.DefenseBase);
        }

        protected override DataNetworkCommandNetwork.DataNetworkCommandType ServerCommand()
        {
            return DataNetworkCommandNetwork.DataNetworkCommandType.DefenseBaseInfo;
        }

        protected override RequestDefenseBaseInfoNetwork ServerRequestParams()
        {
            return new RequestDefenseBaseInfoNetwork();
        }

        protected override void HandleUpdatesFinished(List<DataEntityUpdateNetwork> entityUpdates)
        {
            // If no mappings were stored, the active layout is left as it is, but the confirm
            // signal below is still dispatched.
            if (mappingsVo != null)
            {
                DefenseService.SetActiveLayout(mappingsVo);
            }

            GetPlayerDefenseInfoConfirmSignal.Dispatch();
        }
    }
}
