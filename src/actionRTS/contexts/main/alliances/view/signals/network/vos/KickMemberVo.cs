/*
 * Payload for a kick request: the target member's id and rank.
 */
namespace com.elroria.actionRTS.contexts.main.alliances.view.signals.network.vos
{
	public class KickMemberVo
	{
		#region -->> Properties
		public int MemberId { get; set; }
		public int MemberRank { get; set; }
		#endregion
	}
}
