/*
 * Keeps the client-side quest list in step with quest states reported by the server and builds the
 * data the quest UI shows. UpdateQuests walks the reported states. Running and rewarding entries
 * become freshly built quest models through AddOrUpdateQuest, and finished ones are deleted
 * through RemoveQuest; the result is then summarized in one event. Each quest model is assembled
 * from balancing data: the first objective gives the target value and texts, and each configured
 * reward becomes a RewardVO through the reward service, then is adjusted for package contents and
 * building or unit levels. The query methods all read the shared QuestListModel, so they reflect
 * whatever the last update stored.
 */
using com.elroria.gameEntity.vos.balancing.items;
using com.elroria.gameEntity.model;
using Gen.Com.Elroria.Rts.Quest;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.balancing.gen.vos;
using com.elroria.actionRTS.contexts.gameplay.view.signals.vo;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.controller.signals.vo;
using com.elroria.actionRTS.contexts.main.view.signals;
using com.elroria.actionRTS.localization.vos;
using com.elroria.actionRTS.localization.utils;
using com.elroria.actionRTS.balancing.gen;
using com.elroria.ggLog;
using com.elroria.actionRTS.contexts.main.model.quests;

namespace com.elroria.actionRTS.contexts.main.controller.services.impl
{
    public class QuestService : IQuestService
    {
        [Inject]
        public QuestListModel QuestListModel
        {
            get; set;
        }

        [Inject]
        public BalancingModel BalancingModel
        {
            get; set;
        }

        [Inject]
        public IConditionService ConditionService
        {
            get; set;
        }

        [Inject]
        public IStaticDataService StaticDataService
        {
            get; set;
        }

        [Inject]
        public IRewardService RewardService
        {
            get; set;
        }

        [Inject]
        public IShowMeService ShowMeService
        {
            get; set;
        }

        public QuestService () : base ()
        {
        }

        public void Init ()
        {
        }

        /// <summary>
        /// Applies one batch of server quest states and reports what changed. A null batch returns
        /// the event with only the two change lists set, both empty, and leaves RecommendedQuest
        /// and the quest-log lists unset. A state other than the three handled below leaves that
        /// quest untouched and unreported.
        /// </summary>
        public QuestsUpdatedEventVO UpdateQuests(List<DataPlayerQuestInfoNetwork> questInfos)
        {
            QuestsUpdatedEventVO updatedEvent = new QuestsUpdatedEventVO();
            updatedEvent.AddedOrUpdatedQuests = new List<IQuestModel>();
            updatedEvent.RemovedQuests = new List<IQuestModel>();

            if (questInfos == null)
            {
                return updatedEvent;
            }

            for (int i = 0; i < questInfos.Count; i++)
            {
                DataPlayerQuestInfoNetwork questInfo = questInfos[i];
                IQuestModel updatedQuest = null;

                // RUNNING and REWARDING differ only in the completion flag; a rewarding quest is
                // stored as complete, so it moves from the running lists to the completed ones.
                switch (questInfo.State.Value)
                {
                    case DataQuestStatesNetwork.DataQuestStatesType.RUNNING:
                        updatedQuest = AddOrUpdateQuest(questInfo.QuestId, false, questInfo.CurrentValue);
                        break;
                    case DataQuestStatesNetwork.DataQuestStatesType.REWARDING:
                        updatedQuest = AddOrUpdateQuest(questInfo.QuestId, true, questInfo.CurrentValue);
                        break;
                    case DataQuestStatesNetwork.DataQuestStatesType.FINISHED:
                        updatedQuest = RemoveQuest(questInfo.QuestId);
                        break;
                }

                // Null means the id had no balancing entry (add or update) or was not in the list
                // (finish), so nothing is reported for that entry.
                if(updatedQuest != null)
                {
                    if (questInfo.State.Value != DataQuestStatesNetwork.DataQuestStatesType.FINISHED)
                    {
                        updatedEvent.AddedOrUpdatedQuests.Add(updatedQuest);
                    }
                    else
                    {
                        updatedEvent.RemovedQuests.Add(updatedQuest);
                    }
                }
            }

            // Computed after the whole batch, so the summary reflects the final state rather than
            // an intermediate one. Only the quest-log lists drop hidden quest types; the
            // recommendation is not filtered by IsVisibleInQuestLog.
            updatedEvent.RecommendedQuest = GetRecommendedQuest();
            updatedEvent.RunningQuestLogQuests = GetRunningQuests().Where(quest => IsVisibleInQuestLog(quest)).ToList();
            updatedEvent.CompletedQuestLogQuests = GetCompletedQuests().Where(quest => IsVisibleInQuestLog(quest)).ToList();

            return updatedEvent;
        }

