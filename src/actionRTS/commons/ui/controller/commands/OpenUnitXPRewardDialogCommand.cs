/*
 * Opens a dialog that shows a unit XP reward package and the current experience of each of the
 * player's units. It first checks the injected package id against the balancing data and stops
 * without a dialog unless that package is a unit-XP package with at least one reward. For each
 * unit model, it combines static level data, the level cap unlocked by the owning building and the
 * unit entity's live XP attribute into one UnitInfoGainedXpVO. The dialog is then queued with
 * Enqueue priority.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.balancing.gen;
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.balancing.gen.vos;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.commons.ui.view.views;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.contexts.main.model.playerBase;
using com.elroria.actionRTS.entities;
using com.elroria.actionRTS.entities.model;
using com.elroria.actionRTS.ui;
using com.elroria.actionRTS.ui.enums;
using com.elroria.actionRTS.ui.signals;
using com.elroria.actionRTS.ui.vos;
using com.elroria.gameEntity.model;
using strange.extensions.command.impl;
using strange.extensions.injector;

namespace com.elroria.actionRTS.commons.ui.controller.commands
{
	public class OpenUnitXPRewardDialogCommand : Command
	{
		/// <summary>
		/// Attribute id whose integer value on a UnitEntity is read as that unit's current
		/// experience.
		/// </summary>
		private const int ExperienceAttributeId = 101003002;

		#region Injection

		[Inject]
		public OpenDialogSignal OpenDialogSignal { get; set; }

		[Inject]
		public IPlayerBaseService PlayerBaseService { get; set; }

		[Inject]
		public IStaticDataService StaticDataService { get; set; }

		[Inject]
		public BalancingModel BalancingModel { get; set; }

		[Inject]
		public int PackageId { get; set; }

		[Inject]
		public IGameEntityService GameEntityService { get; set; }

		#endregion

		public override void Execute()
		{
			var unitXP = 0L;
			var packageVo = BalancingModel.GetItemVO<IPackageItemNodeVO>(PackageId);
			// Only the first reward's value is used as the XP amount; any further rewards are
			// ignored.
			if (packageVo != null && packageVo.Rewards.Count > 0 && BalancingNamesConverter.GetPackageTypeForString(packageVo.Type) == PackageType.UnitXp)
			{
				unitXP = packageVo.Rewards[0].Value;
			}
			else
			{
				return;
			}

			var units = PlayerBaseService.GetUnitModels();
			var unitProps = new List<UnitInfoGainedXpVO>();

			for (var i = 0; i < units.Count; i++)
			{
				var unitModel = units[i];
				var unitLevel = StaticDataService.GetUnitLevel(unitModel.UnitLevelId);
				var building = PlayerBaseService.GetBuildingFromUnit(unitModel.EntityKey);
				// The building's level determines the highest unit level it unlocks, which is used
				// below as the cap.
				var buildingLevel = StaticDataService.GetBuildingLevel(building.BalancingId);
				var maxUnitLevel = (IUnitlevelItemNodeVO)StaticDataService.GetItemVo(buildingLevel.UnlockUnitLevelId);
				var token = new GameEntityToken(unitModel.EntityToken);
				var unitEntity = GameEntityService.GetGameEntity(token) as UnitEntity;
				var unitBalancingId = unitModel.EntityToken.ElementId;

				// Units whose level data or live entity cannot be found are left out of the dialog
				// instead of failing the whole list.
				if (unitLevel != null && unitEntity != null)
				{
					var currentXp = unitEntity.GetIntValue(ExperienceAttributeId);
					var levelInfo = StaticDataService.GetUnitLevelByXp(unitBalancingId, currentXp);
					var nextLevelInfo = StaticDataService.GetNextUnitLevel(levelInfo.Id);

					// For example, a level 5 unit in a building whose unlocked unit level is 5 is
					// flagged as having reached the cap.
					var unitInfo = new UnitInfoGainedXpVO()
					{
						UnitLevel = unitLevel.Level,
						UnitLevelId = unitModel.UnitLevelId,
						UnitAssetName = unitLevel.AssetName,
						UnitLevelCapReached = unitLevel.Level >= maxUnitLevel.Level,
						UnitXp = currentXp,
						UnitNextLevelRequiredXp = nextLevelInfo.RequiredXp,
						UnitCurrentLevelRequiredXp = levelInfo.RequiredXp
					};

					unitProps.Add(unitInfo);
				}
			}

			var props = new UnitXPRewardPropertiesVO()
			{
				PackageRewardId = PackageId,
				UnitXP = unitXP,
				Units = unitProps
			};

			// Appending the view's instance number gives each reward dialog its own screen id, so
			// several can be queued without sharing one identifier.
			OpenDialogSignal.Dispatch(new OpenDialogVO(new ScreenIdentifier(ScreenIdentifier.Dialog.UnitXPRewardDialog, "UnitXPRewardDialog_" + UnitXPRewardDialogView.GetInstanceNumber()), props), DialogPriority.Enqueue);
		}
	}
}
