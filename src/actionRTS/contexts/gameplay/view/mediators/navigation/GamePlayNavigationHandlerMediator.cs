/*
 * Runs scripted tutorial steps inside a battle by turning each NavigationActionModel into UI, map
 * or camera effects, or into simulated player commands. HandleAction branches first on the action
 * type and then on the target object type; it returns true when it took the action and false when
 * the params or target did not match, and any other action type goes to the base handler.
 * Immediate steps call ActionFinished before returning. Interactive and wait steps return true and
 * finish later from a callback, which subscribes to a confirm signal or visual event, dispatches a
 * request, then unsubscribes when the reply comes. The tower and headQuarter fields cache targets
 * across actions.
 */
#region using

using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using com.elroria.actionRTS.commons.ui.view.views;
using com.elroria.actionRTS.commons.ui.view.views.tooltips;
using com.elroria.actionRTS.contexts.gameplay.controller.signals;
using com.elroria.actionRTS.contexts.gameplay.controller.signals.vo;
using com.elroria.actionRTS.contexts.gameplay.model.actions;
using com.elroria.actionRTS.contexts.gameplay.model.map;
using com.elroria.actionRTS.contexts.gameplay.model.map.utils;
using com.elroria.actionRTS.contexts.gameplay.signals;
using com.elroria.actionRTS.contexts.gameplay.view.events.vo;
using com.elroria.actionRTS.contexts.gameplay.view.managers;
using com.elroria.actionRTS.contexts.gameplay.view.mediators.ui.vos;
using com.elroria.actionRTS.contexts.gameplay.view.signals;
using com.elroria.actionRTS.contexts.gameplay.view.signals.vo;
using com.elroria.actionRTS.contexts.gameplay.view.utils;
using com.elroria.actionRTS.contexts.gameplay.view.views.map;
using com.elroria.actionRTS.contexts.gameplay.view.views.map.commons;
using com.elroria.actionRTS.contexts.gameplay.view.views.map.impl;
using com.elroria.actionRTS.contexts.gameplay.view.views.ui.impl;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.navigation.enums;
using com.elroria.actionRTS.navigation.model.param;
using com.elroria.actionRTS.navigation.view.mediators;
using com.elroria.actionRTS.tutorial.constants;
using com.elroria.ggLog;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

#endregion using

namespace com.elroria.actionRTS.contexts.gameplay.view.mediators.navigation
{
	/// <summary>
	/// Handles the gameplay navigation action types and hands every other type to
	/// ANavigationHandlerMediator.HandleAction. Most targets are fixed grid cells or
	/// TutorialConstants entries, so the branches rely on those cells existing on the current map.
	/// The same target type can map to a different cell under different action types. For example,
	/// TargetHQ is focused at (13,2) but spotlighted at (14,2), so moving a target means updating
	/// every branch that names it.
	/// </summary>
	public class GamePlayNavigationHandlerMediator : ANavigationHandlerMediator
	{
		#region Private fields

		/// <summary>
		/// Tower that the attack and select-enemy callbacks aim at. Most branches fill it with
		/// GetAnyTower only while it is null, but the TeachingHeavyTankDestinationPoint branches
		/// always overwrite it with the tower at (5,1). Once set it persists across later actions,
		/// so later TargetTower or TargetHeavyTower steps reuse it without a new lookup.
		/// </summary>
		private TowerView tower;
		/// <summary>
		/// Headquarter view cached on first use by the TargetHQ branches, AttackHQCallback or
		/// SelectHeadQuarterTargetCallback. Each of them calls GetHQ only while the field is null,
		/// so one lookup serves every later HQ step of this mediator.
		/// </summary>
		private HeadquarterView headQuarter;
		/// <summary>
		/// Number of enemy damage events seen since the SecondShotFired wait began. It is reset to
		/// 0 when that wait starts and is only read by OnEnemyDamageCountingTwoShots.
		/// </summary>
		private int shootCount;

		#endregion Private fields

		#region External Injections

		/// <summary>
		/// StrangeIoC injection sets the properties below. Six request signals pair with a Confirm
		/// signal: SpawnUnit, CreateTarget, MoveUnit, SelectEnemyTarget, CreateSupportToolTarget
		/// and UseSupportTool. The callbacks subscribe to the confirm first, then dispatch the
		/// request, and finish the tutorial step when the confirm arrives.
		/// </summary>
		[Inject]
		public ShowUISignal ShowUISignal { get; set; }

		[Inject]
		public SpawnUnitSignal SpawnUnitSignal { get; set; }

		[Inject]
		public SpawnUnitConfirmSignal SpawnUnitConfirmSignal { get; set; }

		[Inject]
		public CreateTargetSignal CreateTargetSignal { get; set; }

		[Inject]
		public CreateTargetConfirmSignal CreateTargetConfirmSignal { get; set; }

		[Inject]
		public MoveUnitSignal MoveUnitSignal { get; set; }

		[Inject]
		public MoveUnitConfirmSignal MoveUnitConfirmSignal { get; set; }

		[Inject]
		public SelectEnemyTargetSignal SelectEnemyTargetSignal { get; set; }

		[Inject]
		public SelectEnemyTargetConfirmSignal SelectEnemyTargetConfirmSignal { get; set; }

		[Inject]
		public CommitBattleActionConfirmSignal CommitBattleActionConfirmSignal { get; set; }

		[Inject]
		public AttackEnemyNavigationEventSignal AttackEnemyNavigationEventSignal { get; set; }

		[Inject]
		public BattleDetailsOpenedNavigationEventSignal BattleDetailsOpenedNavigationEventSignal { get; set; }

		[Inject]
		public CreateSupportToolTargetSignal CreateSupportToolTargetSignal { get; set; }

		[Inject]
		public CreateSupportToolTargetConfirmSignal CreateSupportToolTargetConfirmSignal { get; set; }

		[Inject]
		public UseSupportToolSignal UseSupportToolSignal { get; set; }

		[Inject]
		public UseSupportToolConfirmSignal UseSupportToolConfirmSignal { get; set; }

		[Inject]
		public SetBattleShouldResetSignal SetBattleShouldResetSignal { get; set; }

		#endregion External Injections

		#region Public methods

