/*
 * Builds and opens the main menu panel on the priority layer with its counts and flags: the
 * recommended quest, completed quests, units to repair, unread messages, the PvP unlock state and
 * new defense items. CreateVO reads all values from the injected services in one pass, and Execute
 * only dispatches the result.
 */
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.model.defense;
using com.elroria.actionRTS.contexts.main.model.quests;
using com.elroria.actionRTS.dao;
using com.elroria.actionRTS.ui;
using com.elroria.actionRTS.ui.enums;
using com.elroria.actionRTS.ui.signals;
using com.elroria.actionRTS.ui.vos;
using strange.extensions.command.impl;
using System.Linq;

namespace com.elroria.actionRTS.commons.ui.controller.commands
{
    public class OpenMainMenuPanelCommand : Command
    {
        public OpenMainMenuPanelCommand()
        { }

        [Inject]
        public IDefenseDAO DefenseDAO { get; set; }

        [Inject]
        public IDefenseService DefenseService { get; set; }

        [Inject]
        public IGameEntityService GameEntityService { get; set; }

        [Inject]
        public IInboxService InboxService { get; set; }

        [Inject]
        public OpenPanelSignal OpenPanelSignal { get; set; }

        [Inject]
        public IQuestService QuestService { get; set; }

        [Inject]
        public IStaticDataService StaticDataService { get; set; }

        public override void Execute()
        {
            OpenPanelVO openPanelVO = CreateVO();

            OpenPanelSignal.Dispatch(openPanelVO);
        }

        protected OpenPanelVO CreateVO()
        {
            int playerLevel = GameEntityService.GetOwnPlayer().GetCurrentLevel();
            int requiredPlayerLevelToUnlockPvp = StaticDataService.GetRequiredPlayerLevelToUnlockPvp();

            var defenseItems = DefenseService.GetDefenseStorageItems();
            // Sums TotalAmount over all stored defense items; an empty storage sums to 0.
            int defenseAmountSum = defenseItems.Sum((IDefenseStorageItemModel defenseItem) =>
            {
                return defenseItem.TotalAmount;
            });
            // New items are the total minus the last seen amount kept by the DAO, so 12 stored and
            // 9 seen gives 3; a total below the seen amount gives a negative number.
            int newDefenseAmount = defenseAmountSum - DefenseDAO.GetLastSeenAmount();

            // Completed quests are filtered to those visible in the quest log, and PvP counts as
            // unlocked when the player level reaches the requirement, so level 10 with a
            // requirement of 10 is unlocked.
            return new OpenPanelVO(new ScreenIdentifier("MainMenuPanel", "Default"), new MainMenuPanelPropertiesVO()
            {
                RecommendedQuest = QuestService.GetRecommendedQuest(),
                CompletedLogQuests = QuestService.GetCompletedQuests().Where(QuestService.IsVisibleInQuestLog).ToList(),
                UnitsToRepair = GameEntityService.GetUnitsToRepairAmount(),
                UnreadMessages = InboxService.GetUnreadMessages().Count,
                IsPvpUnlocked = playerLevel >= requiredPlayerLevelToUnlockPvp,
                NewDefenseItems = newDefenseAmount,
                RequiredPlayerLevelToUnlockPvp = requiredPlayerLevelToUnlockPvp
            }, PanelLayerType.Priority);
        }
    }
}
