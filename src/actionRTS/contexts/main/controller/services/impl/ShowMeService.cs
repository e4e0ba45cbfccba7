/*
 * Turns an objective condition, given as a condition type plus a target id, into an ordered list
 * of navigation steps such as loading a scene, focusing the camera, highlighting a slot, opening a
 * context menu or opening a dialog. GenerateNavigationActions switches on the condition type and
 * either lets a private helper append steps to a fresh list or swaps in a list built by another
 * helper. Condition types it has no case for give an empty list. HasShowMe separately answers
 * whether a condition offers this navigation at all. The helpers read balancing data, the player's
 * base buildings and slots, the current defense layout and the scene model, all through injected
 * properties.
 */
using System.Collections;
using System.Collections.Generic;
using com.elroria.actionRTS.balancing.gen;
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.balancing.gen.vos;
using com.elroria.actionRTS.commons.ui.signals.vo;
using com.elroria.actionRTS.commons.ui.utils.enums;
using com.elroria.actionRTS.contexts.gameplay.enums;
using com.elroria.actionRTS.contexts.gameplay.model.map;
using com.elroria.actionRTS.contexts.main.alliances.controller.services;
using com.elroria.actionRTS.contexts.main.alliances.view.mediators.vos;
using com.elroria.actionRTS.contexts.main.controller.signals.vo;
using com.elroria.actionRTS.contexts.main.enums;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.contexts.main.model.defense.impl;
using com.elroria.actionRTS.contexts.main.model.playerBase;
using com.elroria.actionRTS.localization.utils;
using com.elroria.actionRTS.navigation.enums;
using com.elroria.actionRTS.navigation.model.param;
using com.elroria.gameEntity.model;
using Core.Localization;

namespace com.elroria.actionRTS.contexts.main.controller.services.impl
{
    public class ShowMeService : IShowMeService
    {
        #region IShowMeService Implementation

        /// <summary>
        /// Injected by StrangeIoC; read only when building the alliance join/found dialog, for the
        /// founding cost.
        /// </summary>
        [Inject]
        public IAllianceService AllianceService { get; set; }

        /// <summary>
        /// Used only by StarVictoryPVE to look up the level info that the stage dialog receives.
        /// </summary>
        [Inject]
        public ISagaMapService SagaMapService { get; set; }

        /// <summary>
        /// Source of the player's building models and available slots that BuildingLevel searches.
        /// </summary>
        [Inject]
        public IPlayerBaseService PlayerBaseService { get; set; }

        /// <summary>
        /// Resolves xml ids into building-level and building entries from balancing data.
        /// </summary>
        [Inject]
        public BalancingModel BalancingModel { get; set; }

        /// <summary>
        /// Supplies the current defense layout that DefenseLevel scans for upgradeable towers.
        /// </summary>
        [Inject]
        public IDefenseService DefenseService { get; set; }

        /// <summary>
        /// Read only by the inbox helper, which uses the active and previous scene to choose
        /// whether a scene load is needed first.
        /// </summary>
        [Inject]
        public ISceneModel SceneModel { get; set; }

