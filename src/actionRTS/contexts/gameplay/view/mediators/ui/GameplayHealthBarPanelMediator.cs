/*
 * Keeps a health bar above each destructible map object during battle and updates it from map and
 * visual events. A new map item gets a bar parented to its "Health Bar" anchor. Damage events
 * subtract health, destroy events remove the bar, and damage to a unit reveals the bar of the
 * shooter. Several confirm signals reset every outline to thin and then bold the bars of the
 * enemies they list. selectedEnemyId tracks which enemy's bar shows its name.
 */
using com.elroria.actionRTS.commons;
using com.elroria.actionRTS.contexts.common.view.views;
using com.elroria.actionRTS.contexts.gameplay.controller.signals;
using com.elroria.actionRTS.contexts.gameplay.controller.signals.vo;
using com.elroria.actionRTS.contexts.gameplay.model.actions;
using com.elroria.actionRTS.contexts.gameplay.model.map;
using com.elroria.actionRTS.contexts.gameplay.model.map.utils;
using com.elroria.actionRTS.contexts.gameplay.view.events.vo;
using com.elroria.actionRTS.contexts.gameplay.view.managers;
using com.elroria.actionRTS.contexts.gameplay.view.signals;
using com.elroria.actionRTS.contexts.gameplay.view.signals.vo;
using com.elroria.actionRTS.contexts.gameplay.view.views.map.commons;
using com.elroria.actionRTS.contexts.main.healthbars.view.mediators.vos;
using com.elroria.actionRTS.contexts.main.healthbars.view.views;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.ui.view.mediators;
using strange.framework.api;
using UnityEngine;

namespace com.elroria.actionRTS.contexts.gameplay.view.mediators.ui
{
	public class GameplayHealthBarPanelMediator : PanelMediator<HealthBarPanelView, HealthBarPanelPropertiesVO>
	{
		[Inject] public AttackEnemyTargetConfirmSignal AttackEnemyTargetConfirmSignal { get; set; }
		[Inject] public SelectEnemyTargetConfirmSignal SelectEnemyTargetConfirmSignal { get; set; }
		[Inject] public CreateTargetConfirmSignal CreateTargetConfirmSignal { get; set; }
		[Inject] public UnitSelectedConfirmSignal UnitSelectedConfirmSignal { get; set; }
		[Inject] public MoveUnitConfirmSignal MoveUnitConfirmSignal { get; set; }
		[Inject] public GetAllWeaponsThatCanShootUnitSignal GetAllWeaponsThatCanShootUnitSignal { get; set; }
		[Inject] public GetAllWeaponsThatCanShootUnitConfirmSignal GetAllWeaponsThatCanShootUnitConfirmSignal { get; set; }
		[Inject] public SupportToolSelectedConfirmSignal SupportToolSelectedConfirmSignal { get; set; }

		/// <summary>
		/// Anchor name looked up in each object's VisualAnchors; an object without this anchor gets
		/// no health bar.
		/// </summary>
		private const string HealthBarAnchorId = "Health Bar";
		/// <summary>
		/// Null when no enemy is selected; otherwise the enemy whose bar currently has its name
		/// turned on.
		/// </summary>
		private ServerEntityKey? selectedEnemyId;

		/// <summary>
		/// Returns the view's bar for the key; callers in this class null-check the result where a
		/// bar may not exist.
		/// </summary>
		public HealthBarView GetHealthBarView(ServerEntityKey buildingId)
			=> View.GetHealthBarView(buildingId);