		/// <summary>
		/// A true return means this mediator took charge of the action, not that the action is
		/// done. Immediate branches call ActionFinished before returning, while the
		/// WaitForUserInteraction and WaitForGameEvent branches return true and finish later from a
		/// callback. False is returned inside a type branch when its typed params or target did not
		/// fit. Types with no branch here reach base.HandleAction at the end.
		/// </summary>
		public override bool HandleAction(NavigationActionModel action)
		{
			// Reads no params: dispatches the reset signal and finishes at once.
			if (action.Type == NavigationActionType.SetBattleShouldResetIfRestart)
			{
				SetBattleShouldResetSignal.Dispatch();
				ActionFinished();
				return true;
			}

			if (action.Type == NavigationActionType.ShowUI)
			{
				// The as-cast gives null when Params is missing or of another type, and the action
				// is then reported unhandled.
				NavigationActionParam_ShowUI param = action.Params as NavigationActionParam_ShowUI;
				if (param != null)
				{
					// Only the two hide flags are copied from the param into the GameplayUIVO.
					ShowUISignal.Dispatch(new GameplayUIVO
					{
						HideRetreatButton = param.HideRetreatButton,
						HideCancelButton = param.HideCancelButton,
					});
					ActionFinished();
					return true;
				}
				return false;
			}

			if (action.Type == NavigationActionType.HideGUIElements)
			{
				// Only the type of this param is checked; none of its fields are read.
				NavigationActionParam_HideGUIElements param = action.Params as NavigationActionParam_HideGUIElements;
				if (param != null)
				{
					// Each panel is fetched through its static Instance and skipped when absent. A
					// partly built UI therefore still lets the step finish.
					SupportToolsPanelView supportToolsPanelView = SupportToolsPanelView.Instance;
					if (supportToolsPanelView != null)
					{
						supportToolsPanelView.GridShownState();
					}

					HudPanelView hudPanelView = HudPanelView.Instance;
					if (hudPanelView != null)
					{
						hudPanelView.GetRetreatButton().gameObject.SetActive(false);
					}

					UnitPanelView unitPanelView = UnitPanelView.Instance;
					if (unitPanelView != null)
					{
						// Only HideCancelButton is set in this VO; its other properties keep
						// whatever the VO's initializer gives them.
						unitPanelView.SetProperties(new UnitPanelPropertiesVO { HideCancelButton = true });
					}

					ResourcesPanelView resourcesPanelView = ResourcesPanelView.Instance;
					if (resourcesPanelView != null)
					{
						resourcesPanelView.FeedbackButton.gameObject.SetActive(false);
					}

					ActionFinished();
					return true;
				}
			}

			if (action.Type == NavigationActionType.Highlight)
			{
				// Destination points get the blue tutorial mark and tower targets get the red one,
				// each placed at a TutorialConstants cell. A null TargetObject or any other target
				// type returns false without finishing.
				NavigationActionParam_Highlight param = action.Params as NavigationActionParam_Highlight;
				if (param != null)
				{
					if (param.TargetObject == null)
					{
						return false;
					}

					if (param.TargetObject.Type == NavigationActionTargetObjectType.UnitDestinationPoint)
					{
						MapManager.Instance.MapView.ShowBlueTutorialMark(TutorialConstants.UnitDestinationPoint);
						ActionFinished();
						return true;
					}

                    if (param.TargetObject.Type == NavigationActionTargetObjectType.SecondUnitDestinationPoint)
                    {
                        MapManager.Instance.MapView.ShowBlueTutorialMark(TutorialConstants.SecondUnitDestinationPoint);
                        ActionFinished();
                        return true;
                    }

                    if (param.TargetObject.Type == NavigationActionTargetObjectType.TargetHeavyTower)
					{
						MapManager.Instance.MapView.ShowRedTutorialMark(TutorialConstants.TargetHeavyTower);
						ActionFinished();
						return true;
					}

					if (param.TargetObject.Type == NavigationActionTargetObjectType.TargetTower)
					{
						MapManager.Instance.MapView.ShowRedTutorialMark(TutorialConstants.TargetTower);
						ActionFinished();
						return true;
					}

					return false;
				}

				return false;
			}

			if (action.Type == NavigationActionType.Unhighlight)
			{
				NavigationActionParam_Unhighlight param = action.Params as NavigationActionParam_Unhighlight;
				if (param != null)
				{
					if (param.TargetObject == null)
					{
						return false;
					}

					// Any of the four target types that Highlight supports clears every tutorial
					// marker through one HideTutorialMarkers call. Unhighlighting one target
					// therefore also removes marks placed for the others.
					if (param.TargetObject.Type == NavigationActionTargetObjectType.UnitDestinationPoint
						|| param.TargetObject.Type == NavigationActionTargetObjectType.SecondUnitDestinationPoint
						|| param.TargetObject.Type == NavigationActionTargetObjectType.TargetHeavyTower
						|| param.TargetObject.Type == NavigationActionTargetObjectType.TargetTower)
					{
						MapManager.Instance.MapView.HideTutorialMarkers();
						ActionFinished();
						return true;
					}

					return false;
				}
				return false;
			}

			if (action.Type == NavigationActionType.WaitForUserInteraction)
			{
				// Each matching branch hands a UI button, map tile or map object to
				// TutorialPanelView.SimulateUserInteraction together with a callback, then returns
				// true without finishing. The callback issues the game command and calls
				// ActionFinished, either directly or through a confirm listener. The branches test
				// (UserInteractionType, TargetObject.Type) pairs in order and the first match
				// wins. A missing param or tutorial panel, or no matching pair, ends in return
				// false.
				NavigationActionParam_WaitForUserInteraction param = action.Params as NavigationActionParam_WaitForUserInteraction;
				TutorialPanelView tutorialPanelView = TutorialPanelView.Instance;

				if (param != null && tutorialPanelView != null)
				{
					if (param.UserInteractionType == NavigationUserInteractionType.TapButton
						&& param.TargetObject.Type == NavigationActionTargetObjectType.UnitPanel)
					{
						UnitPanelView unitPanelView = UnitPanelView.Instance;
						if (unitPanelView != null)
						{
							UnitButtonView unitButton = unitPanelView.GetButton(param.TargetObject.ID);
							if (unitButton != null)
							{
								// The callback invokes the button's own onClick listeners before
								// finishing, so the step has the effect of a real press. If the
								// panel or the button for TargetObject.ID is missing, control
								// falls through to the later checks.
								tutorialPanelView.SimulateUserInteraction(TutorialPanelView.TutorialPanelView_TargetAreaType.ObjectUI, unitButton.gameObject, () =>
								{
									unitButton.GetComponent<Button>().onClick.Invoke();
									ActionFinished();
								});
								return true;
							}
						}
					}

					if (param.UserInteractionType == NavigationUserInteractionType.TapButton
						&& param.TargetObject.Type == NavigationActionTargetObjectType.SupportToolsPanel)
					{
						SupportToolsPanelView supportToolsPanelView = SupportToolsPanelView.Instance;
						if (supportToolsPanelView != null)
						{
							SupportToolButtonView supportToolButton = supportToolsPanelView.GetButton(param.TargetObject.ID);
							if (supportToolButton != null)
							{
								tutorialPanelView.SimulateUserInteraction(TutorialPanelView.TutorialPanelView_TargetAreaType.ObjectUI, supportToolButton.gameObject, () =>
								{
									supportToolButton.GetComponent<Button>().onClick.Invoke();
									ActionFinished();
								});
								return true;
							}
						}
					}

					if (param.UserInteractionType == NavigationUserInteractionType.TapButton
                        && param.TargetObject.Type == NavigationActionTargetObjectType.VictoryDialog)
                    {
                        BattleDetailDialogView view = BattleDetailDialogView.Instance;
                        // Without an open battle detail dialog the step only logs a warning and
                        // finishes, so the sequence moves on instead of waiting.
                        if (view == null)
                        {
                            ggLog.GGLog.LogWarning("Open BattleDetailDialogView before " + action.Type, LogMessageType.Tutorial);
                            ActionFinished();
                            return true;
                        }

                        // NextButtonCallback finishes the step and then clicks ButtonGoToBase
                        // itself.
                        tutorialPanelView.SimulateUserInteraction(TutorialPanelView.TutorialPanelView_TargetAreaType.ObjectUI, view.ButtonGoToBase.gameObject, NextButtonCallback);

                        return true;
                    }

					if (param.UserInteractionType == NavigationUserInteractionType.SpawnUnit
						&& param.TargetObject.Type == NavigationActionTargetObjectType.UnitSpawnPoint)
					{
						// The tile shown comes from TutorialConstants.UnitSpawnPointTile.
						// SpawnUnitCallback, however, spawns at the grid cell under
						// MapView.SpawnTiles[1]; these are two separate lookups.
						GameObject tile = MapManager.Instance.MapView.GetHighlightTile(TutorialConstants.UnitSpawnPointTile);
						tutorialPanelView.SimulateUserInteraction(TutorialPanelView.TutorialPanelView_TargetAreaType.Object3d, tile, SpawnUnitCallback, param.InteractionSize);
						return true;
					}

                    if (param.UserInteractionType == NavigationUserInteractionType.SpawnUnit
                        && param.TargetObject.Type == NavigationActionTargetObjectType.TeachingHeavyTankSpawnPoint1)
                    {
                        // The heavy tank spawn branches show fixed cells (2,1) and (2,2), and
                        // their callbacks dispatch the spawn at those same cells. The highlighted
                        // tile and the spawn cell must therefore change together.
                        GameObject tile = MapManager.Instance.MapView.GetHighlightTile(new GridIndex(2, 1));
                        tutorialPanelView.SimulateUserInteraction(TutorialPanelView.TutorialPanelView_TargetAreaType.Object3d, tile, TeachingHeavyTankSpawn1Callback, param.InteractionSize);
                        return true;
                    }

                    if (param.UserInteractionType == NavigationUserInteractionType.SpawnUnit
                        && param.TargetObject.Type == NavigationActionTargetObjectType.TeachingHeavyTankSpawnPoint2)
                    {
                        GameObject tile = MapManager.Instance.MapView.GetHighlightTile(new GridIndex(2, 2));
                        tutorialPanelView.SimulateUserInteraction(TutorialPanelView.TutorialPanelView_TargetAreaType.Object3d, tile, TeachingHeavyTankSpawn2Callback, param.InteractionSize);
                        return true;
                    }

                    if (param.UserInteractionType == NavigationUserInteractionType.SelectEnemyTarget
						&& param.TargetObject.Type == NavigationActionTargetObjectType.TeachingHeavyTankDestinationPoint)
					{
                        // Both TeachingHeavyTankDestinationPoint branches replace the cached tower
                        // with the one at (5,1) every time. The other tower branches keep an
                        // existing cache instead. The callbacks then read the field, so this
                        // choice carries over to later tower steps.
                        tower = MapManager.Instance.GetTowerAt(new GridIndex(5, 1));
						tutorialPanelView.SimulateUserInteraction(TutorialPanelView.TutorialPanelView_TargetAreaType.Object3d, tower.gameObject, SelectEnemyTargetCallback, param.InteractionSize);
						return true;
					}

					if (param.UserInteractionType == NavigationUserInteractionType.MoveUnit 
                        && param.TargetObject.Type == NavigationActionTargetObjectType.TeachingHeavyTankDestinationPoint)
                    {
                        tower = MapManager.Instance.GetTowerAt(new GridIndex(5, 1));
						// A MoveUnit step on a tower goes through AttackEnemyCallback, which
						// dispatches an attack navigation event rather than a MoveUnitSignal.
						tutorialPanelView.SimulateUserInteraction(TutorialPanelView.TutorialPanelView_TargetAreaType.Object3d, tower.gameObject, AttackEnemyCallback, param.InteractionSize);
                        return true;
                    }

                    if (param.UserInteractionType == NavigationUserInteractionType.SpawnUnit
                        && param.TargetObject.Type == NavigationActionTargetObjectType.TeachingAirTowerSpawnPoint1)
                    {
                        // The air tower spawn cells (1,2) and (1,3) match the cells that
                        // TeachingSpawn1Callback and TeachingSpawn2Callback dispatch.
                        GameObject tile = MapManager.Instance.MapView.GetHighlightTile(new GridIndex(1, 2));
                        tutorialPanelView.SimulateUserInteraction(TutorialPanelView.TutorialPanelView_TargetAreaType.Object3d, tile, TeachingSpawn1Callback, param.InteractionSize);
                        return true;
                    }

                    if (param.UserInteractionType == NavigationUserInteractionType.SpawnUnit
                        && param.TargetObject.Type == NavigationActionTargetObjectType.TeachingAirTowerSpawnPoint2)
                    {
                        GameObject tile = MapManager.Instance.MapView.GetHighlightTile(new GridIndex(1, 3));
                        tutorialPanelView.SimulateUserInteraction(TutorialPanelView.TutorialPanelView_TargetAreaType.Object3d, tile, TeachingSpawn2Callback, param.InteractionSize);
                        return true;
                    }

                    if (param.UserInteractionType == NavigationUserInteractionType.MoveUnit
                        && param.TargetObject.Type == NavigationActionTargetObjectType.TeachingAirTowerDestinationPoint)
                    {
                        // GetAnyTower is used only when nothing is cached, so a tower chosen by an
                        // earlier step, such as the one at (5,1), is reused here.
                        if (tower == null)
                        {
                            tower = MapManager.Instance.GetAnyTower();
                        }
                        tutorialPanelView.SimulateUserInteraction(TutorialPanelView.TutorialPanelView_TargetAreaType.Object3d, tower.gameObject, AttackEnemyCallback, param.InteractionSize);
                        return true;
                    }

                    if (param.UserInteractionType == NavigationUserInteractionType.SelectSupportToolTarget
						&& param.TargetObject.Type == NavigationActionTargetObjectType.SupportToolTargetPoint)
					{
						// Both support tool steps show cell (5,2). Selecting creates the target at
						// that cell through UseSupportToolCallback. Executing uses whatever tile
						// and tool id MapManager holds as selected.
						GameObject tile = MapManager.Instance.MapView.GetHighlightTile(new GridIndex(5, 2));
						tutorialPanelView.SimulateUserInteraction(TutorialPanelView.TutorialPanelView_TargetAreaType.Object3d, tile, UseSupportToolCallback, param.InteractionSize);
						return true;
					}

					if (param.UserInteractionType == NavigationUserInteractionType.ExecuteSupportToolTarget
						&& param.TargetObject.Type == NavigationActionTargetObjectType.SupportToolTargetPoint)
					{
						GameObject tile = MapManager.Instance.MapView.GetHighlightTile(new GridIndex(5, 2));
						tutorialPanelView.SimulateUserInteraction(TutorialPanelView.TutorialPanelView_TargetAreaType.Object3d, tile, ExecuteSupportToolCallback, param.InteractionSize);
						return true;
					}

					if (param.UserInteractionType == NavigationUserInteractionType.SelectUnitDestination
						&& param.TargetObject.Type == NavigationActionTargetObjectType.UnitDestinationPoint)
					{
						// Selecting a destination and moving are separate steps.
						// SelectUnitDestination creates a target through SelectTargetCallback,
						// then MoveUnit sends the move through MoveUnitCallback, and both use
						// TutorialConstants.UnitDestinationPoint.
						GameObject tile = MapManager.Instance.MapView.GetHighlightTile(TutorialConstants.UnitDestinationPoint);
						tutorialPanelView.SimulateUserInteraction(TutorialPanelView.TutorialPanelView_TargetAreaType.Object3d, tile, SelectTargetCallback, param.InteractionSize);
						return true;
					}

					if (param.UserInteractionType == NavigationUserInteractionType.MoveUnit
						&& param.TargetObject.Type == NavigationActionTargetObjectType.UnitDestinationPoint)
					{
						GameObject tile = MapManager.Instance.MapView.GetHighlightTile(TutorialConstants.UnitDestinationPoint);
						tutorialPanelView.SimulateUserInteraction(TutorialPanelView.TutorialPanelView_TargetAreaType.Object3d, tile, MoveUnitCallback, param.InteractionSize);
						return true;
					}

                    if ( param.UserInteractionType == NavigationUserInteractionType.SelectUnitDestination
                        && param.TargetObject.Type == NavigationActionTargetObjectType.SecondUnitDestinationPoint )
                    {
                        GameObject tile = MapManager.Instance.MapView.GetHighlightTile(TutorialConstants.SecondUnitDestinationPoint);
                        tutorialPanelView.SimulateUserInteraction(TutorialPanelView.TutorialPanelView_TargetAreaType.Object3d, tile, SelectSecondTargetCallback, param.InteractionSize);
                        return true;
                    }

					if (param.UserInteractionType == NavigationUserInteractionType.MoveUnit
						&& param.TargetObject.Type == NavigationActionTargetObjectType.TargetHeavyTower)
					{
                        if (tower == null)
                        {
                            tower = MapManager.Instance.GetAnyTower();
                        }
						tutorialPanelView.SimulateUserInteraction(TutorialPanelView.TutorialPanelView_TargetAreaType.Object3d, tower.gameObject, AttackEnemyCallback, param.InteractionSize);
						return true;
					}

					if (param.UserInteractionType == NavigationUserInteractionType.MoveUnit
						&& param.TargetObject.Type == NavigationActionTargetObjectType.TargetHQ)
					{
						if (headQuarter == null)
						{
							// The TargetHQ branch fills headQuarter on first use and goes through
							// AttackHQCallback, which sends the attack at the HQ instead of the
							// cached tower.
							headQuarter = MapManager.Instance.GetHQ();
						}
						tutorialPanelView.SimulateUserInteraction(TutorialPanelView.TutorialPanelView_TargetAreaType.Object3d, headQuarter.gameObject, AttackHQCallback, param.InteractionSize);
						return true;
					}

                    if ( param.UserInteractionType == NavigationUserInteractionType.MoveUnit
                        && param.TargetObject.Type == NavigationActionTargetObjectType.SecondUnitDestinationPoint )
                    {
                        GameObject tile = MapManager.Instance.MapView.GetHighlightTile(TutorialConstants.SecondUnitDestinationPoint);
                        tutorialPanelView.SimulateUserInteraction( TutorialPanelView.TutorialPanelView_TargetAreaType.Object3d, tile, SecondMoveUnitCallback, param.InteractionSize );
                        return true;
                    }

				    if (param.UserInteractionType == NavigationUserInteractionType.SelectEnemyTarget
						&& param.TargetObject.Type == NavigationActionTargetObjectType.TeachingAirTowerDestinationPoint)
					{
                        if (tower == null)
                        {
                            tower = MapManager.Instance.GetAnyTower();
                        }
						tutorialPanelView.SimulateUserInteraction(TutorialPanelView.TutorialPanelView_TargetAreaType.Object3d, tower.gameObject, SelectEnemyTargetCallback, param.InteractionSize);
						return true;
					}

                    if (param.UserInteractionType == NavigationUserInteractionType.SelectEnemyTarget
                        && param.TargetObject.Type == NavigationActionTargetObjectType.TargetHQ)
                    {
                        if (headQuarter == null)
                        {
                            headQuarter = MapManager.Instance.GetHQ();
                        }
                        // SelectHeadQuarterTargetCallback is the HQ counterpart of
                        // SelectEnemyTargetCallback: it selects the headquarter for the first unit
                        // panel button's unit.
                        tutorialPanelView.SimulateUserInteraction(TutorialPanelView.TutorialPanelView_TargetAreaType.Object3d, headQuarter.gameObject, SelectHeadQuarterTargetCallback, param.InteractionSize);
                        return true;
                    }

                    if (param.UserInteractionType == NavigationUserInteractionType.SelectEnemyTarget
						&& param.TargetObject.Type == NavigationActionTargetObjectType.TargetHeavyTower)
					{
                        if (tower == null)
                        {
                            tower = MapManager.Instance.GetAnyTower();
                        }
                        tutorialPanelView.SimulateUserInteraction(TutorialPanelView.TutorialPanelView_TargetAreaType.Object3d, tower.gameObject, SelectEnemyTargetCallback, param.InteractionSize);
						return true;
					}

                    if (param.UserInteractionType == NavigationUserInteractionType.SelectEnemyTarget
                        && param.TargetObject.Type == NavigationActionTargetObjectType.TargetTower)
                    {
                        if (tower == null)
                        {
                            tower = MapManager.Instance.GetAnyTower();
                        }
                        tutorialPanelView.SimulateUserInteraction(TutorialPanelView.TutorialPanelView_TargetAreaType.Object3d, tower.gameObject, SelectEnemyTargetCallback, param.InteractionSize);
                        return true;
                    }

                    if (param.UserInteractionType == NavigationUserInteractionType.MoveUnit
						&& param.TargetObject.Type == NavigationActionTargetObjectType.TargetTower)
					{
                        if (tower == null)
                        {
                            tower = MapManager.Instance.GetAnyTower();
                        }
						tutorialPanelView.SimulateUserInteraction(TutorialPanelView.TutorialPanelView_TargetAreaType.Object3d, tower.gameObject, AttackEnemyCallback, param.InteractionSize);
						return true;
					}
				}

				// Reached when the param or tutorial panel is missing, or when no interaction pair
				// matched; no callback is set up and ActionFinished is not called.
				return false;
			}

			if (action.Type == NavigationActionType.ShowArrow)
			{
				// Points a tutorial arrow, at the given rotation, at a UI button or map object and
				// finishes at once. Unlike WaitForUserInteraction, a missing tutorial panel is
				// logged and the step is finished rather than reported unhandled. A target type
				// with no branch, or a missing UI button, falls through to return false.
				NavigationActionParam_ShowArrow param = action.Params as NavigationActionParam_ShowArrow;
				if (param != null)
				{
					TutorialPanelView tutorialPanelView = TutorialPanelView.Instance;
					if (tutorialPanelView != null)
					{
						NavigationActionTargetObjectType targetObjectType = param.TargetObject.Type;
						float rotation = param.Rotation;
						if (targetObjectType == NavigationActionTargetObjectType.UnitPanel)
						{
							UnitPanelView unitPanelView = UnitPanelView.Instance;
							if (unitPanelView != null)
							{
								UnitButtonView unitButton = unitPanelView.GetButton(param.TargetObject.ID);
								if (unitButton != null)
								{
									tutorialPanelView.ShowArrow(TutorialPanelView.TutorialPanelView_TargetAreaType.ObjectUI, unitButton.gameObject, rotation);
									ActionFinished();
									return true;
								}
							}
						}

						if (param.TargetObject.Type == NavigationActionTargetObjectType.SupportToolsPanel)
						{
							SupportToolsPanelView supportToolsPanelView = SupportToolsPanelView.Instance;
							if (supportToolsPanelView != null)
							{
								SupportToolButtonView supportToolButton = supportToolsPanelView.GetButton(param.TargetObject.ID);
								if (supportToolButton != null)
								{
                                    tutorialPanelView.ShowArrow(TutorialPanelView.TutorialPanelView_TargetAreaType.ObjectUI, supportToolButton.gameObject, rotation);
									ActionFinished();
									return true;
								}
							}
						}

						if (targetObjectType == NavigationActionTargetObjectType.SupportToolTargetPoint)
						{
							// SupportToolTargetPoint points at the same fixed cell (5,2) that the
							// support tool interaction branches show.
							GameObject tile = MapManager.Instance.MapView.GetHighlightTile(new GridIndex(5, 2));
                            tutorialPanelView.ShowArrow(TutorialPanelView.TutorialPanelView_TargetAreaType.Object3d, tile, rotation);
                            ActionFinished();
							return true;
						}

						if (targetObjectType == NavigationActionTargetObjectType.UnitSpawnPoint)
						{
							GameObject tile = MapManager.Instance.MapView.GetHighlightTile(TutorialConstants.UnitSpawnPointTile);
                            tutorialPanelView.ShowArrow(TutorialPanelView.TutorialPanelView_TargetAreaType.Object3d, tile, rotation);
							ActionFinished();
							return true;
						}

						if (param.TargetObject.Type == NavigationActionTargetObjectType.UnitDestinationPoint)
						{
							GameObject tile = MapManager.Instance.MapView.GetHighlightTile(TutorialConstants.UnitDestinationPoint);
							tutorialPanelView.ShowArrow(TutorialPanelView.TutorialPanelView_TargetAreaType.Object3d, tile, rotation);
                            ActionFinished();
                            return true;
						}

                        if (param.TargetObject.Type == NavigationActionTargetObjectType.TeachingHeavyTankSpawnPoint1)
                        {
                            GameObject tile = MapManager.Instance.MapView.GetHighlightTile(new GridIndex(2, 1));
                            tutorialPanelView.ShowArrow(TutorialPanelView.TutorialPanelView_TargetAreaType.Object3d, tile, rotation);
                            ActionFinished();
                            return true;
                        }

                        if (param.TargetObject.Type == NavigationActionTargetObjectType.TeachingHeavyTankSpawnPoint2)
                        {
                            GameObject tile = MapManager.Instance.MapView.GetHighlightTile(new GridIndex(2, 2));
                            tutorialPanelView.ShowArrow(TutorialPanelView.TutorialPanelView_TargetAreaType.Object3d, tile, rotation);
                            ActionFinished();
                            return true;
                        }

                        if (param.TargetObject.Type == NavigationActionTargetObjectType.TeachingHeavyTankDestinationPoint)
                        {
                            GameObject tile = MapManager.Instance.MapView.GetHighlightTile(new GridIndex(5, 1));
                            tutorialPanelView.ShowArrow(TutorialPanelView.TutorialPanelView_TargetAreaType.Object3d, tile, rotation);
                            ActionFinished();
                            return true;
                        }

                        if (param.TargetObject.Type == NavigationActionTargetObjectType.TeachingAirTowerSpawnPoint1)
                        {
                            GameObject tile = MapManager.Instance.MapView.GetHighlightTile(new GridIndex(1, 2));
                            tutorialPanelView.ShowArrow(TutorialPanelView.TutorialPanelView_TargetAreaType.Object3d, tile, rotation);
                            ActionFinished();
                            return true;
                        }

                        if (param.TargetObject.Type == NavigationActionTargetObjectType.TeachingAirTowerSpawnPoint2)
                        {
                            GameObject tile = MapManager.Instance.MapView.GetHighlightTile(new GridIndex(1, 3));
                            tutorialPanelView.ShowArrow(TutorialPanelView.TutorialPanelView_TargetAreaType.Object3d, tile, rotation);
                            ActionFinished();
                            return true;
                        }

                        if (param.TargetObject.Type == NavigationActionTargetObjectType.TeachingAirTowerDestinationPoint)
                        {
                            // TeachingAirTowerDestinationPoint points at cell (6,2). The
                            // WaitForUserInteraction branches for the same type target the cached
                            // tower object instead.
                            GameObject tile = MapManager.Instance.MapView.GetHighlightTile(new GridIndex(6, 2));
                            tutorialPanelView.ShowArrow(TutorialPanelView.TutorialPanelView_TargetAreaType.Object3d, tile, rotation);
                            ActionFinished();
                            return true;
                        }

                        if (param.TargetObject.Type == NavigationActionTargetObjectType.SecondUnitDestinationPoint)
                        {
                            GameObject tile = MapManager.Instance.MapView.GetHighlightTile(TutorialConstants.SecondUnitDestinationPoint);
                            tutorialPanelView.ShowArrow(TutorialPanelView.TutorialPanelView_TargetAreaType.Object3d, tile, rotation);
                            ActionFinished();
                            return true;
                        }

						if (param.TargetObject.Type == NavigationActionTargetObjectType.TargetHQ)
						{
							// The HQ and tower targets point at the cached view objects rather
							// than at a grid tile, filling the cache on first use.
							if (headQuarter == null)
							{
								headQuarter = MapManager.Instance.GetHQ();
							}
							tutorialPanelView.ShowArrow(TutorialPanelView.TutorialPanelView_TargetAreaType.Object3d, headQuarter.gameObject, rotation);
							ActionFinished();
							return true;
						}

						if (param.TargetObject.Type == NavigationActionTargetObjectType.TargetHeavyTower)
						{
							if (tower == null)
							{
								tower = MapManager.Instance.GetAnyTower();
							}
							tutorialPanelView.ShowArrow(TutorialPanelView.TutorialPanelView_TargetAreaType.Object3d, tower.gameObject, rotation);
							ActionFinished();
							return true;
						}

						if (param.TargetObject.Type == NavigationActionTargetObjectType.TargetTower)
						{
							if (tower == null)
							{
								tower = MapManager.Instance.GetAnyTower();
							}
							tutorialPanelView.ShowArrow(TutorialPanelView.TutorialPanelView_TargetAreaType.Object3d, tower.gameObject, rotation);
							ActionFinished();
							return true;
						}

                        if (param.TargetObject.Type == NavigationActionTargetObjectType.VictoryDialog)
                        {
                            BattleDetailDialogView view = BattleDetailDialogView.Instance;
                            // For the victory dialog the step finishes whether or not the dialog
                            // is open; a missing dialog only adds a warning.
                            if (view != null)
                            {
                                tutorialPanelView.ShowArrow(TutorialPanelView.TutorialPanelView_TargetAreaType.ObjectUI, view.ButtonGoToBase.gameObject, rotation);
                            }
                            else
                            {
                                ggLog.GGLog.LogWarning("Open BattleDetailDialogView before " + action.Type, LogMessageType.Tutorial);
                            
                            }
                            ActionFinished();
                            return true;
                        }
                    }
                    else
					{
						// A missing tutorial panel does not block the sequence: the step logs a
						// warning and finishes.
						ggLog.GGLog.LogWarning("OpenTutorialPanel action required before " + action.Type, LogMessageType.Tutorial);
						ActionFinished();
						return true;
					}
				}

				return false;
			}

			if (action.Type == NavigationActionType.FocusCamera)
			{
				// Moves the combat camera to a target tile's world position. With
				// WaitUntilActionIsFinished the step finishes once
				// WaitForCombatCameraReachedTargetPosition sees the camera close enough; otherwise
				// it finishes right after the camera call.
				NavigationActionParam_FocusCamera param = action.Params as NavigationActionParam_FocusCamera;
				if (param != null)
				{
					// This is set for every FocusCamera action that has typed params, before any
					// target branch is chosen.
					CameraManager.Instance.HasCameraActions = true;

					if (param.TargetObject.Type == NavigationActionTargetObjectType.SpawnedUnitAndDestinationPoint)
					{
                        // SpawnedUnitAndDestinationPoint centres the camera on (1,3), while
                        // ShowDarkOverlay spotlights (2,3) for the same target type.
                        GameObject tile = MapManager.Instance.MapView.GetHighlightTile(new GridIndex(1, 3));
						CameraManager.Instance.SetCombatCameraTargetPoint(tile.transform.position, 0.5f, null);

						if (param.WaitUntilActionIsFinished)
						{
							StartCoroutine(WaitForCombatCameraReachedTargetPosition(ActionFinished));
						}
						else
						{
							ActionFinished();
						}
						return true;
					}

					if (param.TargetObject.Type == NavigationActionTargetObjectType.TeachingAirTowerSpawnPoint1)
					{
						// Both air tower spawn point types, and AirStrikeCenterCell below, focus
						// on cell (3,2) rather than on the spawn cells (1,2) and (1,3) used by the
						// other action types.
						GameObject tile = MapManager.Instance.MapView.GetHighlightTile(new GridIndex(3, 2));
                        CameraManager.Instance.SetCombatCameraTargetPoint(tile.transform.position, 0.5f, null);

						if (param.WaitUntilActionIsFinished)
						{
							StartCoroutine(WaitForCombatCameraReachedTargetPosition(ActionFinished));
						}
						else
						{
							ActionFinished();
						}
						return true;
					}

                    if (param.TargetObject.Type == NavigationActionTargetObjectType.TeachingAirTowerSpawnPoint2)
                    {
                        GameObject tile = MapManager.Instance.MapView.GetHighlightTile(new GridIndex(3, 2));
                        CameraManager.Instance.SetCombatCameraTargetPoint(tile.transform.position, 0.5f, null);

                        if (param.WaitUntilActionIsFinished)
                        {
                            StartCoroutine(WaitForCombatCameraReachedTargetPosition(ActionFinished));
                        }
                        else
                        {
                            ActionFinished();
                        }
                        return true;
                    }

                    if (param.TargetObject.Type == NavigationActionTargetObjectType.TeachingAirTowerDestinationPoint)
					{
						GameObject tile = MapManager.Instance.MapView.GetHighlightTile(new GridIndex(6, 2));
						CameraManager.Instance.SetCombatCameraTargetPoint(tile.transform.position, 0.5f, null);

						if (param.WaitUntilActionIsFinished)
						{
                            StartCoroutine(WaitForCombatCameraReachedTargetPosition(ActionFinished));
						}
						else
						{
							ActionFinished();
						}
						return true;
					}

					if (param.TargetObject.Type == NavigationActionTargetObjectType.AirStrikeCenterCell)
					{
						GameObject tile = MapManager.Instance.MapView.GetHighlightTile(new GridIndex(3, 2));
						CameraManager.Instance.SetCombatCameraTargetPoint(tile.transform.position, 0.5f, null);

						if (param.WaitUntilActionIsFinished)
						{
							StartCoroutine(WaitForCombatCameraReachedTargetPosition(ActionFinished));
						}
						else
						{
							ActionFinished();
						}
						return true;
					}


					if (param.TargetObject.Type == NavigationActionTargetObjectType.TargetHeavyTower)
					{
						// TargetHeavyTower focuses on fixed cell (11,2) and TargetBossTower on
						// (10,4). Neither depends on the cached tower field.
						GameObject tile = MapManager.Instance.MapView.GetHighlightTile(new GridIndex(11, 2));
						CameraManager.Instance.SetCombatCameraTargetPoint(tile.transform.position, 0.5f, null);

						if (param.WaitUntilActionIsFinished)
						{
							StartCoroutine(WaitForCombatCameraReachedTargetPosition(ActionFinished));
						}
						else
						{
							ActionFinished();
						}
						return true;
					}

                    if (param.TargetObject.Type == NavigationActionTargetObjectType.TargetBossTower)
					{
						GameObject tile = MapManager.Instance.MapView.GetHighlightTile(new GridIndex(10, 4));
						CameraManager.Instance.SetCombatCameraTargetPoint(tile.transform.position, 0.5f, null);

						if (param.WaitUntilActionIsFinished)
						{
							StartCoroutine(WaitForCombatCameraReachedTargetPosition(ActionFinished));
						}
						else
						{
							ActionFinished();
						}
						return true;
					}

                    if (param.TargetObject.Type == NavigationActionTargetObjectType.TargetHQ)
                    {
                        var tile = MapManager.Instance.MapView.GetHighlightTile(new GridIndex(13, 2));
                        // The target ID 115001010 moves the HQ focus from (13,2) to (12,1); every
                        // other ID keeps (13,2).
                        if (param.TargetObject.ID == 115001010)
                        {
                            tile = MapManager.Instance.MapView.GetHighlightTile(new GridIndex(12, 1));
                        }

                        CameraManager.Instance.SetCombatCameraTargetPoint(tile.transform.position, 0.5f, null);

                        if (param.WaitUntilActionIsFinished)
                        {
                            StartCoroutine(WaitForCombatCameraReachedTargetPosition(ActionFinished));
                        }
                        else
                        {
                            ActionFinished();
                        }
                        return true;
                    }

					if (param.TargetObject.Type == NavigationActionTargetObjectType.SupportToolTargetPoint)
					{
						GameObject tile = MapManager.Instance.MapView.GetHighlightTile(new GridIndex(5, 2));
						CameraManager.Instance.SetCombatCameraTargetPoint(tile.transform.position, 0.5f, null);

						if (param.WaitUntilActionIsFinished)
						{
							StartCoroutine(WaitForCombatCameraReachedTargetPosition(ActionFinished));
						}
						else
						{
							ActionFinished();
						}
						return true;
					}

					if (param.TargetObject.Type == NavigationActionTargetObjectType.Unit)
					{
						ServerEntityKey modelUniqueId;
						// The camera goes to the last played unit when MapManager can select one.
						// If the object lookup for its key then returns null, the camera is not
						// moved, but the step still waits or finishes as requested.
						if (MapManager.Instance.TrySelectLastPlayedUnit(out modelUniqueId))
						{
							BattleObjectViewBase battleObjectViewBase = MapManager.Instance
								.GetMapObjectByModelId<BattleObjectViewBase>(modelUniqueId);
							if (battleObjectViewBase != null)
							{
								CameraManager.Instance.SetCombatCameraTargetPoint(battleObjectViewBase.Object.transform.position, 0.5f, null);
							}
						}
						else
						{
							// With no last played unit, the camera falls back to the tile at
							// MapView.SpawnTiles[1], the same tile SpawnUnitCallback spawns on.
							var tile = MapManager.Instance.MapView.SpawnTiles[1];
							CameraManager.Instance.SetCombatCameraTargetPoint(tile.transform.position, 0.5f, null);
						}

						if (param.WaitUntilActionIsFinished)
						{
							StartCoroutine(WaitForCombatCameraReachedTargetPosition(ActionFinished));
						}
						else
						{
							ActionFinished();
						}
						return true;
					}

					if (param.TargetObject.Type == NavigationActionTargetObjectType.UnitSpawnPoint)
					{
						var tile = MapManager.Instance.MapView.GetHighlightTile(TutorialConstants.UnitSpawnPointTile);
						CameraManager.Instance.SetCombatCameraTargetPoint(tile.transform.position, 0.5f, null);

						if (param.WaitUntilActionIsFinished)
						{
							StartCoroutine(WaitForCombatCameraReachedTargetPosition(ActionFinished));
						}
						else
						{
							ActionFinished();
						}
						return true;
					}
				}

				return false;
			}

			if (action.Type == NavigationActionType.WaitForGameEvent)
			{
				// Each event type subscribes a one-shot handler and returns true without
				// finishing. The handler removes itself and calls ActionFinished when the event
				// arrives. An unknown event type or a missing param returns false with nothing
				// subscribed.
				NavigationActionParam_WaitForGameEvent param = action.Params as NavigationActionParam_WaitForGameEvent;
				if (param != null)
				{
					if (param.GameEventType == NavigationGameEventType.UnitReachDestinationPoint)
					{
                        // UnitReachDestinationPoint is detected as the next
                        // CommitBattleActionConfirm, whatever battle action that confirm is for.
                        CommitBattleActionConfirmSignal.AddListener(OnCommitBattleActionConfirm);
						return true;
					}

					if (param.GameEventType == NavigationGameEventType.EnemyTargetDestroyed)
					{
						// Any enemy destroyed after this point ends the wait; OnEnemyDestroyed
						// does not check which enemy it was.
						VisualEventManager.Instance.OnEnemyDestroyed += OnEnemyDestroyed;
						return true;
					}

					if (param.GameEventType == NavigationGameEventType.VictoryDialogShown)
					{
						BattleDetailsOpenedNavigationEventSignal.AddListener(OnVictoryDialogShown);
						return true;
					}

                    if (param.GameEventType == NavigationGameEventType.SecondShotFired)
                    {
                        // The reset is needed because a finished earlier wait leaves shootCount at
                        // 2. Without it, the next damage event would make it 3, the check for 2
                        // would never pass again, and the step would never finish.
                        shootCount = 0;
                        VisualEventManager.Instance.OnEnemyDamage += OnEnemyDamageCountingTwoShots;
                        return true;
                    }
                }

                return false;
            }

			if (action.Type == NavigationActionType.CancelCurrentAction)
			{
				// Raises OnWillCancelActions on the visual event manager and finishes at once; no
				// param is read.
				VisualEventManager.Instance.OnWillCancelActions();

				ActionFinished();
				return true;
			}

			if (action.Type == NavigationActionType.ShowDarkOverlay)
			{
				// Darkens the screen except for a spotlight on a UI button or map tile, then
				// finishes at once. A null param or TargetObject returns false before the panel is
				// checked. A missing tutorial panel is logged and the step finished.
				NavigationActionParam_ShowDarkOverlay param = action.Params as NavigationActionParam_ShowDarkOverlay;
				TutorialPanelView tutorialPanelView = TutorialPanelView.Instance;

				if (param != null && param.TargetObject != null)
				{
					if (tutorialPanelView != null)
					{
						if (param.TargetObject.Type == NavigationActionTargetObjectType.UnitPanel)
                        {
                            UnitPanelView unitPanelView = UnitPanelView.Instance;
                            if (unitPanelView != null)
                            {
                                UnitButtonView unitButton = unitPanelView.GetButton(param.TargetObject.ID);

                                if (unitButton != null)
                                {
                                    Vector2 buttonSize = unitButton.rectTransform().sizeDelta;
                                    // The spotlight is the button's size padded by 30 in each
                                    // dimension. For example, a 100×80 button gives a 130×110
                                    // Rect, with x and y left at 0.
                                    Rect buttonRect = new Rect { width = buttonSize.x + 30, height = buttonSize.y + 30 };
                                    tutorialPanelView.ShowSpotlight(TutorialPanelView.TutorialPanelView_TargetAreaType.ObjectUI, unitButton.gameObject, buttonRect);
                                    ActionFinished();
                                    return true;
								}
							}
						}

						if (param.TargetObject.Type == NavigationActionTargetObjectType.TeachingHeavyTankSpawnPoint1)
                        {
                            var tile = MapManager.Instance.MapView.GetHighlightTile(new GridIndex(2, 1));
                            tutorialPanelView.ShowSpotlight(TutorialPanelView.TutorialPanelView_TargetAreaType.Object3d, tile, param.InteractionSize);
                            ActionFinished();
                            return true;
                        }

                        if (param.TargetObject.Type == NavigationActionTargetObjectType.TeachingHeavyTankSpawnPoint2)
                        {
                            var tile = MapManager.Instance.MapView.GetHighlightTile(new GridIndex(2, 2));
                            tutorialPanelView.ShowSpotlight(TutorialPanelView.TutorialPanelView_TargetAreaType.Object3d, tile, param.InteractionSize);
                            ActionFinished();
                            return true;
                        }

                        if (param.TargetObject.Type == NavigationActionTargetObjectType.TeachingHeavyTankDestinationPoint)
                        {
                            var tile = MapManager.Instance.MapView.GetHighlightTile(new GridIndex(5, 1));
                            tutorialPanelView.ShowSpotlight(TutorialPanelView.TutorialPanelView_TargetAreaType.Object3d, tile, param.InteractionSize);
                            ActionFinished();
                            return true;
                        }

                        if (param.TargetObject.Type == NavigationActionTargetObjectType.TeachingAirTowerSpawnPoint1)
                        {
                            var tile = MapManager.Instance.MapView.GetHighlightTile(new GridIndex(1, 2));
                            tutorialPanelView.ShowSpotlight(TutorialPanelView.TutorialPanelView_TargetAreaType.Object3d, tile, param.InteractionSize);
                            ActionFinished();
                            return true;
                        }

                        if (param.TargetObject.Type == NavigationActionTargetObjectType.TeachingAirTowerSpawnPoint2)
                        {
                            var tile = MapManager.Instance.MapView.GetHighlightTile(new GridIndex(1, 3));
                            tutorialPanelView.ShowSpotlight(TutorialPanelView.TutorialPanelView_TargetAreaType.Object3d, tile, param.InteractionSize);
                            ActionFinished();
                            return true;
                        }

                        if (param.TargetObject.Type == NavigationActionTargetObjectType.TeachingAirTowerDestinationPoint)
                        {
                            var tile = MapManager.Instance.MapView.GetHighlightTile(new GridIndex(6, 2));
                            tutorialPanelView.ShowSpotlight(TutorialPanelView.TutorialPanelView_TargetAreaType.Object3d, tile, param.InteractionSize);
                            ActionFinished();
                            return true;
                        }

                        if (param.TargetObject.Type == NavigationActionTargetObjectType.SecondUnitDestinationPoint)
                        {
                            // SecondUnitDestinationPoint is spotlighted at fixed cell (9,2), while
                            // ShowArrow and the interaction branches read
                            // TutorialConstants.SecondUnitDestinationPoint.
                            var tile = MapManager.Instance.MapView.GetHighlightTile(new GridIndex(9, 2));
                            tutorialPanelView.ShowSpotlight(TutorialPanelView.TutorialPanelView_TargetAreaType.Object3d, tile, param.InteractionSize);
                            ActionFinished();
                            return true;
                        }

                        if (param.TargetObject.Type == NavigationActionTargetObjectType.TargetHeavyTower)
                        {
                            // TargetHeavyTower is spotlighted at (12,2) and TargetHQ below at
                            // (14,2), one column beyond the (11,2) and (13,2) that FocusCamera
                            // uses.
                            var tile = MapManager.Instance.MapView.GetHighlightTile(new GridIndex(12, 2));
                            tutorialPanelView.ShowSpotlight(TutorialPanelView.TutorialPanelView_TargetAreaType.Object3d, tile, param.InteractionSize);
                            ActionFinished();
                            return true;
                        }

						if (param.TargetObject.Type == NavigationActionTargetObjectType.SupportToolsPanel)
						{
							SupportToolsPanelView supportToolsPanelView = SupportToolsPanelView.Instance;
							if (supportToolsPanelView != null)
							{
								SupportToolButtonView supportToolButton = supportToolsPanelView.GetButton(param.TargetObject.ID);
								if (supportToolButton != null)
								{
									tutorialPanelView.ShowSpotlight(TutorialPanelView.TutorialPanelView_TargetAreaType.ObjectUI, supportToolButton.gameObject, new Rect());
									ActionFinished();
									return true;
								}

								// With no button for the ID, the spotlight falls back to the
								// panel's main button. Both support tool cases pass an empty Rect
								// instead of the padded size used for unit buttons.
								tutorialPanelView.ShowSpotlight(TutorialPanelView.TutorialPanelView_TargetAreaType.ObjectUI, supportToolsPanelView.GetMainButton().gameObject, new Rect());
								ActionFinished();
								return true;
							}
						}

						if (param.TargetObject.Type == NavigationActionTargetObjectType.UnitSpawnPoint)
						{
							var tile = MapManager.Instance.MapView.GetHighlightTile(TutorialConstants.UnitSpawnPointTile);
							tutorialPanelView.ShowSpotlight(TutorialPanelView.TutorialPanelView_TargetAreaType.Object3d, tile, param.InteractionSize);
							ActionFinished();
							return true;
						}

						if (param.TargetObject.Type == NavigationActionTargetObjectType.TargetHQ)
						{
							var tile = MapManager.Instance.MapView.GetHighlightTile(new GridIndex(14,2));
							tutorialPanelView.ShowSpotlight(TutorialPanelView.TutorialPanelView_TargetAreaType.Object3d, tile, param.InteractionSize);
							ActionFinished();
							return true;
						}

						if (param.TargetObject.Type == NavigationActionTargetObjectType.SupportToolTargetPoint)
						{
							var tile = MapManager.Instance.MapView.GetHighlightTile(new GridIndex(5, 2));
							tutorialPanelView.ShowSpotlight(TutorialPanelView.TutorialPanelView_TargetAreaType.Object3d, tile, param.InteractionSize);
							ActionFinished();
							return true;
						}

						if (param.TargetObject.Type == NavigationActionTargetObjectType.SpawnedUnitAndDestinationPoint)
						{
							GameObject tile = MapManager.Instance.MapView.GetHighlightTile(new GridIndex(2, 3));
							tutorialPanelView.ShowSpotlight(TutorialPanelView.TutorialPanelView_TargetAreaType.Object3d, tile, param.InteractionSize);
							ActionFinished();
							return true;
						}

						if (param.TargetObject.Type == NavigationActionTargetObjectType.SpawnedUnitAndTargetTower)
						{
							GameObject tile = MapManager.Instance.MapView.GetHighlightTile(new GridIndex(7, 3));
							tutorialPanelView.ShowSpotlight(TutorialPanelView.TutorialPanelView_TargetAreaType.Object3d, tile, param.InteractionSize);
							ActionFinished();
							return true;
						}
					}
					else
					{
						ggLog.GGLog.LogWarning("OpenTutorialPanel action required before " + action.Type, LogMessageType.Tutorial);
						ActionFinished();
						return true;
					}
				}

				return false;
			}

            // Action types not taken above, including HideGUIElements without its typed param, are
            // left to the base mediator.
            return base.HandleAction(action);
        }

