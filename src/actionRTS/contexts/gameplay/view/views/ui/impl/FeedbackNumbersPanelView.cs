/*
 * Queues damage numbers and spawns them one at a time, at least separationTime apart, so hits that
 * land together appear as a staggered sequence. Each spawn clones an inactive template under the
 * content object and gives the clone its world point, value and style.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.gameplay.view.views.map;
using UnityEngine;
using UnityEngine.UI;
using com.elroria.actionRTS.ui.view.views;

namespace com.elroria.actionRTS.contexts.gameplay.view.views.ui.impl
{
	public class FeedbackNumbersPanelView : PanelScreenView
	{
		[SerializeField]
		protected GameObject content;

		[SerializeField]
		protected GameObject feedbackNumberTemplate;

		private float nextNumber;

		[SerializeField]
		private float separationTime = 0.2f;

		/// <summary>
		/// First in, first out: Update spawns index 0 and removes it.
		/// </summary>
		private List<NumberControl> numberQueue = new List<NumberControl>();

		private struct NumberControl
		{
			public GameObject target;
			public int number;
            public FeedbackNumbersView.FeedbackNumberType FeedbackType;
		}

		// events
		public void ShowUnitAttackNumber(IDestructibleView enemy, int damage)
		{
			if(numberQueue.Count == 0)
			{
				// Primes the timer so a number queued while the queue is empty spawns on the next
				// Update; with 0.2 s separation, three hits in one frame appear at about 0, 0.2
				// and 0.4 s.
				nextNumber = separationTime;
			}
			numberQueue.Add (new NumberControl{ target = enemy.Object, number = damage, FeedbackType = FeedbackNumbersView.FeedbackNumberType.UnitAttack });
		}

		public void ShowUnitDamageNumber(IUnitView unit, int damage)
		{
			if(numberQueue.Count == 0)
			{
				nextNumber = separationTime;
			}
			numberQueue.Add (new NumberControl{ target = unit.Object, number = damage, FeedbackType = FeedbackNumbersView.FeedbackNumberType.EnemyAttack });
		}

		// creates the feedback
		private void CreateNumber(NumberControl config)
		{
			// A target destroyed while its number waited compares equal to null in Unity and is
			// dropped here.
			if (feedbackNumberTemplate == null || config.target == null)
			{
				return;
			}

			GameObject numberObject = Instantiate(feedbackNumberTemplate) as GameObject;
			numberObject.transform.SetParent (content.transform, false);
			numberObject.SetActive (true);
			FeedbackNumbersView feedbackView = numberObject.GetComponent<FeedbackNumbersView> ();

			if (feedbackView != null) {
				// The world position is copied now, so the number stays where the hit was even if
				// the target moves; all three values are set before the clone's Start, which reads
				// FeedbackType.
				feedbackView.TargetPosition = config.target.transform.position;
				feedbackView.SetDamageValue (config.number);
				feedbackView.FeedbackType = config.FeedbackType;
			}
		}

		// default Unity methods
		protected override void Awake ()
		{
			base.Awake ();

			feedbackNumberTemplate.SetActive (false);
		}

		// update
		public override void Update ()
		{
			base.Update ();
			
			nextNumber += Time.deltaTime;
			if(nextNumber >= separationTime)
			{
				nextNumber = 0f;
				if(numberQueue.Count > 0)
				{
					CreateNumber(numberQueue[0]);
					numberQueue.RemoveAt(0);
				}
			}
		}
	}
}
