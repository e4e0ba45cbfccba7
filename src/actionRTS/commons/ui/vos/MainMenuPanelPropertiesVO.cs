/*
 * Carries what the main menu panel shows: the recommended quest, the completed log quests, counts
 * of unread messages, units to repair and new defense items, and the PvP unlock state with the
 * player level it requires.
 */
using com.elroria.actionRTS.contexts.main.model.quests;
using com.elroria.actionRTS.ui.vos;

using System.Collections.Generic;

namespace com.elroria.actionRTS.commons.ui.vos	{
	public class MainMenuPanelPropertiesVO : IScreenPropertiesVO {
		public IQuestModel RecommendedQuest {
			get;
			set;
		}

		public List<IQuestModel> CompletedLogQuests {
			get;
			set;
		}

		public int UnreadMessages {
			get;
			set;
		}

		public int UnitsToRepair {
			get;
			set;
		}

		public int NewDefenseItems {
			get;
			set;
		}

		public bool IsPvpUnlocked {
			get;
			set;
		}

		public int RequiredPlayerLevelToUnlockPvp {
			get;
			set;
		}

		public MainMenuPanelPropertiesVO() {
		}
	}	
}
