/*
 * Carries the data for opening the alliance dialog: the alliance entry, its chat messages, the
 * page to show first, and the viewer's member permissions. It only holds settable properties and
 * has no logic.
 */
namespace com.elroria.actionRTS.contexts.main.alliances.view.mediators.vos
{
	using System.Collections.Generic;

	using com.elroria.actionRTS.contexts.main.alliances.controller.enums;
	using com.elroria.actionRTS.contexts.main.alliances.vos;
	using com.elroria.actionRTS.contexts.main.chats.view.vos;
	using com.elroria.actionRTS.ui.vos;

	public class AllianceDialogPropertiesVO : IScreenPropertiesVO
	{
		#region -->> Properties
		public AllianceEntryVO AllianceInfo { get; set; }

		public List<ChatMessageVO> ChatMessages { get; set; }

		public AllianceDialogPage InitialPage { get; set; }

		public AllianceMemberPermission Permissions { get; set; }
		#endregion
	}
}
