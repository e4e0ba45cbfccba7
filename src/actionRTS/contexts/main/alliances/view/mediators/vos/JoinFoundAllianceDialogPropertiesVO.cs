/*
 * Passes the hard-currency cost of founding an alliance to the join-or-found dialog.
 */
namespace com.elroria.actionRTS.contexts.main.alliances.view.mediators.vos
{
	using com.elroria.actionRTS.ui.vos;

	public class JoinFoundAllianceDialogPropertiesVO: IScreenPropertiesVO
	{
		#region -->> Properties
		public int FoundCost { get; set; }
		#endregion
	}
}
