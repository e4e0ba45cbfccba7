/*
 * Deletes an amount of one item, identified by its XmlId, on the server. The request copies both
 * values from the injected parameters, and validation requires both to be positive. On success the
 * confirm object is filled with the same XmlId and amount.
 */
namespace com.elroria.actionRTS.contexts.main.controller.commands.network
{
	using com.elroria.actionRTS.balancing.gen.enums;
	using com.elroria.actionRTS.balancing.gen.vos;
	using com.elroria.actionRTS.contexts.main.controller.commands.network.vos;
	using com.elroria.actionRTS.contexts.main.controller.services;
	using com.elroria.actionRTS.contexts.main.controller.signals.server;
	using com.elroria.actionRTS.contexts.main.controller.utils;
	using com.elroria.actionRTS.contexts.main.vos;
	using Extensions.External.DallaBex.messageHandling.controller.commands.@base;
	using Gen.Com.Elroria.Rts.Commands.Data;
	using Gen.Com.Elroria.Rts.Commands.Messages.Responses;
	using Gen.Com.Elroria.Rts.Commands.Requests;

	public class DeleteConsumableServerCommand : ConfirmActionSyncServerCommand<RequestDeleteItemNetwork, ResponseDeleteItemNetwork, DeleteConsumableConfirmSignal, DeleteConsumableConfirmVO>
    {
        #region injected objects

		[Inject]
		public DeleteConsumableVO Params { get; set; }

        #endregion

        #region implemented abstract members of Command

        protected override DataNetworkCommandNetwork.DataNetworkCommandType ServerCommand()
        {
            return DataNetworkCommandNetwork.DataNetworkCommandType.DeleteItem;
        }

        protected override RequestDeleteItemNetwork ServerRequestParams()
        {
            return new RequestDeleteItemNetwork
            {
				Amount = Params.Amount,
				XmlId = Params.XmlId,
            };
        }
        protected override bool ValidateAction(ref CommandStatusEnum requestStatus)
        {
            // Null parameters, a zero or negative amount, or a non-positive XmlId all fail
            // validation; requestStatus is left unchanged.
            return Params != null && Params.Amount > 0 && Params.XmlId > 0;
        }

        protected override void OnSuccessfulResponse(ResponseDeleteItemNetwork message, DeleteConsumableConfirmVO confirmVo)
		{
			// Falls back to a new confirm object when none is supplied.
			if (confirmVo == null)
				confirmVo = new DeleteConsumableConfirmVO();
			
			// Values come from the request parameters, not from the server response.
			confirmVo.XmlId = Params.XmlId;
			confirmVo.Amount = Params.Amount;
		}

        #endregion
    }
}