        #endregion Public methods

        #region Private methods
        /// <summary>
        /// ActionFinished runs before ButtonGoToBase.onClick is invoked, so the step is already
        /// finished when the dialog's own click handlers run. The dialog is read again through
        /// Instance rather than reusing the reference that HandleAction checked.
        /// </summary>
        void NextButtonCallback()
        {
            ActionFinished();
            BattleDetailDialogView view = BattleDetailDialogView.Instance;
            view.ButtonGoToBase.onClick.Invoke();
        }

		[SuppressMessage("ReSharper", "DelegateSubtraction")]
        private void OnEnemyDamageCountingTwoShots(DamageEventVO eventVO)
        {
        	shootCount++;
            if (shootCount == 2)
            {
                VisualEventManager.Instance.OnEnemyDamage -= OnEnemyDamageCountingTwoShots;
                ActionFinished();
            }
        }

        /// <summary>
        /// The handler removes itself before finishing, so a later BattleDetailsOpened event cannot
        /// finish another step.
        /// </summary>
        void OnVictoryDialogShown()
        {
            BattleDetailsOpenedNavigationEventSignal.RemoveListener(OnVictoryDialogShown);
            ActionFinished();
        }

        /// <summary>
        /// Fires for the first destroyed enemy; its key, position and rewards are not used.
        /// </summary>
        [SuppressMessage("ReSharper", "DelegateSubtraction")]
		void OnEnemyDestroyed(ServerEntityKey obj, GridIndex enemyPosition, RewardVO[] rewardsList)
		{
			VisualEventManager.Instance.OnEnemyDestroyed -= OnEnemyDestroyed;
			ActionFinished();
		}

