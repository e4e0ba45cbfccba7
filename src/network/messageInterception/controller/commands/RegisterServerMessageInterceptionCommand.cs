/*
 * Stores the injected receiver under the injected request id in the shared interception model,
 * replacing any earlier entry and restarting its timeout countdown.
 */
namespace com.elroria.network.messageInterception.controller.commands
{
	using strange.extensions.command.impl;

	public class RegisterServerMessageInterceptionCommand : Command
	{
		[Inject]
		public int RequestID { get; set; }

		[Inject]
		public IInterceptionReceiverCommand Receiver { get; set; }

		[Inject]
		public ServerMessageInterceptionModel InterceptionModel { get; set; }

		public override void Execute()
		{
			this.InterceptionModel.RegisterInterceptorForKey(this.Receiver, this.RequestID);
		}
	}
}