		protected override void OnPanelRegister()
		{
			MonoSingleton<MapManager>.Instance.MapItemCreated += OnMapItemCreated;
			MonoSingleton<MapManager>.Instance.SelectedEnemyChanged += OnSelectedEnemyChanged;
			MonoSingleton<VisualEventManager>.Instance.OnEnemyDamage += OnEnemyDamage;
			MonoSingleton<VisualEventManager>.Instance.OnUnitDamage += OnUnitDamage;
			MonoSingleton<VisualEventManager>.Instance.OnEnemyDamagedBySupportTool += OnEnemyDamagedBySupportTool;
			MonoSingleton<VisualEventManager>.Instance.OnEnemyDestroyed += OnEnemyDestroyed;
			MonoSingleton<VisualEventManager>.Instance.OnUnitDestroyed += OnUnitDestroyed;
			MonoSingleton<VisualEventManager>.Instance.OnWillSpawnUnit += OnWillSpawnUnit;
			AttackEnemyTargetConfirmSignal.AddListener(OnAttackEnemyTargetConfirm);
			SelectEnemyTargetConfirmSignal.AddListener(OnSelectEnemyTargetConfirm);
			CreateTargetConfirmSignal.AddListener(OnCreateTargetConfirm);
			UnitSelectedConfirmSignal.AddListener(OnUnitSelectedConfirm);
			MoveUnitConfirmSignal.AddListener(OnMoveUnitConfirm);
			GetAllWeaponsThatCanShootUnitConfirmSignal.AddListener(OnGetAllWeaponsThatCanShootUnitConfirmSignal);
			SupportToolSelectedConfirmSignal.AddListener(OnSupportToolSelectedConfirmSignal);
		}

		protected override void OnPanelRemove()
		{
			// The singletons may already be gone when the panel is removed, so their events are
			// unhooked only if the instance still exists.
			if (MonoSingleton<MapManager>.Instance != null)
			{
				MonoSingleton<MapManager>.Instance.MapItemCreated -= OnMapItemCreated;
			}
			if(MonoSingleton<VisualEventManager>.Instance != null)
			{
				MonoSingleton<VisualEventManager>.Instance.OnEnemyDamage -= OnEnemyDamage;
				MonoSingleton<VisualEventManager>.Instance.OnUnitDamage -= OnUnitDamage;
				MonoSingleton<VisualEventManager>.Instance.OnEnemyDamagedBySupportTool -= OnEnemyDamagedBySupportTool;
				MonoSingleton<VisualEventManager>.Instance.OnEnemyDestroyed -= OnEnemyDestroyed;
				MonoSingleton<VisualEventManager>.Instance.OnUnitDestroyed -= OnUnitDestroyed;
				MonoSingleton<VisualEventManager>.Instance.OnWillSpawnUnit -= OnWillSpawnUnit;
			}
			AttackEnemyTargetConfirmSignal.RemoveListener(OnAttackEnemyTargetConfirm);
			SelectEnemyTargetConfirmSignal.RemoveListener(OnSelectEnemyTargetConfirm);
			CreateTargetConfirmSignal.RemoveListener(OnCreateTargetConfirm);
			UnitSelectedConfirmSignal.RemoveListener(OnUnitSelectedConfirm);
			MoveUnitConfirmSignal.RemoveListener(OnMoveUnitConfirm);
			GetAllWeaponsThatCanShootUnitConfirmSignal.RemoveListener(OnGetAllWeaponsThatCanShootUnitConfirmSignal);
			SupportToolSelectedConfirmSignal.RemoveListener(OnSupportToolSelectedConfirmSignal);
		}

		protected override void OnPropertiesUpdate(HealthBarPanelPropertiesVO newScreenProperties)
		{
			// The camera is read from CameraManager on each properties update, and
			// GetHealthBarTarget lets the view resolve anchors by entity key.
			View.Init
			(
				MonoSingleton<CameraManager>.Instance.ActiveCamera,
				GetHealthBarTarget,
				null
			);
		}