        /// <summary>
        /// A missing objective is logged as an error and treated as having no show-me button, so
        /// the quest is still built.
        /// </summary>
        private bool HasShowMeButton(int questId)
        {
            IObjectiveItemNodeVO objective = StaticDataService.GetObjectiveFromQuestID(questId);

            if (objective == null)
            {
                GGLog.LogError("There are no objectives or the quest ID " + questId + " is invalid", LogMessageType.GameLogic);
                return false;
            }

            return ShowMeService.HasShowMe(BalancingNamesConverter.GetConditionTypeForString (objective.Type), objective.XmlId);
        }

        /// <summary>
        /// Builds a new model from balancing data on every call instead of changing an existing
        /// one, then hands it to the list model. Returns null with a warning when the id has no
        /// quest entry, and in that case nothing is stored.
        /// </summary>
        public IQuestModel AddOrUpdateQuest(int questId, bool isComplete, long currentValue)
        {
            IQuestItemNodeVO questItem = BalancingModel.GetItemVO<IQuestItemNodeVO>(questId);

            if (questItem == null)
            {
                GGLog.LogWarning("No quest info found in balancing xml for " + questId, LogMessageType.GameLogic);
                return null;
            }

            // Only the first objective counts, and with no objectives the target is -1. A complete
            // quest reports CurrentValue equal to this target: a target of 10 and a server value
            // of 7 give 10/10 once the quest is rewarding.
            long requiredValue = (questItem.Objectives != null && questItem.Objectives.Count > 0) ? questItem.Objectives[0].Value : -1;

            // ObjectiveTitle is a text key built from the first objective's type, so a type build
            // gives quest_build_flavor; it is empty when there are no objectives.
            QuestModel questModel = new QuestModel
            {
                Id = questId,
                Name = questItem.Name,
                Type = BalancingNamesConverter.GetQuestTypeForString(questItem.QuestType),
                Priority = questItem.Priority,
                CanBeRecommended = questItem.CanBeRecommended,
                CurrentValue = isComplete ? requiredValue : currentValue,
                RequiredValue = requiredValue,
                IsComplete = isComplete,
                ObjectiveTitle = (questItem.Objectives != null && questItem.Objectives.Count > 0) ? ("quest_" + questItem.Objectives[0].Type + "_flavor") : string.Empty,
                ObjectiveDescription = GetObjectiveDescription(questItem),
                Rewards = new List<RewardVO>(),
                ShowShowMeButton = HasShowMeButton(questId)
            };

            // Each reward is created through the reward service, may then be replaced by a Default
            // package's first entry, and is given extra texts for building or unit levels. Rewards
            // flagged special go to SpecialReward instead of the list, and if several are flagged
            // the last one wins.
            for (int i = 0; i < questItem.Rewards.Count; i++)
            {
                IRewardItemNodeVO rewardItem = questItem.Rewards[i];
                RewardVO questRewardModel = RewardService.CreateReward(rewardItem.XmlId, rewardItem.Value, RewardType.Default);

                CheckIfRewardIsInsideAPackage(ref questRewardModel);
                CheckForSpecialAssetToUse(rewardItem, ref questRewardModel);

                if (rewardItem.Special)
                {
                    questModel.SpecialReward = questRewardModel;
                }
                else
                {
                    questModel.Rewards.Add(questRewardModel);
                }
            }

            QuestListModel.AddOrUpdateQuest(questModel);

            return questModel;
        }

        /// <summary>
        /// Looks up the balancing reward id, not the id the package step may have put on the model.
        /// A building-level or unit-level item gets a name text plus a level text with
        /// {BUILDINGLEVEL} replaced by the item's level, and this overwrites any AdditionalTexts
        /// already on the reward. Other item kinds are left as they are.
        /// </summary>
        private void CheckForSpecialAssetToUse(IRewardItemNodeVO rewardItem, ref RewardVO rewardModel)
        {
            IItemNodeVO rewardItemNodeVO = BalancingModel.GetItemVO(rewardItem.XmlId);

            IBuildinglevelItemNodeVO buildingLevelItem = rewardItemNodeVO as IBuildinglevelItemNodeVO;
            if (buildingLevelItem != null)
            {
                rewardModel.AdditionalTexts = new List<TextLocalizeVO>()
                { 
                  new TextLocalizeVO { TextId = LocalizeUtil.GetBuildingNameTextId(buildingLevelItem.Name) },
                  new TextLocalizeVO{ TextId = "generic_buildinglevel_info", Replacements = new Hashtable {{"{BUILDINGLEVEL}", buildingLevelItem.Level}} }
                };
            }

            IUnitlevelItemNodeVO unitLevelItem = rewardItemNodeVO as IUnitlevelItemNodeVO;
            if (unitLevelItem != null)
            {
                rewardModel.AdditionalTexts = new List<TextLocalizeVO>()
                { 
                  new TextLocalizeVO { TextId = LocalizeUtil.GetUnitNameTextId(unitLevelItem.Name) },
                  new TextLocalizeVO{ TextId = "generic_buildinglevel_info", Replacements = new Hashtable {{"{BUILDINGLEVEL}", unitLevelItem.Level}} }
                };
            }
        }

