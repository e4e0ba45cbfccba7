/*
 * Holds what the join confirmation dialog needs: the alliance entry to show and the action run
 * when the player confirms.
 */
namespace com.elroria.actionRTS.contexts.main.alliances.view.mediators.vos
{
	using System;

	using com.elroria.actionRTS.contexts.main.alliances.vos;
	using com.elroria.actionRTS.ui.vos;

	public class JoinAllianceConfirmationDialogPropertiesVO : IScreenPropertiesVO
	{
		#region -->> Properties
		public AllianceEntryVO AllianceInfo { get; set; }

		public Action ConfirmationCallback { get; set; }
		#endregion
	}
}