		private void AddHealthBar(IVisualComponent item)
		{
			// The cast runs before the destructible check, so a created item that is not an
			// IBattleEntity throws InvalidCastException instead of being skipped.
			ServerEntityKey buildingId = ((IBattleEntity)item).ModelUniqueId;
			// Items that are not IDestructible get no bar.
			if (!(item is IDestructible destructible))
			{
				return;
			}
			Transform parent = GetHealthBarTarget(buildingId);
			if (parent == null)
			{
				ggLog.GGLog.LogWarning($"No anchor found to show health bar at for building {buildingId}", ggLog.LogMessageType.UserInterface);
				return;
			}

			HealthBarView healthBar = View.CreateHealthBar(buildingId, item.BalancingId, parent);
			healthBar.SetMaxHealth(destructible.MaxHealthPoints);
			// Example: MaxHealthPoints 500 and HealthPoints 320 make the bar start at 320 of 500,
			// so items can spawn already damaged.
			healthBar.SetHealth(destructible.HealthPoints);

			if (destructible is IWeapon weapon && weapon.IsHidden)
			{
				// Hidden weapons start with an invisible bar; OnItemUnhidden shows it when that
				// weapon is the shooter in a unit damage event.
				healthBar.IsVisible = false;
			}
		}

		private Transform GetHealthBarTarget(ServerEntityKey buildingId)
		{
			var buildingView = MonoSingleton<MapManager>.Instance.GetMapObjectByModelId<DestructibleView>(buildingId);
			// Searches the object's children, so the anchor component may sit anywhere below the
			// map object.
			VisualAnchors visualAnchors = buildingView != null ? buildingView.GetComponentInChildren<VisualAnchors>() : null;
			if (visualAnchors != null && visualAnchors.TryGetAnchor(HealthBarAnchorId, out Transform anchorTransform))
			{
				return anchorTransform;
			}
			return null;
		}

		#region Callbacks

		private void OnSelectEnemyTargetConfirm(SelectEnemyTargetConfirmVO vo)
		{
			// Failed commands leave the current outlines as they were.
			if (vo.Status == contexts.main.controller.utils.CommandStatusEnum.Success)
			{
				// Every outline is reset first, so only the enemies in this result stay bold.
				View.SetAllOutlinesToThin();
				if (vo.EnemiesAlongPath != null)
				{
					for (int i = 0; i < vo.EnemiesAlongPath.Count; i++)
					{
						HealthBarView healthbarView = View.GetHealthBarView(vo.EnemiesAlongPath[i].Weapon.ModelUniqueId);
						healthbarView.SetBoldOutline(true);
					}
				}
			}
		}

		private void OnCreateTargetConfirm(CreateTargetConfirmVO vo)
		{
			if (vo.Status == contexts.main.controller.utils.CommandStatusEnum.Success)
			{
				View.SetAllOutlinesToThin();
				if (vo.EnemiesAlongPath != null)
				{
					for (int i = 0; i < vo.EnemiesAlongPath.Count; i++)
					{
						HealthBarView healthbarView = View.GetHealthBarView(vo.EnemiesAlongPath[i].Weapon.ModelUniqueId);
						healthbarView.SetBoldOutline(true);
					}
				}
			}
		}

		private void OnUnitSelectedConfirm(IUnitModel unit, System.Collections.Generic.List<IWeapon> enemies)
		{
			// Same reset-then-bold pass as the target confirms, driven by the enemy list for the
			// selected unit.
			View.SetAllOutlinesToThin();
			if (enemies != null)
			{
				for (int i = 0; i < enemies.Count; i++)
				{
					HealthBarView healthbarView = View.GetHealthBarView(enemies[i].ModelUniqueId);
					healthbarView.SetBoldOutline(true);
				}
			}
		}

		/// <summary>
		/// Receives the weapon list for the query dispatched in OnWillSpawnUnit, bolding the
		/// enemies that can shoot the unit about to spawn.
		/// </summary>
		private void OnGetAllWeaponsThatCanShootUnitConfirmSignal(System.Collections.Generic.IList<IWeapon> enemies)
		{
			View.SetAllOutlinesToThin();
			if (enemies != null)
			{
				for (int i = 0; i < enemies.Count; i++)
				{
					HealthBarView healthbarView = View.GetHealthBarView(enemies[i].ModelUniqueId);
					healthbarView.SetBoldOutline(true);
				}
			}
		}

		private void OnSupportToolSelectedConfirmSignal(int selectedSupportToolId)
		{
			// Choosing a support tool clears bold outlines without bolding anything.
			View.SetAllOutlinesToThin();
		}

