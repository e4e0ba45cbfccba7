/*
 * Turns damage events from the global VisualEventManager into floating damage numbers on the panel
 * view. OnPanelRegister subscribes three handlers and OnPanelRemove unsubscribes the same three,
 * so the two lists must be kept paired. Each handler finds the hit object through MapManager by
 * its model id and queues a number on the view, which then shows queued numbers one at a time.
 */
using com.elroria.actionRTS.utils.helpers;
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.commons;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.contexts.gameplay.view.events.vo;
using com.elroria.actionRTS.contexts.gameplay.view.managers;
using com.elroria.actionRTS.contexts.gameplay.view.views.map;
using com.elroria.actionRTS.contexts.gameplay.view.views.ui.impl;
using com.elroria.actionRTS.ui.view.mediators;

namespace com.elroria.actionRTS.contexts.gameplay.view.mediators.ui
{
	/// <summary>
	/// Mediator to handle all feedback for battle skills
	/// </summary>
	public class FeedbackNumbersPanelMediator : PanelMediator<FeedbackNumbersPanelView>
	{
		/// <summary>
		/// Setup the panel
		/// </summary>
		protected override void OnPanelRegister ()
		{
			// global event handling
			MonoSingleton<VisualEventManager>.Instance.OnEnemyDamage += OnEnemyDamage;
			MonoSingleton<VisualEventManager>.Instance.OnUnitDamage += OnUnitDamage;
			MonoSingleton<VisualEventManager>.Instance.OnEnemyDamagedBySupportTool += OnEnemyDamagedBySupportTool;
		}

		/// <summary>
		/// Removes exactly the handlers added on register; without this the singleton would keep
		/// calling into a removed panel.
		/// </summary>
		protected override void OnPanelRemove ()
		{
			MonoSingleton<VisualEventManager>.Instance.OnEnemyDamage -= OnEnemyDamage;
			MonoSingleton<VisualEventManager>.Instance.OnUnitDamage -= OnUnitDamage;
			MonoSingleton<VisualEventManager>.Instance.OnEnemyDamagedBySupportTool -= OnEnemyDamagedBySupportTool;
		}

		protected override void OnAssetsLoaded ()
		{
		}

		// default methods
		private void OnEnemyDamage (DamageEventVO vo)
		{
			// retrieve enemy
			var enemy = MapManager.Instance.GetMapObjectByModelId<IDestructibleView> (vo.TargetId);
			// TargetKilled is not used; a killing hit shows a number like any other.
			View.ShowUnitAttackNumber (enemy, (int) vo.Damage);
		}

		private void OnUnitDamage (DamageEventVO vo)
		{
			// retrieve unit
			var unit = MapManager.Instance.GetMapObjectByModelId<IUnitView> (vo.TargetId);
			// Queued with the EnemyAttack style, the enemy-hit-to-unit animation; the float damage
			// is truncated toward zero, so 12.9 shows as 12.
			View.ShowUnitDamageNumber (unit, (int) vo.Damage);
		}

		/// <summary>
		/// Only the target id and damage are read; an enemy that is no longer on the map is skipped
		/// rather than queued.
		/// </summary>
		private void OnEnemyDamagedBySupportTool(ServerEntityKey enemyId, float damage, bool willDestroy)
		{
			// retrieve enemy
			var enemy = MapManager.Instance.GetMapObjectByModelId<IDestructibleView>(enemyId);
			if (enemy != null)
			{
				View.ShowUnitAttackNumber(enemy, (int)damage);
			}
		}
	}
}
