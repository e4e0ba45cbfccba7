/*
 * Holds the string keys that name each dialog screen, one public const per dialog, each value
 * spelled exactly like its field name. The keys are plain strings, so any lookup by name matches
 * only exact text, and a mistyped literal elsewhere still compiles but finds nothing.
 */
namespace com.elroria.actionRTS.commons.ui.constants
{
	/// <summary>
	/// Because these are const, the compiler copies their values into every assembly that uses
	/// them. Changing a value therefore means rebuilding those users as well.
	/// </summary>
	public class DialogConstants
	{
		public const string AllianceDialog = "AllianceDialog";
		public const string AllianceJoinFoundDialog = "AllianceJoinFoundDialog";
		public const string ArmyManagementDialog = "ArmyManagementDialog";
		public const string BattleDetailDialog = "BattleDetailDialog";
		public const string BattleResultDialog = "BattleResultDialog";
		public const string BuildingInfoSlim = "BuildingInfoSlim";
		public const string BuildingSelectionDialog = "BuildingSelectionDialog";
		/// <summary>
		/// ChestPvE, ChestPvECollect, BuildingInfoSlim and UnitLevelUp do not end in Dialog, so the
		/// key cannot be formed by appending that suffix to a name.
		/// </summary>
		public const string ChestPvE = "ChestPvE";
		public const string ChestPvECollect = "ChestPvECollect";
		public const string ConfirmationDialog = "ConfirmationDialog";
		public const string ConstructionBusyDialog = "ConstructionBusyDialog";
		public const string ConstructionConfirmationDialog = "ConstructionConfirmationDialog";
		public const string ConsumableInfoDialog = "ConsumableInfoDialog";
		public const string ConsumableDeleteDialog = "ConsumableDeleteDialog";
		public const string CurrentProcessesDialog = "CurrentProcessesDialog";
		public const string DemolishConfirmationDialog = "DemolishConfirmationDialog";
		public const string EnemyFoundDialog = "EnemyFoundDialog";
		public const string EventStreamDialog = "EventStreamDialog";
		public const string FeedbackDialog = "FeedbackDialog";
		public const string GoogleGameServicesDialog = "GoogleGameServicesDialog";
		public const string HelpDialog = "HelpDialog";
		public const string InboxDialog = "InboxDialog";
		public const string InboxMessageDialog = "InboxMessageDialog";
		public const string InventoryDialog = "InventoryDialog";
		public const string JoinAllianceConfirmationDialog = "JoinAllianceConfirmationDialog";
		public const string LanguageConfirmationDialog = "LanguageConfirmationDialog";
		public const string LanguageDialog = "LanguageDialog";
		public const string LevelUpDialog = "LevelUpDialog";
		public const string LookingForOpponentDialog = "LookingForOpponentDialog";
		public const string MatchmakingDialog = "MatchmakingDialog";
		public const string MissingHCDialog = "MissingHCDialog";
		public const string MissingResourcesDialog = "MissingResourcesDialog";
		public const string PlayerNameDialog = "PlayerNameDialog";
		public const string PointEventDialog = "PointEventDialog";
		public const string PointEventRewardDialog = "PointEventRewardDialog";
		/// <summary>
		/// The key spellings differ from the view types bound in UICommonConfig. The keys are
		/// PrimeDayDialog and PrimetimeDialog, while the views are PrimeDaysDialogView and
		/// PrimeTimeDialogView, so a key cannot be derived from a view class name.
		/// </summary>
		public const string PrimeDayDialog = "PrimeDayDialog";
		public const string PrimeDayRewardDialog = "PrimeDayRewardDialog";
		public const string PrimetimeDialog = "PrimetimeDialog";
		public const string QuestCompletedDialog = "QuestCompletedDialog";
		public const string QuestDialog = "QuestDialog";
		public const string RankingDialog = "RankingDialog";
		public const string RateMeDialog = "RateMeDialog";
		public const string RateMeFeedbackDialog = "RateMeFeedbackDialog";
		public const string RetentionChestPveDialog = "RetentionChestPveDialog";
		public const string SaveGameRestoredDialog = "SaveGameRestoredDialog";
		public const string ShopDialog = "ShopDialog";
		public const string StageDialog = "StageDialog";
		public const string UnitLevelUp = "UnitLevelUp";
		public const string UnitManagementDialog = "UnitManagementDialog";
		public const string UnitXPRewardDialog = "UnitXPRewardDialog";
		public const string UnlockSlotDialog = "UnlockSlotDialog";
        
	}

	
}