		/// <summary>
		/// Sends an attack from the first unit panel button's unit to the cached tower, or to any
		/// tower if none is cached. Unlike the move and select callbacks, it finishes right after
		/// dispatching, without waiting for a confirm signal.
		/// </summary>
		private void AttackEnemyCallback()
		{
			UnitPanelView unitPanelView = UnitPanelView.Instance;
			UnitButtonView firstUnitButton = unitPanelView.GetUnitButton(UIConstants.UiNumberZero);
			if (tower == null)
			{
				tower = MapManager.Instance.GetAnyTower();
			}
			AttackEnemyNavigationEventSignal.Dispatch(new AttackEnemyNavigationEventVO
			{
				UnitID = firstUnitButton.ModelUniqueId,
				TargetID = tower.ModelUniqueId
			});
			ActionFinished();
		}

		/// <summary>
		/// HQ counterpart of AttackEnemyCallback: the target is the cached headquarter, looked up
		/// with GetHQ if still null, and the step finishes right after the dispatch.
		/// </summary>
		private void AttackHQCallback()
		{
			UnitPanelView unitPanelView = UnitPanelView.Instance;
			UnitButtonView firstUnitButton = unitPanelView.GetUnitButton(UIConstants.UiNumberZero);
			if (headQuarter == null)
			{
				headQuarter = MapManager.Instance.GetHQ();
			}
			AttackEnemyNavigationEventSignal.Dispatch(new AttackEnemyNavigationEventVO
			{
				UnitID = firstUnitButton.ModelUniqueId,
				TargetID = headQuarter.ModelUniqueId
			});
			ActionFinished();
		}

