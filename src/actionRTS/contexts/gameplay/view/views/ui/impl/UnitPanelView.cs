/*
 * Drives the in-battle unit selection panel. It clones a hidden button template into a grid for
 * each unit, plus filler empty slots, and routes later updates, highlights, disabling and death
 * marks to those buttons by matching their ServerEntityKey. A static Instance is set in Awake and
 * cleared in OnDestroy, so outside code can reach the one live panel. A separate shot counter
 * shows remaining against maximum shots as localized text and a row of icons. It keeps both
 * numbers so ReduceShotCount can redraw it one lower. Clear destroys every clone the panel
 * created.
 */
using System;
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.gameplay.model.map;
using com.elroria.actionRTS.contexts.gameplay.view.mediators.ui.vos;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.localization.view.views;
using com.elroria.actionRTS.ui.view.views;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.UI;

namespace com.elroria.actionRTS.contexts.gameplay.view.views.ui.impl
{
	public class UnitPanelView : PanelScreenView
	{
		public GameObject ButtonTemplate;
		public GameObject ButtonEmptyTemplate;
		public GameObject Grid;
		public Button CancelActionsButton;
		public ScrollRect Scroll;
		public ContentSizeFitter ContentSizeFitter;

		[SerializeField]
		protected GameObject ShootCount;

		[SerializeField]
		protected TextLocalizer ShotDisplayText;

		[SerializeField]
		protected ShotDisplayView[] ShotDisplay = new ShotDisplayView[5];

		[SerializeField]
		protected Transform UnitArea;


		/// <summary>
		/// Live unit buttons in creation order; RemoveButton only marks entries dead, so they stay
		/// here until Clear.
		/// </summary>
		private readonly List<UnitButtonView> buttons = new List<UnitButtonView>();

		private readonly List<GameObject> emptyButtons = new List<GameObject>();

		private bool hideCancelButton = false;
		/// <summary>
		/// True means disabled; AddButton copies it onto each new button so buttons created later
		/// match the earlier ones.
		/// </summary>
		private bool areUnitsDisabled = false;

		private int currentUnitMaxShots;
		private int currentUnitRemainingShots;


		[CanBeNull]
		public static UnitPanelView Instance { get; private set; }


		public UnitButtonView FirstUnitButton
		{
			[CanBeNull]
			get { return buttons.Count < 1 ? null : buttons[0]; }
		}


		public void SetProperties(UnitPanelPropertiesVO properties)
		{
			hideCancelButton = properties.HideCancelButton;
			// The AreUnitsDisabled value goes straight in, and SetUnitsEnabled treats true as
			// disabled.
			SetUnitsEnabled(properties.AreUnitsDisabled);
			SetFullWidth(properties.UsesFullWidth);
		}

		protected override void Awake()
		{
			base.Awake();

			Instance = this;

			ShootCount.SetActive(false);

			// The templates stay inactive in the scene, so only the clones made by AddButton and
			// AddEmptyButton are visible.
			ButtonTemplate.SetActive(false);
			ButtonEmptyTemplate.SetActive(false);

			CancelActionsButton.gameObject.SetActive(false);

			// The fitter is optional and stays off until EnableScroll(true) turns it on together
			// with the ScrollRect.
			if (ContentSizeFitter != null)
			{
				ContentSizeFitter.enabled = false;
			}
		}

		public void EnableScroll(bool enable)
		{
			Scroll.enabled = enable;

			if (ContentSizeFitter != null)
			{
				ContentSizeFitter.enabled = enable;
			}
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();

			Instance = null;
		}

		public void Init(Action onCancelAction)
		{
			// Each call adds another listener, so calling Init twice invokes the callback twice
			// per click.
			CancelActionsButton.onClick.AddListener(() => onCancelAction.Invoke());
		}

		public void ShowCancelActionsButton()
		{
			if (!hideCancelButton)
			{
				CancelActionsButton.gameObject.SetActive(true);
			}
		}

		public void ShowShotCount(int shotLeft, int shotMax)
		{
			currentUnitRemainingShots = shotLeft;
			currentUnitMaxShots = shotMax;

			if (shotMax > 0)
			{
				ShootCount.SetActive(true);
				ShotDisplayText.Text = "battleScreen_mortarAttacksRemaining";
				ShotDisplayText.AddReplacement("{0}", shotLeft.ToString());
				ShotDisplayText.AddReplacement("{1}", shotMax.ToString());

				// Example with shotMax 3 and shotLeft 1: slots 0 to 2 are shown, slot 0 as a full
				// shot and slots 1 and 2 as empty, while slots 3 and 4 are hidden.
				for (int i = 0; i < ShotDisplay.Length; i++)
				{
					if (i < shotMax)
					{
						ShotDisplay[i].Container.SetActive(true);

						ShotDisplay[i].Shot.gameObject.SetActive(i < shotLeft);
						ShotDisplay[i].EmptyShot.gameObject.SetActive(i >= shotLeft);
					}
					else
					{
						ShotDisplay[i].Container.SetActive(false);
					}
				}
			}
			else
			{
				ShootCount.SetActive(false);
			}
		}

