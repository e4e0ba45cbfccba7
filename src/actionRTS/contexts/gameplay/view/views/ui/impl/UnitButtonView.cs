/*
 * Shows one unit as a battle button: icon, health bar, fuel spawn cost and equipped consumables.
 * SetUnit wires the click callback once and then delegates to UpdateUnit, which can be called
 * again later to refresh the same button from the model. Visual state is one of dead, not
 * spawnable or alive, chosen in that order of priority, and it is tracked by the isDead and
 * isNotSpawnable flags. The images configuration arrives asynchronously from Awake, and UpdateUnit
 * only assigns the icon sprite once it is present.
 */
using System;
using com.elroria.actionRTS.commons;
using com.elroria.actionRTS.configurations;
using com.elroria.actionRTS.contexts.gameplay.model.map;
using com.elroria.actionRTS.contexts.gameplay.view.mediators.ui.vos;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.localization.view.views;
using com.elroria.assetbundle.assetprovider;
using com.elroria.assetbundle.fileLoading.delegates;

using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;


namespace com.elroria.actionRTS.contexts.gameplay.view.views.ui.impl
{
	public class UnitButtonView : View
	{
		private readonly int IsSelectedHash = Animator.StringToHash("IsSelected");
		private readonly int IsDeadHash = Animator.StringToHash("IsDead");

		public Animator Animator;

		public Image UnitIcon;

		public Image DisabledUnitIcon;

		public Material GrayscaleMaterial;

		public Slider HealthBar;

		public Image SpawnCostFuelIcon;

		public NumberLocalizer SpawnCostFuelText;

		public Color SpawnCostEnoughFuel = Color.white;

		public Color SpawnCostMissingFuel = Color.red;

		public ServerEntityKey ModelUniqueId { get; set; }

		public GameObject Object
		{
			get
			{
				return gameObject;
			}
		}

		private Button button;

		private bool isDead;

		private bool isNotSpawnable;

		private bool _isDisabled;
		private ImagesConfiguration imagesConfiguration;

		public bool CanSpawnForFuel { get; set; }

		public long SpawnCostInFuel { get; set; }

		public EquippedContainerView EquippedContainerView;

		protected override void Awake()
		{
			base.Awake();
			button = GetComponent<Button>();

			// The configuration is stored by a callback, so an UpdateUnit that runs before the
			// callback leaves the existing sprite unchanged.
			AssetProvider.Instance.GetAsset<ImagesConfiguration>("ImagesConfiguration", new RetrieveAssetFromAssetBundleDelegate<ImagesConfiguration>
			(config => 
			 imagesConfiguration = config));
		}

		/// <summary>
		/// Each call adds another click listener, so the callback fires once for every earlier
		/// SetUnit call on this button.
		/// </summary>
		public void SetUnit(IUnitModel unit, Action<UnitButtonView> callback, UnitBufferVo unitBufferVo, bool isSpawnLimitReached)
		{
			UpdateUnit(unit, isSpawnLimitReached);

			EquippedContainerView.Init(unitBufferVo);
			button.onClick.AddListener(() =>
			{
				// isDead is read at click time, so clicks on the button of a unit that later died
				// are ignored, and that includes clicks made through PressButton.
				if (isDead == false)
				{
					callback(this);
				}
			});
		}

		public void UpdateUnit(IUnitModel unit, bool isSpawnLimitReached)
		{
			ModelUniqueId = unit.ModelUniqueId;
			CanSpawnForFuel = unit.CanSpawnForFuel;
			SpawnCostInFuel = unit.SpawnCostFuel;

			if (imagesConfiguration != null) 
			{
				UnitIcon.sprite = imagesConfiguration.UnitSprites.GetSprite (unit.PrefabName);
			}
			HealthBar.maxValue = unit.MaxHealthPoints;
			UpdateHealthBar(unit.HealthPoints);

			// Dead takes priority over the spawn limit, so a dead unit never shows the
			// not-spawnable look.
			if (unit.IsDead)
			{
				MarkAsDead();
			}
			else if (isSpawnLimitReached)
			{
				// MarkAsNotSpawnable sets a flag that MarkAsAlive clears again once the
				// limit is no longer reached.
				MarkAsNotSpawnable();
			}
			else
			{
				MarkAsAlive();
			}

			ProcessBuffForThisUnit(unit);

			// update cost

			if (unit.IsSpawned)
			{
				SpawnCostFuelText.gameObject.SetActive(false);
				SpawnCostFuelIcon.gameObject.SetActive(false);
			}
			else
			{
				SpawnCostFuelText.gameObject.SetActive(true);
				SpawnCostFuelIcon.gameObject.SetActive(true);
				
				SpawnCostFuelText.Value = unit.SpawnCostFuel;
				// The text colour is first reset to the enough-fuel colour, so a unit that becomes
				// affordable again loses the red it had before.
				SpawnCostFuelText.TextObject.color = SpawnCostEnoughFuel;

				if (!CanSpawnForFuel)
					SpawnCostFuelText.TextObject.color = SpawnCostMissingFuel;
			}
		}

