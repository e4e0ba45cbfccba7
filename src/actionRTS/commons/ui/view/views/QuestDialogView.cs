/*
 * Builds the quest log from the properties: the recommended quest fills a fixed entry at the top,
 * and every other quest of each category gets a pooled entry, in the order the category collection
 * yields them. Every entry reports show-me taps through OnShowMe to the action given to
 * SetCallbacks. A static Instance lets other code reach the live dialog, for example to show the
 * tutorial arrow through ShowRecomendedQuestArror; the arrow starts hidden in Awake.
 */
using System;
using System.Collections.Generic;
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.commons.collections;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.contexts.main.model.quests;
using com.elroria.actionRTS.ui.view.views;
using UnityEngine;
using UnityEngine.UI;

namespace com.elroria.actionRTS.commons.ui.view.views
{
    /// <summary>
    /// Quest log: the recommended quest on top, then the running quests grouped by category.
    /// </summary>
    public class QuestDialogView : DialogScreenView
    {
        public static QuestDialogView Instance { get; private set; }

        public Button BackButton;
        public QuestInfoView RecommendedQuestInfo;
        public GameObject RecommendedQuestArrow;
        public GameObjectPool QuestInfoPool = new GameObjectPool();

        /// <summary>
        /// Entries are wired with OnShowMe rather than this field, so they can be filled before
        /// SetCallbacks; the field is read only at tap time.
        /// </summary>
        private Action<QuestInfoView> onShowMe;

        protected override void Awake()
        {
            Instance = this;
            base.Awake();
            if (RecommendedQuestArrow != null)
            {
                RecommendedQuestArrow.SetActive(false);
            }
        }

        protected override void OnDestroy()
        {
            // Cleared only if still pointing here, so destroying an older dialog does not drop a
            // newer one.
            if (Instance == this)
            {
                Instance = null;
            }
            base.OnDestroy();
        }

        public void SetCallbacks(Action onBack, Action<QuestInfoView> onShowMeTapped)
        {
            BackButton.onClick.AddListener(() => onBack());
            onShowMe = onShowMeTapped;
        }

        public void SetProperties(QuestDialogPropertiesVO properties)
        {
            IQuestModel recommended = properties.RecommendedQuest;
            // Without a recommended quest the top entry is hidden and keeps its old contents.
            RecommendedQuestInfo.gameObject.SetActive(recommended != null);
            if (recommended != null)
            {
                RecommendedQuestInfo.Init(recommended, OnShowMe);
            }

            // The pool is emptied before the null check, so a null category map still clears old
            // entries.
            QuestInfoPool.ReturnAll();
            if (properties.QuestsByCategories == null)
            {
                return;
            }
            foreach (KeyValuePair<QuestType, List<IQuestModel>> category in properties.QuestsByCategories)
            {
                foreach (IQuestModel quest in category.Value)
                {
                    // Matching by Id keeps the recommended quest from being listed twice; e.g. if
                    // quest 7 is recommended and also in a category, only the top entry shows it.
                    if (recommended != null && quest.Id == recommended.Id)
                    {
                        continue;
                    }
                    QuestInfoPool.Get<QuestInfoView>().Init(quest, OnShowMe);
                }
            }
        }

        /// <summary>Points the tutorial arrow at the recommended quest.</summary>
        public void ShowRecomendedQuestArror()
        {
            if (RecommendedQuestArrow != null)
            {
                RecommendedQuestArrow.SetActive(true);
            }
        }

        /// <summary>
        /// With no action set, a tap does nothing instead of throwing.
        /// </summary>
        private void OnShowMe(QuestInfoView questInfoView)
        {
            if (onShowMe != null)
            {
                onShowMe(questInfoView);
            }
        }
    }
}
