/*
 * Builds context menu buttons for game items from balancing data. Init must run first: it loads
 * the default button definitions and groups each context menu definition's state entries by parsed
 * state, keyed by the definition's XmlId. Callers then fetch the entries for an item and state and
 * pass each one to CreateContextMenuButtonVo. That method looks up the button defaults by id, may
 * swap a Skip button for the FreeSkip default, and copies the defaults into a new
 * ContextMenuButtonVO. It then applies non-blank name and asset overrides from the state entry and
 * fills type-specific values from the item model and the own player.
 */
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.balancing.gen.vos;
using com.elroria.actionRTS.commons.model;
using com.elroria.actionRTS.commons.services;
using com.elroria.actionRTS.commons.ui.view.mediators.vo;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.contexts.main.model.playerBase;
using com.elroria.actionRTS.localization.vos;
using com.elroria.gameEntity.model;
using com.elroria.gameEntity.vos.balancing.items;
using Core.Localization;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace com.elroria.actionRTS.commons.services.impl
{
	public class ContextMenuService : IContextMenuService
	{

		#region CONSTRUCTOR
		
		public ContextMenuService()
		{ }

		#endregion CONSTRUCTOR


		#region INJECTS

		[Inject]
		public BalancingModel BalancingModel{ get; set; }

		[Inject]
		public IGameEntityService GameEntityService{ get; set; }
		
		[Inject]
		public IStaticDataService StaticDataService{ get; set; }

		[Inject]
		public ISceneModel SceneModel{ get; set; }

	    [Inject]
	    public IPlayerBaseService PlayerBaseService { get; set; }

        [Inject]
	    public IDefenseService DefenseService { get; set; }

		[Inject]
		public IFormulaService FormulaService { get; set; }

		#endregion INJECTS

		#region PRIVATE_FIELDS

		/// <summary>
		/// Filled by Init; stays null until then, so the button lookups fail if called before Init.
		/// </summary>
		private List<IContextmenubuttonItemNodeVO> contextMenuButtonDefaults;
		/// <summary>
		/// Maps definition XmlId to state to that state's entries, in balancing order; rebuilt from
		/// scratch on each Init call.
		/// </summary>
		private Dictionary<int, Dictionary<ContextDefinitionItemState, List<IContextdefinitionstateItemNodeVO>>> contextMenuDefinitions;

		#endregion PRIVATE_FIELDS


		#region PUBLIC_METHODS

		public void Init()
		{
			//get context menu button balancing defaults
			contextMenuButtonDefaults = BalancingModel.GetItemsByIdMask<IContextmenubuttonItemNodeVO>(100000021);

            //get context menu definition balancing and sort according to defined states
		    contextMenuDefinitions = new Dictionary<int, Dictionary<ContextDefinitionItemState, List<IContextdefinitionstateItemNodeVO>>>();
			// A null or empty result leaves the map empty, so every later state lookup returns
			// null.
			List<IContextmenudefinitionItemNodeVO> contextMenuDefinitionList = BalancingModel.GetItemsByIdMask<IContextmenudefinitionItemNodeVO>(100000022);
			if (contextMenuDefinitionList != null && contextMenuDefinitionList.Count > 0)
			{
				for (int i = 0; i < contextMenuDefinitionList.Count; i++)
				{
					Dictionary<ContextDefinitionItemState, List<IContextdefinitionstateItemNodeVO>> ctxMenuState = new Dictionary<ContextDefinitionItemState, List<IContextdefinitionstateItemNodeVO>>();
					for (int j = 0; j < contextMenuDefinitionList[i].Contextdefinitionstates.Count; j++)
					{
						// Parsing ignores case, so two entries whose State strings differ only in
						// case land in the same list; a string that names no enum member makes
						// Enum.Parse throw and stops Init.
						ContextDefinitionItemState definitionState = (ContextDefinitionItemState)Enum.Parse(typeof(ContextDefinitionItemState), contextMenuDefinitionList[i].Contextdefinitionstates[j].State, true);
						if (!ctxMenuState.ContainsKey(definitionState))
							ctxMenuState[definitionState] = new List<IContextdefinitionstateItemNodeVO>();

						ctxMenuState[definitionState].Add(contextMenuDefinitionList[i].Contextdefinitionstates[j]);
					}
					// Dictionary.Add throws if two definitions share an XmlId.
					contextMenuDefinitions.Add(contextMenuDefinitionList[i].XmlId, ctxMenuState);
				}
			}
		}

		/// <summary>
		/// Returns the cached list itself rather than a copy, so callers that change it change what
		/// later calls see.
		/// </summary>
		public List<IContextdefinitionstateItemNodeVO> GetContextMenuStateDefinitions(int xmlId, ContextDefinitionItemState state)
		{
			if (contextMenuDefinitions.ContainsKey(xmlId) && contextMenuDefinitions[xmlId].ContainsKey(state))
			{
				return contextMenuDefinitions[xmlId][state];
			}

			// Null covers both an unknown XmlId and a known XmlId with no entries for that state.
			return null;
		}
		
		public IContextmenubuttonItemNodeVO GetContextMenuButtonById(int buttonId)
		{
			// List.Find returns null when no default has this id.
			return contextMenuButtonDefaults.Find(button => button.Id == buttonId);
		}

		public IContextmenubuttonItemNodeVO GetContextMenuButtonByType(ContextMenuButtonType buttonType)
		{
			// Matches the balancing Type string against the enum name case-insensitively; the
			// first match wins and null means none.
			return contextMenuButtonDefaults.Find(button => button.Type.ToLower() == buttonType.ToString().ToLower());
		}

		public ContextMenuButtonVO CreateContextMenuButtonVo(IContextdefinitionstateItemNodeVO ctxButtonStateDefn, IContextMenuItemModel itemModel)
		{
			//get button defaults
			IContextmenubuttonItemNodeVO buttonDefn = GetContextMenuButtonById(ctxButtonStateDefn.ButtonId);

			//skip button turns into a free skip button once the remaining time
			//is within the free skip threshold
			ContextMenuButtonType buttonType = (ContextMenuButtonType)Enum.Parse(typeof(ContextMenuButtonType), buttonDefn.Type, true);
			// Example: finishing time 130 and realtimeSinceStartup 100 give 30 seconds left; with
			// a threshold of 60 the FreeSkip default is used instead. A finishing time already in
			// the past clamps to 0, which always falls within a non-negative threshold.
			if (buttonType == ContextMenuButtonType.Skip)
			{
				int freeSkipTimeThreshold = StaticDataService.GetIntConstant(101006003);
				float remainingTime = Math.Max(0f, itemModel.ConstructionFinishingTimeInFuture - Time.realtimeSinceStartup);

				if (remainingTime <= freeSkipTimeThreshold)
				{
					buttonDefn = GetContextMenuButtonByType(ContextMenuButtonType.FreeSkip);
				}
			}

			//instantiate button vo
			ContextMenuButtonVO buttonVo = InstantiateButtonVo(ctxButtonStateDefn.State, buttonDefn);

			//set overrides
			SetButtonOverrides(buttonVo, ctxButtonStateDefn);

			//set additional data
			SetButtonData(buttonVo, itemModel);

			return buttonVo;
		}

		#endregion PUBLIC_METHODS


		#region PRIVATE_HELPERS

		/// <summary>
		/// Every button starts enabled; SetButtonData may later disable or flag it.
		/// </summary>
		private ContextMenuButtonVO InstantiateButtonVo(string buildingState, IContextmenubuttonItemNodeVO buttonDefn)
		{
			ContextMenuButtonVO buttonVo = new ContextMenuButtonVO()
			{
				Enabled = true,
				Position = buttonDefn.Position,
				AssetName = buttonDefn.AssetName,
				ButtonName = buttonDefn.Name,
				IsKeepContextMenuOpenAfterClick = buttonDefn.KeepOpen
			};

			// define state where button should show up
			buttonVo.ButtonType = (ContextMenuButtonType)Enum.Parse(typeof(ContextMenuButtonType), buttonDefn.Type, true);
			// The state string is parsed case-insensitively and throws if it names no
			// ContextDefinitionItemState member.
			buttonVo.ButtonVisibleInState = (ContextDefinitionItemState)Enum.Parse(typeof(ContextDefinitionItemState), buildingState, true);
			return buttonVo;
		}
		
		/// <summary>
		/// Null, empty or whitespace-only overrides are ignored, so the defaults stay; accepted
		/// overrides are stored trimmed.
		/// </summary>
		private void SetButtonOverrides(ContextMenuButtonVO ctxMenuBtnVo, IContextdefinitionstateItemNodeVO ctxButtonStateDefn)
		{
			//override name and asset name (if defined in state definition)
			//this could happen when allowing same button with different actions depending on state
			if (ctxButtonStateDefn.Name != null && ctxButtonStateDefn.Name.Trim().Length > 0)
			{
				ctxMenuBtnVo.ButtonName = ctxButtonStateDefn.Name.Trim();
			}

			if (ctxButtonStateDefn.AssetName != null && ctxButtonStateDefn.AssetName.Trim().Length > 0)
			{
				ctxMenuBtnVo.AssetName = ctxButtonStateDefn.AssetName.Trim();
			}
		}

		/// <summary>
		/// Only Upgrade, Skip, FreeSkip and CollectResources get extra data; other button types
		/// keep the values copied from their defaults.
		/// </summary>
		private void SetButtonData(ContextMenuButtonVO ctxMenuBtnVo, IContextMenuItemModel itemModel)
		{
			//used to calculate skip costs
			float remainingTime = Math.Max(0f, itemModel.ConstructionFinishingTimeInFuture - Time.realtimeSinceStartup);

			//set button type specific values/parameters (accessible via params too)
			switch (ctxMenuBtnVo.ButtonType)
			{
				// The warning and level text appear only when the item can still be upgraded and
				// needs a higher player level than the own player has; otherwise ButtonValue is
				// left unset.
				case ContextMenuButtonType.Upgrade:
					//if valid show level required to upgrade to level 
					if (!itemModel.IsMaxLevel && itemModel.RequiredPlayerLevelToUpgrade > GameEntityService.GetOwnPlayer().GetCurrentLevel())
					{
						ctxMenuBtnVo.IsWarning = true;
						ctxMenuBtnVo.ButtonValue = new TextLocalizeVO()
						{
							TextId = "generic_information_levelRequirement",
							Replacements = new Hashtable()
							{
								{"{PLAYERLEVEL}", itemModel.RequiredPlayerLevelToUpgrade}
							}
						};
					}
					break;
				// The cost comes from the remaining time computed above, which is clamped at zero.
				case ContextMenuButtonType.Skip:
					//skip time equals remaining time to finish upgrade/construction/produce etc.
					long skipCosts = FormulaService.CalculateSkipWaitingTimeCost(remainingTime);
					ctxMenuBtnVo.Params.Add(ContextMenuButtonVO.PARAM_SKIP_BUILD_TIME_LEFT, remainingTime);
					ctxMenuBtnVo.Params.Add(ContextMenuButtonVO.PARAM_SKIP_FREE_SKIP_TIME, BalancingModel.GetPropertyItemVOById(101006003).DefaultValue);
					// Flags the button when the own player's hard currency cannot cover the skip
					// cost.
					ctxMenuBtnVo.IsWarning = skipCosts > GameEntityService.GetOwnPlayer().GetHardCurrency();
					// The formatted cost number is placed in TextId, not a localization key.
					ctxMenuBtnVo.ButtonValue = new TextLocalizeVO() { TextId = Core.Localization.Localize.Number(skipCosts) };
					break;
				// FreeSkip shows the free label and passes only the remaining time, with no cost
				// or currency check.
				case ContextMenuButtonType.FreeSkip:
					ctxMenuBtnVo.ButtonValue = new TextLocalizeVO() { TextId = "generic_costs_free" };
					ctxMenuBtnVo.Params.Add(ContextMenuButtonVO.PARAM_SKIP_BUILD_TIME_LEFT, remainingTime);
					break;
				// Only resource-producing base buildings whose resource property is found get
				// values here; any other item leaves the button as instantiated.
				case ContextMenuButtonType.CollectResources:
					IPlayerBaseBuildingModel playerBaseBuildingModel = itemModel as IPlayerBaseBuildingModel;
					if (playerBaseBuildingModel != null && playerBaseBuildingModel.IsResourceProducer)
					{
						//set additional params
						IPropertyItemNodeVO tmpVo = StaticDataService.GetPropertyVo(playerBaseBuildingModel.ResourceId);
						if (tmpVo != null)
						{
							ctxMenuBtnVo.Params.Add(ContextMenuButtonVO.PARAM_RES_NAME, tmpVo.Name);
							// The limit, production rate and available amount are stored as
							// doubles.
							ctxMenuBtnVo.Params.Add(ContextMenuButtonVO.PARAM_RES_MAX_PROD_CAPACITY, (double)playerBaseBuildingModel.ResourceLimit);
							ctxMenuBtnVo.Params.Add(ContextMenuButtonVO.PARAM_RES_PROD_RATE_PER_HOUR, (double)playerBaseBuildingModel.ResourceProductionRate);
							ctxMenuBtnVo.Params.Add(ContextMenuButtonVO.PARAM_RES_CURRENTLY_AVAILABLE, (double)playerBaseBuildingModel.ResourceAmount);

							//overwrite collect resources button value depending on available resources
							ctxMenuBtnVo.ButtonValue = new TextLocalizeVO()
							{
								TextId = "generic_number_progress",
								Replacements = new Hashtable()
								{
									{"{0}" , Core.Localization.Localize.Number(playerBaseBuildingModel.ResourceAmount)},
									{"{1}" , Core.Localization.Localize.Number(playerBaseBuildingModel.ResourceLimit)}
								}
							};

							//overwrite enabled if nothing to collect
							if (playerBaseBuildingModel.ResourceAmount <= 0) ctxMenuBtnVo.Enabled = false;
						}
					}
					// The button is disabled when the current amount is zero or less, so an empty
					// producer shows its progress but cannot be clicked.
					break;
			}
		}

		#endregion PRIVATE_HELPERS
	}
}
