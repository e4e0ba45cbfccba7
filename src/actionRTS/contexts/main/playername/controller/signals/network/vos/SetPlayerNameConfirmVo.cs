namespace com.elroria.actionRTS.contexts.main.playername.controller.signals.network.vos
{
	/// <summary>
	/// ViewObject for the SetPlayerNameConfirmSignal signal.
	/// Contains all information that were passed along with the server messages.
	/// </summary>
	public class SetPlayerNameConfirmVo
	{
		/// <summary>
		/// Holds the name the server accepted; it is set only on a successful response.
		/// </summary>
		public string Name
		{
			get;
			set;
		}
	}
}