		private void OnWillSpawnUnit(ServerEntityKey unitId, bool spawnForFuel, long spawnCostInFuel)
		{
			// Only the unit key is used; the fuel arguments are ignored here.
			GetAllWeaponsThatCanShootUnitSignal.Dispatch(unitId);
		}

		private void OnAttackEnemyTargetConfirm(System.Collections.Generic.List<LogicActionModel> actions)
		{
			// The name is hidden but selectedEnemyId is kept, so re-selecting the same enemy
			// returns early in OnSelectedEnemyChanged and does not show the name again.
			if (selectedEnemyId != null)
			{
				ShowName((ServerEntityKey)selectedEnemyId, false);
			}
		}

		private void OnEnemyAttacked(ServerEntityKey enemyId)
		{
			OnItemUnhidden(enemyId);
		}

		private void OnEnemyDamage(DamageEventVO eventVO)
		{
			OnItemDamaged(eventVO.TargetId, eventVO.Damage);
		}

		/// <summary>
		/// The willDestroy flag is not used; destruction removes the bar through OnEnemyDestroyed
		/// instead.
		/// </summary>
		private void OnEnemyDamagedBySupportTool(ServerEntityKey enemyId, float damage, bool willDestroy)
		{
			OnItemDamaged(enemyId, damage);
		}

		private void OnEnemyDestroyed(ServerEntityKey enemyId, GridIndex tileIndex, RewardVO[] rewards)
		{
			OnItemDestroyed(enemyId);
		}

		private void OnItemDamaged(ServerEntityKey itemId, float damage)
		{
			HealthBarView healthBar = View.GetHealthBarView(itemId);
			// Damage to an item without a bar is ignored.
			if (healthBar != null)
			{
				healthBar.RemoveHealth(damage);
			}
		}

		private void OnItemDestroyed(ServerEntityKey itemId)
		{
			// The bar is removed by key, so an item without a bar is handed to the view the same
			// way.
			View.RemoveHealthBar(itemId);
		}

		private void OnItemUnhidden(ServerEntityKey itemId)
		{
			HealthBarView healthBar = View.GetHealthBarView(itemId);
			if (healthBar != null)
			{
				healthBar.IsVisible = true;
			}
		}

		private void OnMapItemCreated(IVisualComponent item)
		{
			AddHealthBar(item);
		}

		private void OnMoveUnitConfirm(System.Collections.Generic.List<LogicActionModel> actions)
		{
			if (selectedEnemyId != null)
			{
				ShowName((ServerEntityKey)selectedEnemyId, false);
			}
		}

		private void OnSelectedEnemyChanged(ServerEntityKey? enemyId)
		{
			// Nullable equality treats two nulls as equal, so a repeated deselect does nothing.
			if (enemyId == selectedEnemyId)
			{
				return;
			}

			// Example: with enemy A selected and B arriving, A's name is hidden, B is stored and
			// B's name is shown; a later null hides B and shows nothing.
			if (selectedEnemyId != null)
			{
				ShowName((ServerEntityKey)selectedEnemyId, false);
			}

			selectedEnemyId = enemyId;

			if (selectedEnemyId != null)
			{
				ShowName((ServerEntityKey)selectedEnemyId, true);
			}
		}

		private void OnUnitDamage(DamageEventVO eventVO)
		{
			// The shooter's bar is revealed before the target's health is reduced, so a hidden
			// weapon's bar becomes visible when it first hits a unit.
			OnEnemyAttacked(eventVO.ShooterId);
			OnItemDamaged(eventVO.TargetId, eventVO.Damage);
		}

		private void OnUnitDestroyed(ServerEntityKey unitId, GridIndex tileIndex)
		{
			OnItemDestroyed(unitId);
		}

		private void ShowName(ServerEntityKey itemId, bool isNameVisible)
		{
			// Items without a bar are skipped.
			HealthBarView healthBar = View.GetHealthBarView(itemId);
			if (healthBar != null)
			{
				healthBar.ShowName(isNameVisible);
			}
		}

		#endregion
	}
}
