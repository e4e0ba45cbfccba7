/*
 * Payload naming, by integer id, the alliance whose public info is requested.
 */
namespace com.elroria.actionRTS.contexts.main.alliances.view.signals.network.vos
{
	public class GetAlliancePublicInfoVo
	{
		#region -->> Properties
		public int AllianceId { get; set; }
		#endregion
	}
}
