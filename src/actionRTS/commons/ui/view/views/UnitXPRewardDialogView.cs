/*
 * Dialog where the player picks one unit to receive a unit XP reward. SetProperties returns
 * earlier rows to the pool, shows the XP amount and builds one pooled row per unit; units at the
 * level cap are dimmed and made non-interactable. Clicking an eligible row plays a sound, marks it
 * selected in its animator, enables the Assign group and reports the row's index through the
 * callback from SetCallbacks. SetCallbacks has to run before SetProperties, because rows only get
 * click listeners when that callback is already set.
 */
using Core.Localization;
using com.elroria.actionRTS.audio;
using com.elroria.actionRTS.audio.enums;
using com.elroria.actionRTS.commons.collections;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.contexts.gameplay.view.views.ui.impl;
using com.elroria.actionRTS.ui.view.views;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections.Generic;
using com.elroria.actionRTS.localization.view.views;

namespace com.elroria.actionRTS.commons.ui.view.views {
	public class UnitXPRewardDialogView : DialogScreenView {
		#region Instance Counting

		/// <summary>
		/// Static counter shared by every instance; GetInstanceNumber pre-increments, so the first
		/// call returns 1, the second 2.
		/// </summary>
		private static int InstanceCount = 0;

		public static int GetInstanceNumber() {
			return ++InstanceCount;
		}

		#endregion



		#region Inspector

		[SerializeField] protected Button AssignButton;
		[SerializeField] protected Button AskMeLaterButton;

		[SerializeField] protected NumberLocalizer UnitXPText;

		[SerializeField] protected GameObjectPool UnitItemPool;

		[SerializeField] protected CanvasGroup AssignCanvasGroup;

		#endregion

		/// <summary>
		/// Set by SetCallbacks and read while rows are built, not at click time.
		/// </summary>
		private UnityAction<int> OnClickOnUnit;

		private readonly List<UnitInfoGainedXpView> UnitItemViews = new List<UnitInfoGainedXpView>();
		private readonly int IsSelectedHash = Animator.StringToHash("isSelected");

		protected override void Awake() {
			base.Awake();

			// Assign stays dimmed and disabled until SelectButton runs for some unit.
			AssignCanvasGroup.interactable = false;
			AssignCanvasGroup.alpha = .2f;

			// Hides the template so it does not show up as a row of its own.
			UnitItemPool.Template.SetActive(false);
		}

		public void SetProperties(UnitXPRewardPropertiesVO properties) {
			Clean();

			UnitXPText.Value = properties.UnitXP;

			AddUnitsFromPlayer(properties.Units);
		}

		private void AddUnitsFromPlayer(List<UnitInfoGainedXpVO> units){
			for (int i = 0; i < units.Count; i++) {
				UnitInfoGainedXpView view = UnitItemPool.Get<UnitInfoGainedXpView>();
				view.SetProperties(units[i]);
				view.GainedExpText.gameObject.SetActive(false);

				// disable button for max level units
				if (units[i].UnitLevelCapReached) {
					CanvasGroup canvasGroup = view.GetComponent<CanvasGroup>();
					if (canvasGroup != null) {
						canvasGroup.alpha = .5f;
						canvasGroup.interactable = false;
					}
				} else {
					if (OnClickOnUnit != null && view.Button != null) {
						// Copies the loop index so each listener reports its own row rather than
						// the loop variable's final value.
						int unitIndex = i;
						view.Button.onClick.AddListener(() => {
							AudioManager.Instance.Play(AudioClipEnum.SFX_GUI_GeneralTapUnitSelect);

							SelectButton(view);
							OnClickOnUnit(unitIndex);
						});
					}
				}

				UnitItemViews.Add(view);
			}
		}

		/// <summary>
		/// Resets every row to its normal trigger and clears isSelected, then sets isSelected on
		/// the clicked row alone, so at most one row looks selected. Rows without an Animator are
		/// skipped.
		/// </summary>
		private void SelectButton(UnitInfoGainedXpView view){
			for (int i = 0; i < UnitItemViews.Count; i++) {
				if(UnitItemViews[i].Animator != null){
					UnitItemViews[i].Animator.SetTrigger(UnitItemViews[i].Button.animationTriggers.normalTrigger);
					UnitItemViews[i].Animator.SetBool(IsSelectedHash, false);
				}
			}
				
			if(view.Animator != null){
				view.Animator.SetBool(IsSelectedHash, true);
			}

			AssignCanvasGroup.interactable = true;
			AssignCanvasGroup.alpha = 1f;
		}

		public void SetCallbacks(UnityAction onAskMeLater, UnityAction onAssign, UnityAction<int> onClickOnUnit){
			AskMeLaterButton.onClick.AddListener(onAskMeLater);
			AssignButton.onClick.AddListener(onAssign);
			OnClickOnUnit = onClickOnUnit;
		}

		/// <summary>
		/// Hands every row back to the pool and empties the list, so the next SetProperties starts
		/// from no rows.
		/// </summary>
		private void Clean() {
			for (int i = 0; i < UnitItemViews.Count; i++) {
				UnitItemPool.Return(UnitItemViews[i].gameObject);
			}
			UnitItemViews.Clear();
		}
	}
}
