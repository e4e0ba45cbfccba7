/*
 * Shows a PvE retention chest quest as one of two state views, in progress or collectible. Both
 * views are instantiated from templates into a container on Awake and switched on or off by Init.
 * Clicks on either view are passed on as Clicked with the quest id from the last Init.
 */
using System;
using com.elroria.actionRTS.contexts.main.model.quests;
using UnityEngine;

namespace com.elroria.actionRTS.contexts.main.retentionchests.view.views
{
	public class RetentionChestPveIndicatorView : MonoBehaviour
	{
		public event Action<int> Clicked;

		[SerializeField]
		protected RetentionChestPveStateView RetentionChestCollectibleTemplate;

		[SerializeField]
		protected Transform RetentionChestIndicatorContainer;

		[SerializeField]
		protected RetentionChestPveStateView RetentionChestInProgressTemplate;

		private RetentionChestPveStateView retentionChestCollectible;
		private RetentionChestPveStateView retentionChestInProgress;

		private int retentionChestQuestId;

		public void Init(IQuestModel quest)
		{
			if (quest != null)
			{
				retentionChestQuestId = quest.Id;

				// The chest counts as collectible once CurrentValue reaches RequiredValue: 3 of 5
				// shows in progress, while 5 of 5 or 6 of 5 shows collectible.
				if (quest.CurrentValue < quest.RequiredValue)
				{
					retentionChestInProgress.gameObject.SetActive(true);
					retentionChestCollectible.gameObject.SetActive(false);
				}
				else
				{
					retentionChestInProgress.gameObject.SetActive(false);
					retentionChestCollectible.gameObject.SetActive(true);
				}

				// Both views get the same numbers, so whichever one is visible is current and
				// switching between them needs no further call.
				retentionChestInProgress.SetRequiredValue(quest.CurrentValue, quest.RequiredValue);
				retentionChestCollectible.SetRequiredValue(quest.CurrentValue, quest.RequiredValue);
			}
			else
			{
				// A null quest hides both views and resets the stored id to 0.
				retentionChestQuestId = 0;
				retentionChestInProgress.gameObject.SetActive(false);
				retentionChestCollectible.gameObject.SetActive(false);
			}
		}

		protected void Awake()
		{
			// Awake must run before Init, because Init uses these instances. SetParent with false
			// keeps each template's local layout instead of its world position.
			retentionChestInProgress = Instantiate(RetentionChestInProgressTemplate);
			retentionChestInProgress.transform.SetParent(RetentionChestIndicatorContainer, false);

			retentionChestCollectible = Instantiate(RetentionChestCollectibleTemplate);
			retentionChestCollectible.transform.SetParent(RetentionChestIndicatorContainer, false);

			retentionChestInProgress.Clicked += OnClicked;
			retentionChestCollectible.Clicked += OnClicked;
		}

		protected void OnDestroy()
		{
			retentionChestInProgress.Clicked -= OnClicked;
			retentionChestCollectible.Clicked -= OnClicked;

			Destroy(retentionChestInProgress);
			Destroy(retentionChestCollectible);
		}

		private void OnClicked()
		{
			Action<int> clicked = Clicked;
			if(clicked != null) clicked(retentionChestQuestId);
		}
	}
}