		public void ProcessBuffForThisUnit( IBattleEntity unit)
		{
			//get items from model
			int combatItemAmount = unit.CombatSlot != null ? unit.CombatSlot.Amount : 0;
			int boosterItemAmount = unit.BoosterSlot != null ? unit.BoosterSlot.Amount : 0;
			
			//show/hide items
			EquippedContainerView.SetConsumableAmount(combatItemAmount, boosterItemAmount);
		}

		public void UnitDamage(float healthTaken)
		{
			float currentHealth = HealthBar.value;
			// Clamped to the slider minimum. For example, a value of 30 with 50 damage and a
			// minimum of 0 gives 0 rather than -20.
			float newHealth = Math.Max(HealthBar.minValue, currentHealth - healthTaken);

			StartDamageAnimation();
			UpdateHealthBar(newHealth);
		}


		private void StartDamageAnimation()
		{
			Animator.Play("UnitButtonDamage");
		}

		private void UpdateHealthBar(float health)
		{
			HealthBar.value = health;
		}

		/// <summary>
		/// Clears the selection, greys the icon out at half alpha and empties the health bar;
		/// isNotSpawnable is left unchanged.
		/// </summary>
		public void MarkAsDead()
		{
			isDead = true;

			DisabledUnitIcon.gameObject.SetActive(false);
			Animator.SetBool(IsSelectedHash, false);
			Animator.SetBool(IsDeadHash, true);
			Animator.SetTrigger(button.animationTriggers.normalTrigger);
			UnitIcon.material = GrayscaleMaterial;
			Color iconColor = UnitIcon.color;
			iconColor.a = 0.5f;
			UnitIcon.color = iconColor;
			HealthBar.value = 0f;
		}

		/// <summary>
		/// Restores full alpha and the default material but leaves the health bar value and the
		/// IsSelected bool as they are.
		/// </summary>
		public void MarkAsAlive()
		{
			isDead = false;
			isNotSpawnable = false;
			DisabledUnitIcon.gameObject.SetActive(false);
			Animator.SetBool(IsDeadHash, false);
			Animator.SetTrigger(button.animationTriggers.normalTrigger);
			UnitIcon.material = null;
			Color iconColor = UnitIcon.color;
			iconColor.a = 1;
			UnitIcon.color = iconColor;
		}

		public void MarkAsNotSpawnable()
		{
			isNotSpawnable = true;
			DisabledUnitIcon.gameObject.SetActive(true);
			UnitIcon.material = GrayscaleMaterial;
			Color iconColor = UnitIcon.color;
			iconColor.a = 0.5f;
			UnitIcon.color = iconColor;
		}

		/// <summary>
		/// Reuses the Button's own pressed and normal trigger names. It does nothing while the
		/// button is not interactable.
		/// </summary>
		public void Highlight()
		{
			if (button.interactable)
			{
				Animator.SetTrigger(button.animationTriggers.pressedTrigger);
				Animator.SetBool(IsSelectedHash, true);
			}
		}

		public void Unhighlight()
		{
			if (button.interactable)
			{
				Animator.SetTrigger(button.animationTriggers.normalTrigger);
				Animator.SetBool(IsSelectedHash, false);
			}
		}

		public bool IsDead()
		{
			return isDead;
		}

		public bool IsNotSpawnable()
		{
			return isNotSpawnable;
		}

		public bool IsDisabled
		{
			get
			{
				return _isDisabled;
			}
			// Setting true applies the grayscale material, but setting false only hides the
			// disabled icon and keeps whatever material is currently on the icon.
			set
			{
				_isDisabled = value;
				DisabledUnitIcon.gameObject.SetActive(_isDisabled);
				if (_isDisabled)
				{
					UnitIcon.material = GrayscaleMaterial;
				}
			}
		}

		/// <summary>
		/// Runs every registered onClick listener, including the dead check added in SetUnit.
		/// </summary>
		public void PressButton()
		{
			button.onClick.Invoke();
		}
	}
}