		/// <summary>
		/// Only the arrival of the confirm matters; its VO is not inspected.
		/// </summary>
		void OnCommitBattleActionConfirm(CommitBattleActionConfirmVO vo)
		{
			CommitBattleActionConfirmSignal.RemoveListener(OnCommitBattleActionConfirm);
			ActionFinished();
		}

		/// <summary>
		/// Subscribing before the dispatch means a confirm raised synchronously inside Dispatch is
		/// not missed. OnSelectEnemyTargetConfirm then unsubscribes and finishes the step.
		/// </summary>
		private void SelectHeadQuarterTargetCallback()
		{
			SelectEnemyTargetConfirmSignal.AddListener(OnSelectEnemyTargetConfirm);

			if (headQuarter == null)
			{
				headQuarter = MapManager.Instance.GetHQ();
			}

			UnitPanelView unitPanelView = UnitPanelView.Instance;
			UnitButtonView firstUnitButton = unitPanelView.GetUnitButton(UIConstants.UiNumberZero);

			SelectEnemyTargetSignal.Dispatch(new SelectEnemyTargetVO
			{
				EnemyUniqueId = headQuarter.ModelUniqueId,
				UnitUniqueId = firstUnitButton.ModelUniqueId
			});
		}


		/// <summary>
		/// The unit is MapManager.CurrentSelectedUnit when one is selected, otherwise the first
		/// unit panel button's unit. The enemy is the cached tower, or any tower when none is
		/// cached.
		/// </summary>
		private void SelectEnemyTargetCallback()
		{
			SelectEnemyTargetConfirmSignal.AddListener(OnSelectEnemyTargetConfirm);

            if (tower == null)
            {
                tower = MapManager.Instance.GetAnyTower();
            }

			IUnitView unit = MapManager.Instance.CurrentSelectedUnit;
			SelectEnemyTargetSignal.Dispatch(new SelectEnemyTargetVO
			{
				EnemyUniqueId = tower.ModelUniqueId,
				UnitUniqueId = unit != null
					? unit.ModelUniqueId
					: UnitPanelView.Instance.GetUnitButton(UIConstants.UiNumberZero).ModelUniqueId
			});
		}

