/*
 * Payload holding the id of the alliance to join. ToString prints it as "AllianceId: " followed by
 * the id, for example AllianceId: 42.
 */
namespace com.elroria.actionRTS.contexts.main.alliances.view.signals.network.vos
{
	public class JoinAllianceVO
	{
		#region -->> Properties
		public int AllianceId { get; set; }
		#endregion

		#region -->> Overridden methods
		public override string ToString()
		{
			return $"{nameof(this.AllianceId)}: {this.AllianceId}";
		}
		#endregion
	}
}
