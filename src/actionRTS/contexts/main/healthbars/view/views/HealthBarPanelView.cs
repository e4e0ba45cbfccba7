/*
 * Unity panel that keeps one pooled health bar per entity key and places each over a target
 * transform supplied by a lookup function. Init must run first: it stores the camera and the
 * lookup, then creates bars for the given buildings. Later calls add, retarget, relevel or remove
 * single bars by key, and Clear returns every bar to the pool. Each frame, Update activates or
 * hides each visible bar depending on whether its target's world position is inside the bar's
 * camera view.
 */
using System;
using System.Collections.Generic;
using com.elroria.actionRTS.balancing.gen.vos;
using com.elroria.actionRTS.commons;
using com.elroria.actionRTS.commons.collections;
using com.elroria.actionRTS.commons.model;
using com.elroria.actionRTS.contexts.gameplay.model.map;
using com.elroria.actionRTS.contexts.gameplay.view.managers;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.localization.utils;
using com.elroria.actionRTS.ui.view.views;
using com.elroria.actionRTS.utils.helpers;
using UnityEngine;

namespace com.elroria.actionRTS.contexts.main.healthbars.view.views
{
	public class HealthBarPanelView : PanelScreenView
	{
		[SerializeField]
		protected GameObjectPool HealthBarPool;

		[Inject]
		public IGameEntityService GameEntityService { get; set; }

		[Inject]
		public IStaticDataService StaticDataService { get; set; }

		/// <summary>
		/// Maps each entity key to its bar. CreateHealthBar writes by key, so a repeated key
		/// replaces the entry.
		/// </summary>
		private readonly Dictionary<ServerEntityKey, HealthBarView> healthBars = new Dictionary<ServerEntityKey, HealthBarView>();

		private Func<ServerEntityKey, Transform> getTargetTransformFunc;
		/// <summary>
		/// When this is null, CreateHealthBar falls back to the camera manager's active camera.
		/// </summary>
		private Camera healthBarCamera ;

		public void Init(Camera worldCamera, Func<ServerEntityKey, Transform> getBuildingTransformFunc,
			IEnumerable<IContextMenuItemModel> buildings)
		{
			this.healthBarCamera = worldCamera;
			this.getTargetTransformFunc = getBuildingTransformFunc;

			// first create all healthbars for current region
			if (buildings != null)
			{
				foreach (var building in buildings)
				{
					CreateHealthBar(building.ModelUniqueId, building.BalancingId,
						getTargetTransformFunc(building.ModelUniqueId));
				}
			}
		}

		/// <summary>
		/// Creates a bar only when the key is not yet tracked, and leaves an existing bar
		/// unchanged.
		/// </summary>
		public void AddOrUpdateHealthBar(IVisualComponent mapObjectModel)
		{
			ServerEntityKey buildingId = mapObjectModel.ModelUniqueId;

			HealthBarView healthBarView;
			if (!healthBars.TryGetValue(buildingId, out healthBarView))
			{

				CreateHealthBar(mapObjectModel.ModelUniqueId, mapObjectModel.BalancingId,
					getTargetTransformFunc(buildingId));
			}
		}
		
		public HealthBarView GetHealthBarView(ServerEntityKey buildingId)
		{
			HealthBarView healthBarView;
			healthBars.TryGetValue(buildingId, out healthBarView);
			return healthBarView;
		}

		/// <summary>
		/// Unknown keys are ignored, and a found bar goes back to the pool before its key is
		/// dropped.
		/// </summary>
		public void RemoveHealthBar(ServerEntityKey buildingId)
		{

			HealthBarView healthBarGameObject;

			if (!healthBars.TryGetValue(buildingId, out healthBarGameObject))
				return;

			HealthBarPool.Return(healthBarGameObject.gameObject);
			healthBars.Remove(buildingId);
		}

		public void UpdateHealthBar(ServerEntityKey buildingId, Transform targetTransform)
		{
			HealthBarView healthBarGameObject;

			if (!healthBars.TryGetValue(buildingId, out healthBarGameObject))
				return;

			healthBarGameObject.SetTarget(targetTransform);
		}

		public void UpdateHealthBar(IContextMenuItemModel item)
		{
			HealthBarView healthBarGameObject;
			if (!healthBars.TryGetValue(item.ModelUniqueId, out healthBarGameObject))
			{
				return;
			}

			healthBarGameObject.SetUnitLevel(item.Level);
		}

		public override void Update()
		{
			foreach (var healthBarElement in healthBars)
			{
				var healthBarView = healthBarElement.Value;
				// Bars whose IsVisible is false are skipped and keep their current active state.
				if (!healthBarView.IsVisible)
					continue;

				healthBarView.gameObject.SetActive(CameraHelper.IsObjectVisibleOnCamera(healthBarView.LookupCamera,
					healthBarView.TargetWorldPosition));
			}
		}

		public void Clear()
		{
			HealthBarPool.ReturnAll();
			healthBars.Clear();
		}
		
		protected override void Awake()
		{
			base.Awake();
			// Deactivating the pool template keeps the prototype object itself hidden in the
			// scene.
			HealthBarPool.Template.SetActive(false);
		}

		/// <summary>
		/// Returns null without tracking anything if the pool yields no bar. The balancing id must
		/// resolve to a building level whose building exists, because both lookups are
		/// dereferenced. The bar shows that level and the lowercased localized name text id.
		/// </summary>
		public HealthBarView CreateHealthBar(ServerEntityKey buildingId, int balancingId, Transform targetTransform)
		{
			HealthBarView healthBarView = HealthBarPool.Get<HealthBarView>();
			if (healthBarView == null)
				return null;

			healthBarView.SetCamera(healthBarCamera ?? MonoSingleton<CameraManager>.Instance.ActiveCamera);
			healthBarView.SetTarget(targetTransform);

			IBuildinglevelItemNodeVO buildingUpgradeLevelItemNodeVO = this.StaticDataService.GetBuildingLevel(balancingId);
			IBuildingItemNodeVO buildingItemNodeVO = StaticDataService.GetBuildingItemVOById(buildingUpgradeLevelItemNodeVO.BuildingId);
			healthBarView.SetUnitLevel(buildingUpgradeLevelItemNodeVO.Level);

			string unitName =  LocalizeUtil.GetBuildingNameTextId(buildingItemNodeVO.Name);
			healthBarView.SetUnitNameTextId(unitName.ToLower());

			healthBars[buildingId] = healthBarView;

			return healthBarView;
		}

		public void SetAllOutlinesToThin()
		{
			foreach (var pair in healthBars)
			{
				HealthBarView healthBarView = pair.Value;
				healthBarView.SetBoldOutline(false);
			}
		}
	}
}