		/// <summary>
		/// Shared by both select-enemy callbacks; it removes itself so each subscription finishes
		/// exactly one step.
		/// </summary>
		private void OnSelectEnemyTargetConfirm(SelectEnemyTargetConfirmVO vo)
		{
			SelectEnemyTargetConfirmSignal.RemoveListener(OnSelectEnemyTargetConfirm);
			ActionFinished();
		}

		/// <summary>
		/// Moves the first unit panel button's unit to TutorialConstants.UnitDestinationPoint; the
		/// step ends in OnMoveUnitConfirm.
		/// </summary>
		private void MoveUnitCallback()
		{
			MoveUnitConfirmSignal.AddListener(OnMoveUnitConfirm);

			UnitPanelView unitPanelView = UnitPanelView.Instance;
			UnitButtonView firstUnitButton = unitPanelView.GetUnitButton(UIConstants.UiNumberZero);
			MoveUnitSignal.Dispatch(firstUnitButton.ModelUniqueId, TutorialConstants.UnitDestinationPoint);
		}

        /// <summary>
        /// Same flow as MoveUnitCallback, but the destination is
        /// TutorialConstants.SecondUnitDestinationPoint. Both callbacks share the OnMoveUnitConfirm
        /// listener.
        /// </summary>
        private void SecondMoveUnitCallback()
        {
            MoveUnitConfirmSignal.AddListener( OnMoveUnitConfirm );

            UnitPanelView unitPanelView = UnitPanelView.Instance;
            UnitButtonView firstUnitButton = unitPanelView.GetUnitButton( UIConstants.UiNumberZero );
            MoveUnitSignal.Dispatch( firstUnitButton.ModelUniqueId, TutorialConstants.SecondUnitDestinationPoint );
        }

