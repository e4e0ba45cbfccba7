using com.elroria.actionRTS.contexts.main.model;

namespace com.elroria.actionRTS.contexts.defense.view.signals.ui.vos
{
	/// <summary>
	/// Properties that are needed for updating the defensive item context menu.
	/// </summary>
	public class UpdateDefenseItemContextMenuVO
	{
		/// <summary>
		/// Gets or sets the model unique identifier.
		/// </summary>
		/// <value>
		/// The model unique identifier.
		/// </value>
		public ServerEntityKey ModelUniqueId { get; set; }
	}
}
