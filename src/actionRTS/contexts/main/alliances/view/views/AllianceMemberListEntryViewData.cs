/*
 * Per-row state for the member list: the member's data and whether its row is expanded.
 */
using com.elroria.actionRTS.contexts.main.alliances.vos;

namespace com.elroria.actionRTS.contexts.main.alliances.view.views
{
	public class AllianceMemberListEntryViewData
	{
		public bool IsExpanded { get; set; }

		public AllianceMemberVO MemberData { get; set; }
	}
}