        /// <summary>
        /// The list of logic actions in the confirm is not read; the confirm only ends the step.
        /// </summary>
        private void OnMoveUnitConfirm(List<LogicActionModel> obj)
		{
			MoveUnitConfirmSignal.RemoveListener(OnMoveUnitConfirm);
			ActionFinished();
		}

		/// <summary>
		/// Uses the tile and support tool id that MapManager currently holds as selected, not the
		/// highlighted cell (5,2). The order is: subscribe to the confirm, set HasCameraActions,
		/// raise OnWillUseSupportTool with the tool id, then dispatch UseSupportToolSignal.
		/// OnUseSupportToolConfirmSignal finishes the step.
		/// </summary>
		private void ExecuteSupportToolCallback()
		{
			UseSupportToolConfirmSignal.AddListener(OnUseSupportToolConfirmSignal);

			var useSupportToolVo = new UseSupportToolVO()
			{
				 GridIndex = MapManager.Instance.SelectedSupportToolTargetTile,
				 SupportToolId = MapManager.Instance.SelectedSupportToolId
			};

			CameraManager.Instance.HasCameraActions = true;
			VisualEventManager.Instance.OnWillUseSupportTool.Invoke(useSupportToolVo.SupportToolId);

			UseSupportToolSignal.Dispatch(useSupportToolVo);
		}

