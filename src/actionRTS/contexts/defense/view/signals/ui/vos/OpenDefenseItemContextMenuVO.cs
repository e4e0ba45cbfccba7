using com.elroria.actionRTS.contexts.main.model;

namespace com.elroria.actionRTS.contexts.defense.view.signals.ui.vos
{
	/// <summary>
	/// Properties to open a context menu for a defensive item.
	/// </summary>
	public class OpenDefenseItemContextMenuVO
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
