using System.Collections.Generic;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.entities;
using com.elroria.gameEntity.model;
using com.elroria.ggLog;
using Extensions.External.DallaBex.messageHandling.controller.commands.@base;
using Gen.Com.Elroria.Rts.Commands.Data;
using Gen.Com.Elroria.Rts.Commands.Messages.Responses;
using Gen.Com.Elroria.Rts.Commands.Requests;
using Gen.Com.Elroria.Rts.Entities;

namespace com.elroria.actionRTS.contexts.main.cheats.controller.commands.network.@base
{
    /// <summary>
    /// Base of the developer cheats sent through the server's cheat command. The parameter list
    /// starts with CheatName; subclasses append their own parameters after calling
    /// base.AddParams. The cheat applies to the own player unless a subclass names another entity.
    /// </summary>
    public abstract class CheatCommand : ActionSyncServerCommand<RequestCheatNetwork, ResponseCheatNetwork>
    {
        [Inject]
        public IGameEntityService GameEntityService { get; set; }

        protected abstract string CheatName { get; }

        /// <summary>
        /// The entity the cheat applies to; null while the own player is unknown.
        /// </summary>
        protected virtual IGameEntityToken TargetEntityToken
        {
            get
            {
                PlayerEntity player = GameEntityService.GetOwnPlayer();
                return player == null ? null : player.GameEntityToken;
            }
        }

        protected override DataNetworkCommandNetwork.DataNetworkCommandType ServerCommand()
        {
            return DataNetworkCommandNetwork.DataNetworkCommandType.Cheat;
        }

        protected override bool ValidateAction()
        {
            return !string.IsNullOrEmpty(CheatName) && TargetEntityToken != null;
        }

        protected override RequestCheatNetwork ServerRequestParams()
        {
            IGameEntityToken token = TargetEntityToken;
            List<string> cheatParams = new List<string>();
            AddParams(cheatParams);
            return new RequestCheatNetwork
            {
                EntityToken = new DataBuffEntityTokenNetwork
                {
                    Type = new DataEntityTypeNetwork { Value = (DataEntityTypeNetwork.DataEntityTypeType)token.Type },
                    ElementId = token.ElementId,
                    EntityId = token.EntityId
                },
                Params = cheatParams
            };
        }

        protected virtual void AddParams(List<string> cheatParams)
        {
            cheatParams.Add(CheatName);
        }

        protected override void OnSuccessfulResponse(ResponseCheatNetwork message)
        {
            GGLog.Log("Cheat '" + CheatName + "' done", LogMessageType.ServerSync);
        }

        protected override LogMessageType LogMessageType
        {
            get { return LogMessageType.ServerSync; }
        }
    }
}