        /// <summary>
        /// The list starts empty. The building, defense, saga-map and star cases append to it,
        /// while the PvP, Collect, alliance and inbox cases replace it with a list built by a
        /// helper. Types without a case return the list still empty, and so does Collect for any
        /// other target id.
        /// </summary>
        public List<NavigationActionModel> GenerateNavigationActions(ConditionType objectiveType, int targetId)
        {
            List<NavigationActionModel> actionsToPerform = new List<NavigationActionModel>();

            switch (objectiveType)
            {
                case ConditionType.BuildingLevel:
                    BuildingLevel(actionsToPerform, targetId);
                    break;
                case ConditionType.DefenseLevel:
                    DefenseLevel(actionsToPerform, targetId);
                    break;
                case ConditionType.HaveUnlockedSagaMapLevel:
                    HaveUnlockedSagaMapLevel(actionsToPerform, targetId);
                    break;
                // One-star and three-star PvE victories produce the same steps; targetId is used
                // both as the saga map stage id and as the level id.
                case ConditionType.OneStarVictoryPve:
                case ConditionType.ThreeStarVictoryPve:
                    StarVictoryPVE(actionsToPerform, targetId);
                    break;
                // These PvE conditions ignore targetId and only load the saga map scene.
                case ConditionType.LootPve:
                case ConditionType.CollectStarsPve:
                case ConditionType.HaveStarsPve:
                    actionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_LoadScene
                    {
                        Scene = SceneEnum.SagaMap
                    }));
                    break;
                case ConditionType.PlayerName:
                    // The dialog is chosen by its string name; targetId is not used.
                    actionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_OpenDialog
                    {
                        DialogName = "PlayerNameDialog"
                    }));
                    break;
                case ConditionType.Payment:
                    // Opens the payment shop with a parameter object that carries no fields.
                    actionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_OpenPaymentShop()));
                    break;
                case ConditionType.LootPvp:
                case ConditionType.CollectStarsPvp:
                    // Replaces the empty list with a two-step sequence: load the base management
                    // scene, then open the matchmaking dialog.
                    actionsToPerform = NavigateToMatchmakingDialog();
                    break;
                case ConditionType.Collect:
                    //Only paT (xmlid = 101000006) is clickable for the moment
                    if(targetId == 101000006)
                        actionsToPerform = NavigateToMatchmakingDialog();
                    break;
                case ConditionType.JoinAlliance:
                    // The dialog properties carry the alliance founding cost, read when the list
                    // is built.
                    actionsToPerform = NavigateToJoinFoundAllianceDialog();
                    break;
                case ConditionType.OpenInboxMessage:
                    // targetId becomes the message id; a value of -1 opens only the inbox without
                    // a specific message.
                    actionsToPerform = NavigateToInboxMessageDialog(targetId);
                    break;
            }

            return actionsToPerform;
        }

        /// <summary>
        /// The four listed types always give false, Collect gives true only for the one target id
        /// below, and every other type gives true, including types GenerateNavigationActions has no
        /// case for. A true result therefore does not by itself mean the generated list is
        /// non-empty; BuildingLevel, for example, can append nothing.
        /// </summary>
        public bool HasShowMe(ConditionType conditionType, int targetId)
        {
            switch (conditionType)
            {
                case ConditionType.Spawn:
                case ConditionType.Spend:
                case ConditionType.LootPvpDefending:
                case ConditionType.Destroy:
                    return false;

                   case ConditionType.Collect:
                    //Only paT (xmlid = 101000006) is clickable for the moment
                    if(targetId != 101000006)
                        return false;
                    // break leaves the switch, so the matching Collect target reaches the final
                    // return true.
                    break;
            }

            return true;
        }

        #endregion // ShowMeService


        #region Private Methods

        /// <summary>
        /// Tries three outcomes in order and returns after the first that applies: upgrade an
        /// existing building of that type below the target level, else point at an unlocked slot of
        /// the building's slot type, else point at a locked slot that can be unlocked. Each outcome
        /// appends a base management scene load, a camera focus and then either a context menu or a
        /// highlight. If none applies, nothing is appended. Example: the target is level 3 and the
        /// player owns that building at level 2, so the first outcome applies; owning it at level 3
        /// skips on to the slot search.
        /// </summary>
        private void BuildingLevel(List<NavigationActionModel> actionsToPerform, int xmlId)
        {
            IBuildinglevelItemNodeVO buildingLevelModel = BalancingModel.GetItemVO<IBuildinglevelItemNodeVO>(xmlId);

            /** find an existing building, that can be upgraded **/
            IPlayerBaseBuildingModel existingBuilding = null;
            List<IPlayerBaseBuildingModel> buildings = PlayerBaseService.GetBuildingModels();
            // The first building in list order that matches wins; the loop stops there.
            for (int i = 0; i < buildings.Count; i++)
            {
                if (buildings[i].BuildingId == buildingLevelModel.BuildingId && buildings[i].Level < buildingLevelModel.Level)
                {
                    existingBuilding = buildings[i];
                    break;
                }
            }

            /** we found an existing building -> FOCUS UPGRADE IMMEDIATELY */
            if (existingBuilding != null)
            {
                actionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_LoadScene
                {
                    Scene = SceneEnum.BaseManagement
                }));

                // The focus targets the building by its slot id, and the context menu that follows
                // needs both its unique model id and slot id.
                actionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_FocusCamera
                {
                    TargetObject = new NavigationActionTargetObject
                    {
                        Type = NavigationActionTargetObjectType.BaseManagementBuilding,
                        ID = existingBuilding.SlotId
                    }
                }));
                actionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_OpenContextMenu
                {
                    ModelUniqueId = existingBuilding.ModelUniqueId,
                    SlotId = existingBuilding.SlotId
                }));

                return;
            }

            //create slot from new building in mind & focus on new slot
            IBuildingItemNodeVO buildingModel = BalancingModel.GetItemVO<IBuildingItemNodeVO>(buildingLevelModel.BuildingId);
            // Converts the balancing slot type string to SlotType so it can be compared with each
            // slot's Type.
            SlotType slotType = BalancingNamesConverter.GetSlotTypeForString(buildingModel.SlotType);

            /** get any unlocked slot with the right slotType **/
            IPlayerBaseSlotModel suitedSlot = null;
            List<IPlayerBaseSlotModel> slotsAvailable = PlayerBaseService.GetSlotsAvailable();
            // Takes the first unlocked slot of the matching type; occupancy is not checked here.
            for (int i = 0; i < slotsAvailable.Count; i++)
            {
                if (slotsAvailable[i].Unlocked && slotsAvailable[i].Type == slotType)
                {
                    suitedSlot = slotsAvailable[i];
                    break;
                }
            }

            // A slot has no building model to open, so the steps are focus and highlight on the
            // same slot id instead of a context menu.
            if (suitedSlot != null)
            {
                actionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_LoadScene
                {
                    Scene = SceneEnum.BaseManagement
                }));
                actionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_FocusCamera
                {
                    TargetObject = new NavigationActionTargetObject
                    {
                        Type = NavigationActionTargetObjectType.BaseManagementSlot,
                        ID = suitedSlot.SlotID
                    }
                }));
                actionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_Highlight
                {
                    TargetObject = new NavigationActionTargetObject
                    {
                        Type = NavigationActionTargetObjectType.BaseManagementSlot,
                        ID = suitedSlot.SlotID
                    }
                }));
                return;
            }

            /** try to unlock slot-> any slot, because then we will receive a rpc with info about which slot was really unlocked & focus on it **/
            for (int i = 0; i < slotsAvailable.Count; i++)
            {
                // suitedSlot is still null here, because the earlier branch returns when it finds
                // a slot. Each unlockable slot of the matching type overwrites suitedSlot, and the
                // loop stops at the first one whose user has the required level. Without such a
                // slot the last candidate is kept. Example: slots A (level not met) and B (level
                // met) both match, so B is chosen; if only A matches, A is chosen.
                if (!slotsAvailable[i].Unlocked && slotsAvailable[i].CanUnlock && slotsAvailable[i].Type == slotType)
                {
                    suitedSlot = slotsAvailable[i];
                    if (slotsAvailable[i].UserHasRequiredLevel)
                    {
                        break;
                    }
                }
            }

            // Same three steps as the unlocked-slot case. If suitedSlot is still null, the method
            // ends without appending anything.
            if (suitedSlot != null)
            {
                actionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_LoadScene
                {
                    Scene = SceneEnum.BaseManagement
                }));
                actionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_FocusCamera
                {
                    TargetObject = new NavigationActionTargetObject
                    {
                        Type = NavigationActionTargetObjectType.BaseManagementSlot,
                        ID = suitedSlot.SlotID
                    }
                }));
                actionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_Highlight
                {
                    TargetObject = new NavigationActionTargetObject
                    {
                        Type = NavigationActionTargetObjectType.BaseManagementSlot,
                        ID = suitedSlot.SlotID
                    }
                }));
                return;
            }
        }

        /// <summary>
        /// Reads the target level from balancing data and scans the tower components of the current
        /// defense layout for the first tower of the same building id that is below that level. The
        /// Defense scene is loaded either way. A found tower is then focused by its unique model
        /// id; otherwise a general text alert shows the localized building name in place of
        /// {BUILDINGNAME}.
        /// </summary>
        private void DefenseLevel(ICollection<NavigationActionModel> actionsToPerform, int xmlId)
        {
            IBuildinglevelItemNodeVO defenseLevelModel = BalancingModel.GetItemVO<IBuildinglevelItemNodeVO>(xmlId);

            IMapModel map = DefenseService.GetCurrentLayout();
            IVisualComponent[] towerArray = map.GetVisualComponents(VisualComponentType.Tower);

            /** find an existing building, that can be upgraded **/
            DefenseTowerModel existingDefenseTower = null;
            for (int i = 0; i < towerArray.Length; i++)
            {
                // Components that are not a DefenseTowerModel become null through the as cast and
                // are skipped.
                DefenseTowerModel tower = towerArray[i] as DefenseTowerModel;

                if (tower == null)
                {
                    continue;
                }

                if (tower.BuildingId == defenseLevelModel.BuildingId && tower.Level < defenseLevelModel.Level)
                {
                    existingDefenseTower = tower;
                    break;
                }
            }

            // Added before the branch, so both the focus step and the alert step happen in the
            // Defense scene.
            actionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_LoadScene
            {
                Scene = SceneEnum.Defense
            }));

            /** found an existing upgradeable building -> FOCUS UPGRADE IMMEDIATELY */
            if (existingDefenseTower != null)
            {
                actionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_FocusCamera
                {
                    TargetObject = new NavigationActionTargetObject
                    {
                        Type = NavigationActionTargetObjectType.DefenseBuilding,
                        ModelUniqueId = existingDefenseTower.ModelUniqueId
                    }
                }));
            }
            else
            {
                actionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowTextAlert
                {
                    ShowTextAlertVO = new ShowTextAlertVO(TextAlertTypeEnum.General, "alert_no_upgradeable_defense",
                        new Hashtable {{"{BUILDINGNAME}", Localize.Text(LocalizeUtil.GetBuildingNameTextId(defenseLevelModel.Name))}})
                }));
            }
        }

        /// <summary>
        /// objectValue is the saga map stage id to focus. Unlike StarVictoryPVE, no stage dialog is
        /// opened.
        /// </summary>
        private void HaveUnlockedSagaMapLevel(List<NavigationActionModel> actionsToPerform, int objectValue)
        {
            actionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_LoadScene
            {
                Scene = SceneEnum.SagaMap
            }));

            actionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_FocusCamera
            {
                TargetObject = new NavigationActionTargetObject
                {
                    Type = NavigationActionTargetObjectType.SagaMapStage,
                    ID = objectValue
                }
            }));
        }

        private List<NavigationActionModel> NavigateToJoinFoundAllianceDialog()
        {
            return new List<NavigationActionModel>
            {
                new NavigationActionModel(new NavigationActionParam_OpenDialog
                {
                    DialogName = "AllianceJoinFoundDialog",
                    ScreenProperties = new JoinFoundAllianceDialogPropertiesVO
                    {
                        FoundCost = AllianceService.GetAllianceFoundingCost()
                    }
                })
            };
        }

        /// <summary>
        /// Always adds the base management scene load before the dialog, whatever scene is active.
        /// </summary>
        private List<NavigationActionModel> NavigateToMatchmakingDialog()
        {
            return new List<NavigationActionModel>
            {
                new NavigationActionModel(new NavigationActionParam_LoadScene
                {
                    Scene = SceneEnum.BaseManagement
                }),
                new NavigationActionModel(new NavigationActionParam_OpenDialog
                {
                    DialogName = "MatchmakingDialog"
                })
            };
        }

        /// <summary>
        /// Loads a scene first only when neither base management nor the saga map is active, then
        /// opens the inbox and, for any messageId other than -1, that specific message.
        /// </summary>
        private List<NavigationActionModel> NavigateToInboxMessageDialog(int messageId = -1)
        {
            List<NavigationActionModel> actionsToPerform = new List<NavigationActionModel>();

            if (SceneModel.ActiveScene != SceneEnum.BaseManagement && SceneModel.ActiveScene != SceneEnum.SagaMap)
            {
                // Goes back to the previous scene if it was one of the two accepted scenes,
                // otherwise to base management. Example: active is Defense and previous is
                // SagaMap, so SagaMap loads; with previous also Defense, base management loads.
                SceneEnum sceneToLoad = SceneModel.PreviousScene == SceneEnum.BaseManagement || SceneModel.PreviousScene == SceneEnum.SagaMap ? SceneModel.PreviousScene : SceneEnum.BaseManagement;
                actionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_LoadScene() { Scene = sceneToLoad }));
            }

            actionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_OpenInboxDialog()));

            // -1 is the default and means no particular message, so only the inbox dialog is
            // opened.
            if(messageId != -1)
            {
                actionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_OpenInboxMessageDialog()
                {
                    MessageId = messageId
                }));
            }

            return actionsToPerform;
        }

        /// <summary>
        /// Loads the saga map, focuses the stage whose id is objectValue, then opens the stage
        /// dialog for the same id.
        /// </summary>
        private void StarVictoryPVE(List<NavigationActionModel> actionsToPerform, int objectValue)
        {
            actionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_LoadScene()
            {
                Scene = SceneEnum.SagaMap
            }));

            actionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_FocusCamera()
            {
                TargetObject = new NavigationActionTargetObject
                {
                    Type = NavigationActionTargetObjectType.SagaMapStage,
                    ID = objectValue
                }
            }));

            // Fetched while the list is being built and stored in the stage-dialog action.
            SagaMapLevelInfoVO levelInfo = SagaMapService.GetSagaMapLevelInfoFromLevelId(objectValue);
            actionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_OpenStageDialog()
            {
                LevelInfoVo = levelInfo
            }));
        }

        #endregion // Private Methods
    }
}
