/*
 * Server command that asks the backend to collect the PvP retention chest. The base command is
 * given the network command type to send, an empty request body, and a mapping from server status
 * codes to command statuses. Its type arguments name the response type, the confirm signal
 * CollectPvpRetentionChestConfirmSignal and an empty confirm payload.
 */
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.main.retentionchests.controller.signals;
using Extensions.External.DallaBex.messageHandling.controller.commands.@base;
using Extensions.External.DallaBex.messageHandling.controller.commands.@base.vos;
using Gen.Com.Elroria.Rts.Commands.Data;
using Gen.Com.Elroria.Rts.Commands.Requests;
using Gen.Com.Elroria.Rts.Commands.Messages.Responses;

namespace com.elroria.actionRTS.contexts.main.retentionchests.controller.commands
{
    public class CollectPvpRetentionChestServerCommand : ConfirmActionSyncServerCommand<RequestPvpRetentionChestCollectNetwork, ResponsePvpRetentionChestCollectNetwork, CollectPvpRetentionChestConfirmSignal, EmptyConfirmVo>
    {
        protected override DataNetworkCommandNetwork.DataNetworkCommandType ServerCommand()
        {
            return DataNetworkCommandNetwork.DataNetworkCommandType.PvpRetentionChestCollect;
        }

        protected override RequestPvpRetentionChestCollectNetwork ServerRequestParams()
        {
            // The collect request carries no parameters.
            return new RequestPvpRetentionChestCollectNetwork();
        }

        /// <summary>
        /// Only PVP_RETENTION_CHEST_NOT_COLLECTABLE gets its own status, NotCollectible. Every
        /// other error code maps to Failed.
        /// </summary>
        protected override CommandStatusEnum MapServerError(DataStatusCodeNetwork.DataStatusCodeType dataStatusCodeType)
        {
            switch (dataStatusCodeType)
            {
                case DataStatusCodeNetwork.DataStatusCodeType.PVP_RETENTION_CHEST_NOT_COLLECTABLE:
                    return CommandStatusEnum.NotCollectible;
                default:
                    return CommandStatusEnum.Failed;
            }
        }
    }
}