		public void HideShootCount()
		{
			ShootCount.SetActive(false);
		}

		public void ReduceShotCount()
		{
			// Redraws only while the counter is visible, using the numbers stored by the last
			// ShowShotCount.
			if (ShootCount.activeSelf)
			{
				ShowShotCount(currentUnitRemainingShots - 1, currentUnitMaxShots);
			}
		}

		public void HideCancelActionsButton()
		{
			CancelActionsButton.gameObject.SetActive(false);
		}

		public void AddButton(
			IUnitModel unit,
			Action<UnitButtonView> callback,
			UnitBufferVo unitBufferVo,
			bool spawnLimitReached
		)
		{
			GameObject instance = Instantiate(ButtonTemplate);
			instance.SetActive(true);

			UnitButtonView button = instance.GetComponent<UnitButtonView>();
			// The spawn-limit flag applies only to units not yet spawned; spawned units always get
			// false.
			button.SetUnit(unit, callback, unitBufferVo, !unit.IsSpawned && spawnLimitReached);
			button.IsDisabled = areUnitsDisabled;

			// Passing false keeps the clone's local layout values rather than its world position
			// when it moves under the grid.
			instance.transform.SetParent(Grid.transform, false);

			buttons.Add(button);
		}

		public void AddEmptyButton()
		{
			GameObject instance = Instantiate(ButtonEmptyTemplate);
			instance.SetActive(true);

			instance.transform.SetParent(Grid.transform, false);

			emptyButtons.Add(instance);
		}

		public void UpdateButton(IUnitModel unit)
		{
			for (int i = 0; i < buttons.Count; i++)
			{
				UnitButtonView button = buttons[i];
				// Only the first button with a matching key is updated.
				if (button.ModelUniqueId == unit.ModelUniqueId)
				{
					button.UpdateUnit(unit, false);
					break;
				}
			}
		}

		public void SetUnitsEnabled(bool state)
		{
			areUnitsDisabled = state;

			for (int i = 0; i < buttons.Count; i++)
			{
				buttons[i].IsDisabled = state;
			}
		}

		public void SetFullWidth(bool state)
		{
			RectTransform rect_trans = UnitArea.rectTransform();
			Vector2 offsetMax = rect_trans.offsetMax;
			// Sets the right edge offset to -40 for full width and to -280 otherwise, a 240 unit
			// wider inset.
			offsetMax.x = state ? -40 : -280;
			rect_trans.offsetMax = offsetMax;
		}

		public UnitButtonView GetUnitButton(int index)
		{
			if (index < buttons.Count)
			{
				return buttons[index];
			}

			return null;
		}

		public UnitButtonView GetButton(int unitId)
		{
			for (int i = 0; i < buttons.Count; i++)
			{
				UnitButtonView button = buttons[i];
				// Matches only the ElementId part of the key, so the first button whose key has
				// that element id is returned.
				if (button.ModelUniqueId.ElementId == unitId)
				{
					return button;
				}
			}

			return null;
		}

		public UnitButtonView GetUnitButton(ServerEntityKey id)
		{
			for (int i = 0; i < buttons.Count; i++)
			{
				UnitButtonView button = buttons[i];
				if (button.ModelUniqueId == id)
				{
					return button;
				}
			}

			return null;
		}

		public void RemoveButton(ServerEntityKey id)
		{
			for (int i = 0; i < buttons.Count; i++)
			{
				UnitButtonView button = buttons[i];
				if (button.ModelUniqueId == id)
				{
					// The button stays in the list and can still be found by the lookups above.
					button.MarkAsDead();
					break;
				}
			}
		}

		public void Clear()
		{
			for (int i = 0; i < buttons.Count; i++)
			{
				Destroy(buttons[i].gameObject);
			}

			buttons.Clear();

			for (int i = 0; i < emptyButtons.Count; i++)
			{
				Destroy(emptyButtons[i].gameObject);
			}

			emptyButtons.Clear();
		}

		public void UnhighlightButtons()
		{
			for (int i = 0; i < buttons.Count; i++)
			{
				UnitButtonView button = buttons[i];
				button.Unhighlight();
			}
		}

		public void HighlightButton(ServerEntityKey modelUniqueId)
		{
			for (int i = 0; i < buttons.Count; i++)
			{
				UnitButtonView button = buttons[i];
				// Every button with a matching key is highlighted, and all others are
				// unhighlighted in the same pass.
				if (button.ModelUniqueId == modelUniqueId)
				{
					button.Highlight();
				}
				else
				{
					button.Unhighlight();
				}
			}
		}
	}
}