        /// <summary>
        /// Swaps in the first entry's id and amount only when the reward id is a Default-type
        /// package with at least one entry. Other package types, empty packages and non-packages
        /// are kept as they are.
        /// </summary>
        private void CheckIfRewardIsInsideAPackage(ref RewardVO rewardModel)
        {
            IPackageItemNodeVO packageItem = BalancingModel.GetItemVO<IPackageItemNodeVO>(rewardModel.RewardId);
            if (packageItem != null)
            {
                if (packageItem.Rewards.Count > 0)
                {
                    if (BalancingNamesConverter.GetPackageTypeForString(packageItem.Type) == PackageType.Default )
                    {
                        rewardModel.RewardId = packageItem.Rewards[0].XmlId;
                        rewardModel.Amount = packageItem.Rewards[0].Value;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the removed model so the caller can report it; an unknown id removes nothing and
        /// returns null.
        /// </summary>
        public IQuestModel RemoveQuest(int questId)
        {
            QuestModel removedQuest = QuestListModel.GetQuest(questId);
            if(removedQuest != null)
            {
                QuestListModel.Remove(questId);
            }

            return removedQuest;
        }

        public IQuestModel GetQuest(int questId)
        {
            return QuestListModel.GetQuest(questId);
        }

        /// <summary>
        /// Picks the incomplete, recommendable quest with the highest Priority. The strict
        /// comparison keeps the earliest of equal priorities, so priorities 3, 5, 5 select the
        /// first 5. Returns null when no quest qualifies.
        /// </summary>
        public IQuestModel GetRecommendedQuest()
        {
            IQuestModel recommendedQuest = null;

            List<QuestModel> quests = QuestListModel.GetAllQuests();
            for (int i = 0; i < quests.Count; i++)
            {
                QuestModel quest = quests[i];

                if (quest.IsComplete)
                {
                    continue;
                }

                if (!quest.CanBeRecommended)
                {
                    continue;
                }

                if (recommendedQuest == null || recommendedQuest.Priority < quest.Priority)
                {
                    recommendedQuest = quest;
                }
            }

            return recommendedQuest;
        }

        /// <summary>
        /// Running means not complete, so quests the server reports as REWARDING are excluded here
        /// and appear in GetCompletedQuests instead.
        /// </summary>
        public List<IQuestModel> GetRunningQuests()
        {
            List<IQuestModel> runningQuest = new List<IQuestModel>();
            List<QuestModel> quests = QuestListModel.GetAllQuests();
            for (int i = 0; i < quests.Count; i++)
            {
                QuestModel quest = quests[i];
                if (!quest.IsComplete)
                {
                    runningQuest.Add(quest);
                }
            }

            return runningQuest;
        }

        public List<IQuestModel> GetCompletedQuests()
        {
            List<IQuestModel> completedQuests = new List<IQuestModel>();
            List<QuestModel> quests = QuestListModel.GetAllQuests();
            for (int i = 0; i < quests.Count; i++)
            {
                QuestModel quest = quests[i];
                if (quest.IsComplete)
                {
                    completedQuests.Add(quest);
                }
            }

            return completedQuests;
        }

        /// <summary>
        /// Copies into a new list typed by the interface, so a caller adding or removing entries
        /// does not change the list the model returned.
        /// </summary>
        public List<IQuestModel> GetAllQuests()
        {
            List<IQuestModel> allQuests = new List<IQuestModel>();
            List<QuestModel> quests = QuestListModel.GetAllQuests();
            for (int i = 0; i < quests.Count; i++)
            {
                QuestModel quest = quests[i];
                allQuests.Add(quest);
            }

            return allQuests;
        }

        /// <summary>
        /// Returns <code>false</code> for a quest that should not be displayed in the quest log.
        /// </summary>
        /// <param name="quest">The quest to check.</param>
        /// <returns><code>true</code> if the quest should be displayed in the quest log.</returns>
        ///
        /// <seealso cref="GetRunningQuests"/>
        /// <seealso cref="GetCompletedQuests"/>
        public bool IsVisibleInQuestLog(IQuestModel quest)
        {
            // Only RetentionChestPve is hidden; every other type is shown.
            switch (quest.Type)
            {
                case QuestType.RetentionChestPve: return false;
                default: return true;
            }
        }

        /// <summary>
        /// Returns null when there is no objective. Otherwise the condition service fills the
        /// quest_{0}_description pattern from the quest name and the first objective's type, target
        /// id and value.
        /// </summary>
        private TextLocalizeVO GetObjectiveDescription(IQuestItemNodeVO questItem)
        {
            if (questItem.Objectives == null || questItem.Objectives.Count == 0)
            {
                return null;
            }

            var firstObjective = questItem.Objectives[0];
            return ConditionService.GetObjectiveDescription("quest_{0}_description",
                BalancingNamesConverter.GetConditionTypeForString(firstObjective.Type), 
                questItem.Name, firstObjective.XmlId, firstObjective.Value);
        }
    }
}
