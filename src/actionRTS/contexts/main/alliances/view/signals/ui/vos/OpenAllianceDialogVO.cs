/*
 * Request for the alliance dialog. The join and found mediators leave InitialPage at its enum
 * default.
 */
namespace com.elroria.actionRTS.contexts.main.alliances.view.signals.ui.vos
{
	using com.elroria.actionRTS.contexts.main.alliances.controller.enums;

	public class OpenAllianceDialogVO
	{
		#region -->> Properties
		public AllianceDialogPage InitialPage { get; set; }
		#endregion
	}
}