		private void OnUseSupportToolConfirmSignal(UseSupportToolConfirmVO obj)
		{
			UseSupportToolConfirmSignal.RemoveListener(OnUseSupportToolConfirmSignal);
			ActionFinished();
		}

		/// <summary>
		/// Creates the support tool target at fixed cell (5,2), the cell shown for
		/// SupportToolTargetPoint, using the tool id MapManager holds as selected. Visual listeners
		/// get OnWillCreateSupportToolTarget before the create signal goes out.
		/// </summary>
		private void UseSupportToolCallback()
		{
			CreateSupportToolTargetConfirmSignal.AddListener(OnCreateSupportToolTargetConfirm);
			int supportToolId = MapManager.Instance.SelectedSupportToolId;
			var gridIndex = new GridIndex(5, 2);

			VisualEventManager.Instance.OnWillCreateSupportToolTarget.Invoke(gridIndex);
			CreateSupportToolTargetSignal.Dispatch(new CreateSupportToolTargetVO
				{
					GridIndex = gridIndex,
					SupportToolId = supportToolId,
				});
		}

		private void OnCreateSupportToolTargetConfirm(CreateSupportToolTargetConfirmVO obj)
		{
			CreateSupportToolTargetConfirmSignal.RemoveListener(OnCreateSupportToolTargetConfirm);
			ActionFinished();
		}

		/// <summary>
		/// Creates a destination target at UnitDestinationPoint for the first unit panel button's
		/// unit; OnCreateTargetConfirm ends the step. CreateTargetSignal takes the cell first and
		/// the unit id second, the reverse of MoveUnitSignal.
		/// </summary>
		private void SelectTargetCallback()
		{
			CreateTargetConfirmSignal.AddListener(OnCreateTargetConfirm);

			UnitPanelView unitPanelView = UnitPanelView.Instance;
			UnitButtonView firstUnitButton = unitPanelView.GetUnitButton(UIConstants.UiNumberZero);

			CreateTargetSignal.Dispatch(TutorialConstants.UnitDestinationPoint, firstUnitButton.ModelUniqueId);
		}

        /// <summary>
        /// SecondUnitDestinationPoint counterpart of SelectTargetCallback; it shares
        /// OnCreateTargetConfirm.
        /// </summary>
        private void SelectSecondTargetCallback()
        {
            CreateTargetConfirmSignal.AddListener( OnCreateTargetConfirm );

            UnitPanelView unitPanelView = UnitPanelView.Instance;
            UnitButtonView firstUnitButton = unitPanelView.GetUnitButton( UIConstants.UiNumberZero );

            CreateTargetSignal.Dispatch( TutorialConstants.SecondUnitDestinationPoint, firstUnitButton.ModelUniqueId );
        }

		private void OnCreateTargetConfirm(CreateTargetConfirmVO vo)
		{
			CreateTargetConfirmSignal.RemoveListener(OnCreateTargetConfirm);
			ActionFinished();
		}

		/// <summary>
		/// Spawns the first unit panel button's unit at the grid cell under MapView.SpawnTiles[1].
		/// The cell is found by converting the tile's world position with
		/// MapViewUtils.GetGridPosition.
		/// </summary>
		private void SpawnUnitCallback()
		{
			SpawnUnitConfirmSignal.AddListener(OnSpawnUnitConfirm);

			UnitPanelView unitPanelView = UnitPanelView.Instance;
			UnitButtonView firstUnitButton = unitPanelView.GetUnitButton(UIConstants.UiNumberZero);
			var tile = MapManager.Instance.MapView.SpawnTiles[1];

			SpawnUnitSignal.Dispatch(firstUnitButton.ModelUniqueId, MapViewUtils.GetGridPosition(MapManager.Instance.MapView, tile.transform.position), false);
		}

        /// <summary>
        /// Picks the button by the fixed ID 102000001 rather than by panel position, and spawns at
        /// (2,1), the cell the matching highlight tile uses.
        /// </summary>
        private void TeachingHeavyTankSpawn1Callback()
        {
            SpawnUnitConfirmSignal.AddListener(OnSpawnUnitConfirm);

            UnitPanelView unitPanelView = UnitPanelView.Instance;
            UnitButtonView firstUnitButton = unitPanelView.GetButton(102000001);
            
            SpawnUnitSignal.Dispatch(firstUnitButton.ModelUniqueId, new GridIndex( 2, 1 ), false );
        }

        /// <summary>
        /// Same as the first heavy tank spawn, but with button ID 102000002 and cell (2,2).
        /// </summary>
        private void TeachingHeavyTankSpawn2Callback()
        {
            SpawnUnitConfirmSignal.AddListener( OnSpawnUnitConfirm );

            UnitPanelView unitPanelView = UnitPanelView.Instance;
            UnitButtonView firstUnitButton = unitPanelView.GetButton( 102000002 );

            SpawnUnitSignal.Dispatch( firstUnitButton.ModelUniqueId, new GridIndex( 2, 2 ), false );
        }

        /// <summary>
        /// Uses the same button ID, 102000001, as the first heavy tank spawn, but spawns at cell
        /// (1,2), the cell of TeachingAirTowerSpawnPoint1.
        /// </summary>
        private void TeachingSpawn1Callback()
        {
            SpawnUnitConfirmSignal.AddListener( OnSpawnUnitConfirm );

            UnitPanelView unitPanelView = UnitPanelView.Instance;
            UnitButtonView firstUnitButton = unitPanelView.GetButton( 102000001 );

            SpawnUnitSignal.Dispatch( firstUnitButton.ModelUniqueId, new GridIndex( 1, 2 ), false );
        }

        /// <summary>
        /// Button ID 102000003 at cell (1,3), matching TeachingAirTowerSpawnPoint2.
        /// </summary>
        private void TeachingSpawn2Callback()
        {
            SpawnUnitConfirmSignal.AddListener( OnSpawnUnitConfirm );

            UnitPanelView unitPanelView = UnitPanelView.Instance;
            UnitButtonView firstUnitButton = unitPanelView.GetButton( 102000003 );

            SpawnUnitSignal.Dispatch( firstUnitButton.ModelUniqueId, new GridIndex( 1, 3 ), false );
        }

        /// <summary>
        /// Shared by the five spawn callbacks. It removes itself so each spawn confirm finishes
        /// only the step that subscribed.
        /// </summary>
        void OnSpawnUnitConfirm(SpawnUnitConfirmVO spawnConfirmVo)
		{
			SpawnUnitConfirmSignal.RemoveListener(OnSpawnUnitConfirm);
			ActionFinished();
		}

		/// <summary>
		/// WaitWhile checks DistanceToTargetPosition every frame and resumes once it is at most
		/// 8.333333, then the callback runs. Without a combat camera nothing is awaited:
		/// StartCoroutine runs the body up to its first yield at once, so the callback fires inside
		/// the HandleAction call. A null callback is skipped.
		/// </summary>
		IEnumerator WaitForCombatCameraReachedTargetPosition(Action actionFinished)
		{
			CombatCameraView combatCamera = CameraManager.Instance.combatCamera;
			if (combatCamera != null )
			{
				yield return new WaitWhile(() => combatCamera.DistanceToTargetPosition > 8.333333f);
			}

			if (actionFinished != null)
			{
				actionFinished();
			}
		}
        #endregion Private methods
    }
}
