/*
 * Turns a teaching into an ordered list of scripted navigation steps. Each NavigationStepModel
 * carries an ID, a tracking name and a list of actions, such as opening the tutorial panel, moving
 * the camera, dimming the screen around a target, pointing an arrow, showing advisor text, or
 * waiting for a tap, a game event or a delay. CreateStepsFor casts the teaching's ID to
 * HardCodedTeachingIDs and either dispatches to one private builder or returns null. Multi-step
 * builders create one list and call CreateStep_* helpers that each append one step, so call order
 * is step order. No state is kept between calls.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.commons.ui.view.views;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.contexts.main.enums;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.entities;
using com.elroria.actionRTS.navigation.enums;
using com.elroria.actionRTS.navigation.model.param;
using com.elroria.actionRTS.teachings.enums;
using com.elroria.actionRTS.teachings.model;
using com.elroria.ggLog;
using UnityEngine;

namespace com.elroria.actionRTS.teachings.controller.utils
{
    /// <summary>
    /// Implements ITeachingStepsBuilder with every step, target and text key written as a literal
    /// in code. The class has no fields, so one instance can serve any number of CreateStepsFor
    /// calls, and each call builds fresh objects. Changing a tutorial therefore means editing the
    /// matching builder method below, not any data file read by this class.
    /// </summary>
    public class HardCodedTeachingStepsBuilder : ITeachingStepsBuilder
    {
        public HardCodedTeachingStepsBuilder()
        {
        }

        /// <summary>
        /// Single entry point for the interface. It returns either a freshly built list or null.
        /// Null comes back in two cases: the five Old* helicopter IDs, which return it silently,
        /// and any ID the switch does not name, which logs a warning first. Callers must handle
        /// null as well as a list. Only the IncreaseUnitLevelCap branch forwards the teaching
        /// itself to its builder; every other branch ignores everything on the model except its ID.
        /// </summary>
        public List<NavigationStepModel> CreateStepsFor(TeachingModel teaching)
        {
            // An explicit cast from a number to an enum never throws in C#. An ID with no named
            // HardCodedTeachingIDs member still reaches the switch as that raw value and ends in
            // the default branch. The extra braces below only open a nested scope; they have no
            // effect on control flow.
            var teachingId = (HardCodedTeachingIDs) teaching.ID;
            {
                switch (teachingId) {
                    // These five IDs share one case body. They produce null with no log message,
                    // while an unknown ID produces null plus a warning, so a caller cannot tell
                    // the two apart from the return value alone.
                    case HardCodedTeachingIDs.OldStandardHelicopterBuilding:
                    case HardCodedTeachingIDs.OldStandardHelicopterBuilding_2:
                    case HardCodedTeachingIDs.OldStandardHelicopterBuilding_3:
                    case HardCodedTeachingIDs.OldStandardHelicopterBuilding_4:
                    case HardCodedTeachingIDs.OldHelicopter:
                        {
                            return null;
                        }

                    // Mission log teaching: a single step that points at the quest button and
                    // waits for the player to tap it.
                    case HardCodedTeachingIDs.MissionLog:
                        {
                            return CreateStepsForTeaching_MissionLog();
                        }

                    // The only branch whose builder needs the TeachingModel, because its first
                    // step looks up a unit among the teaching's validators to decide which
                    // building to show.
                    case HardCodedTeachingIDs.IncreaseUnitLevelCap:
                        {
                            return CreateStepsForTeaching_IncreaseUnitLevelCap(teaching);
                        }

                    case HardCodedTeachingIDs.StealthTowers:
                        {
                            return CreateStepsForTeaching_StealthTowers();
                        }

                    case HardCodedTeachingIDs.AirStrike:
                        {
                            return CreateStepsForTeaching_AirStrike();
                        }

                    case HardCodedTeachingIDs.HeavyTankBuilding:
                        {
                            return CreateStepsForTeaching_HeavyTankBuilding();
                        }

                    case HardCodedTeachingIDs.HeavyTankBuilding_2:
                        {
                            return CreateStepsForTeaching_HeavyTankBuilding_2();
                        }

                    case HardCodedTeachingIDs.HeavyTankBuilding_3:
                        {
                            return CreateStepsForTeaching_HeavyTankBuilding_3();
                        }

                    case HardCodedTeachingIDs.HeavyTankBuilding_4:
                        {
                            return CreateStepsForTeaching_HeavyTankBuilding_4();
                        }

                    case HardCodedTeachingIDs.HeavyTank:
                        {
                            return CreateStepsForTeaching_HeavyTank();
                        }

                    case HardCodedTeachingIDs.AntiAirTower:
                        {
                            return CreateStepsForTeaching_AntiAirTower();
                        }

                    case HardCodedTeachingIDs.ResourceStorageFull:
                        {
                            return CreateStepsForTeaching_ResourceStorageFull();
                        }

                    case HardCodedTeachingIDs.Antagonist:
                        {
                            return CreateStepsForTeaching_Antagonist();
                        }

                    case HardCodedTeachingIDs.PvpDefense:
                        {
                            return CreateStepsForTeaching_PvpDefense();
                        }

                    case HardCodedTeachingIDs.PvpMatchmakingButton:
                        {
                            return CreateStepsForTeaching_PvpMatchmakingButton();
                        }

                    case HardCodedTeachingIDs.PvpMatchmakingIntro:
                        {
                            return CreateStepsForTeaching_PvpMatchmakingIntro();
                        }

                    // QuestLogOpening is served by the builder that points an arrow at the base
                    // management quest dialog and waits for a tap there.
                    case HardCodedTeachingIDs.QuestLogOpening:
                        {
                            return CreateStepsForTeaching_QuestLogSecongMission();
                        }

                    case HardCodedTeachingIDs.FirstSoloMission:
                        {
                            return CreateStepsForTeaching_FirstSoloMissionPanel();
                        }
                    case HardCodedTeachingIDs.RateMe:
                        {
                            return CreateStepsForTeaching_RateMe();
                        }
                    // Tower ranges teaching: a single step that only opens the help dialog on its
                    // TowerRanges page.
                    case HardCodedTeachingIDs.TowerRanges:
                    {
                        return CreateStepsForTeachign_TowerRanges();
                    }
                    // First PvP battle teaching: a single step that only opens the help dialog on
                    // its PvPTowers page.
                    case HardCodedTeachingIDs.FirstPvpBattle:
                    {
                        return CreateStepsForTeachign_FirstPvpBattle();
                    }
                    // The ten damage prediction IDs below each have their own builder. Those
                    // builders differ only in the help dialog content page (TowerTypeAir or
                    // TowerTypeGround), the stage-specific HelpTrigger and the tracking name.
                    case HardCodedTeachingIDs.AirDamagePrediction_Stage4:
                    {
                        return CreateStepsForTeaching_AirDamagePrediction_Stage4();
                    }

                    case HardCodedTeachingIDs.AirDamagePrediction_Stage5:
                    {
                        return CreateStepsForTeaching_AirDamagePrediction_Stage5();
                    }

                    case HardCodedTeachingIDs.AirDamagePrediction_Stage7:
                    {
                        return CreateStepsForTeaching_AirDamagePrediction_Stage7();
                    }

                    case HardCodedTeachingIDs.AirDamagePrediction_Stage8:
                    {
                        return CreateStepsForTeaching_AirDamagePrediction_Stage8();
                    }

                    case HardCodedTeachingIDs.AirDamagePrediction_Stage10:
                    {
                        return CreateStepsForTeaching_AirDamagePrediction_Stage10();
                    }

                    case HardCodedTeachingIDs.GroundDamagePrediction_Stage4:
                    {
                        return CreateStepsForTeaching_GroundDamagePrediction_Stage4();
                    }

                    case HardCodedTeachingIDs.GroundDamagePrediction_Stage5:
                    {
                        return CreateStepsForTeaching_GroundDamagePrediction_Stage5();
                    }

                    case HardCodedTeachingIDs.GroundDamagePrediction_Stage7:
                    {
                        return CreateStepsForTeaching_GroundDamagePrediction_Stage7();
                    }

                    case HardCodedTeachingIDs.GroundDamagePrediction_Stage8:
                    {
                        return CreateStepsForTeaching_GroundDamagePrediction_Stage8();
                    }

                    case HardCodedTeachingIDs.GroundDamagePrediction_Stage10:
                    {
                        return CreateStepsForTeaching_GroundDamagePrediction_Stage10();
                    }

                    default:
                        {
                            // Concatenating an enum with a string calls its ToString. For a value
                            // with no named member, that prints the number itself, so the log line
                            // shows the raw ID that fell through.
                            GGLog.LogWarning("Unknown teaching id, couldn't create steps for " + teachingId, LogMessageType.GameLogic);
                            return null;
                        }
                }
            }
        }

        /// <summary>
        /// Builds one step whose only action opens "HelpDialog" with IsTeaching true, the
        /// TowerRanges content page and the Teaching trigger. No wait-for-close action follows,
        /// unlike the PvpDefense help steps, so the step's action list ends as soon as the dialog
        /// is requested.
        /// </summary>
        private List<NavigationStepModel> CreateStepsForTeachign_TowerRanges()
        {
            var steps = new List<NavigationStepModel>();

            var step1 = new NavigationStepModel(NavigationActionSource.Teaching)
            {
                ID = 1,
                TrackingName = "170_010_towerRanges_confirmed"
            };
            steps.Add(step1);
            // HelpDialogPropertiesVO is passed as ScreenProperties; the same three-field shape
            // (IsTeaching, ContentPage, HelpTrigger) is used by every OpenDialog call in this
            // class.
            step1.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_OpenDialog
            {
                DialogName = "HelpDialog",
                ScreenProperties = new HelpDialogPropertiesVO
                {
                    IsTeaching    = true,
                    ContentPage   = HelpDialogView.HelpDialogContent.TowerRanges,
                    HelpTrigger   = HelpDialogView.HelpTrigger.Teaching,
                }
            }));
            return steps;
        }

        /// <summary>
        /// Two steps: step 1 targets a building found through the teaching's validators, and step 2
        /// shows a follow-up text and closes the tutorial panel. Both helpers append to the same
        /// list in call order.
        /// </summary>
        private List<NavigationStepModel> CreateStepsForTeaching_IncreaseUnitLevelCap(TeachingModel teaching)
        {
            var steps = new List<NavigationStepModel>();
            // CreateStep_2_1 can return without adding anything. In that case the list returned
            // here holds only the step with ID 2.
            CreateStep_2_1(ref steps, teaching);
            CreateStep_2_2(ref steps);
            return steps;
        }

        /// <summary>
        /// Linear scan that returns the Target of the first validator whose Target is a UnitEntity.
        /// The as cast yields null for a null Target or any other type, so those entries are
        /// skipped. With an empty Validators list, or one with no unit targets, the result is null.
        /// Example: targets [building, unitA, unitB] return unitA; targets [building] return null.
        /// </summary>
        private UnitEntity FindUnitTarget(TeachingModel teaching)
        {
            for (var i = 0; i < teaching.Validators.Count; i++)
            {
                var unitEntity = teaching.Validators[i].Target as UnitEntity;
                if (unitEntity != null)
                {
                    return unitEntity;
                }
            }

            return null;
        }

        /// <summary>
        /// First upgrade teaching step. It focuses the camera on the building that owns the
        /// validator's unit, dims the screen, shows advisor text, opens that building's context
        /// menu, spotlights and points at the "Upgrade" entry, waits for the tap, re-dims and hides
        /// the arrow. Both the unit and its parent building are required; without either, the
        /// method exits before creating the step.
        /// </summary>
        private void CreateStep_2_1(ref List<NavigationStepModel> steps, TeachingModel teaching)
        {
            // Uses the first unit among the teaching's validators; the later validators are not
            // read.
            var targetUnit = FindUnitTarget(teaching);
            if (targetUnit == null)
                return;

            // The unit's Parent must be a BuildingEntity. A null parent or any other parent type
            // makes the as cast return null, so no step is added.
            var targetBuilding = targetUnit.Parent as BuildingEntity;
            if (targetBuilding == null)
                return;

            // One instance is shared by the targeted overlay, the arrow and the tap wait below.
            // All three therefore address the same context menu entry named "Upgrade", and
            // changing Name here moves all three together.
            var targetUIPanelToBlock = new NavigationActionTargetObject
            {
                Type = NavigationActionTargetObjectType.ContextMenu,
                Name = "Upgrade"
            };

            // IDs in this list are 1 and 2. Tracking names share the "020_" prefix, with the
            // second part rising from 010 to 020.
            var step = new NavigationStepModel(NavigationActionSource.Teaching)
            {
                ID = 1,
                TrackingName = "020_010_teaching_upgrade_tapped"
            };
            steps.Add(step);
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_OpenTutorialPanel()));
            // The building's SlotId serves as the ID of a BaseManagementBuilding target here. The
            // same SlotId is passed to OpenContextMenu below, so the camera and the menu refer to
            // the same slot.
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_FocusCamera
            {
                TargetObject = new NavigationActionTargetObject
                {
                    Type = NavigationActionTargetObjectType.BaseManagementBuilding,
                    ID = targetBuilding.SlotId
                },
                WaitUntilActionIsFinished = true
            }));
            // This first overlay has no target, and WaitUntilActionIsFinished is false; the later
            // targeted overlay narrows it to the Upgrade entry.
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowDarkOverlay
            {
                WaitUntilActionIsFinished = false
            }));
            // The advisor text is shown before the context menu opens, with
            // WaitUntilActionIsFinished true on the dialog action.
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowCharacterDialog
            {
                AdvisorPosition = NavigationActionAdvisorPosition.Bottom,
                TextID = "tutorialDialog_teaching_unitLevelCap_010",
                WaitUntilActionIsFinished = true
            }));
            // The context menu is addressed by a ServerEntityKey built from the building's
            // GameEntityToken and ParentEntityToken, plus its slot.
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_OpenContextMenu
            {
                ModelUniqueId = new ServerEntityKey(targetBuilding.GameEntityToken, targetBuilding.ParentEntityToken),
                SlotId = targetBuilding.SlotId
            }));
            // This overlay targets the shared Upgrade entry and must come after OpenContextMenu,
            // because the entry it names belongs to that menu.
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowDarkOverlay
            {
                TargetObject = targetUIPanelToBlock
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowArrow
            {
                Rotation = 45f,
                TargetObject = targetUIPanelToBlock
            }));
            // A TapButton wait on the same Upgrade target that the overlay and arrow use.
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitForUserInteraction
            {
                UserInteractionType = NavigationUserInteractionType.TapButton,
                TargetObject = targetUIPanelToBlock
            }));
            // After the tap, a further untargeted overlay with WaitUntilActionIsFinished true is
            // added, followed by hiding the arrow. The tutorial panel is left open for step 2.
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowDarkOverlay
            {
                WaitUntilActionIsFinished = true
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_HideArrow()));
        }
        /// <summary>
        /// Second upgrade teaching step. It shows advisor text, waits for the tutorial panel's
        /// "Button" to be tapped and closes the panel. It adds no OpenTutorialPanel; the only one
        /// in this teaching is at the start of CreateStep_2_1.
        /// </summary>
        private void CreateStep_2_2(ref List<NavigationStepModel> steps)
        {
            var step = new NavigationStepModel(NavigationActionSource.Teaching)
            {
                ID = 2,
                TrackingName = "020_020_teaching_info_confirmed"
            };
            steps.Add(step);
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowCharacterDialog
            {
                AdvisorPosition = NavigationActionAdvisorPosition.Bottom,
                TextID = "tutorialDialog_teaching_unitLevelCap_020",
                WaitUntilActionIsFinished = true
            }));
            // The wait target is the tutorial panel's own "Button", not a game object. The step
            // ends when the player confirms the text.
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitForUserInteraction
            {
                UserInteractionType = NavigationUserInteractionType.TapButton,
                TargetObject = new NavigationActionTargetObject
                {
                    Type = NavigationActionTargetObjectType.TutorialPanel,
                    Name = "Button"
                }
            }));
            // CloseTutorialPanel is the last action of the teaching.
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_CloseTutorialPanel()));
        }

        /// <summary>
        /// Single step with two actions: an arrow at the "OkButton" of SagaMapStageDialog, then a
        /// TapButton wait on that same button, both with WaitUntilActionIsFinished true. No
        /// tutorial panel, overlay or advisor text is involved.
        /// </summary>
        private List<NavigationStepModel> CreateStepsForTeaching_FirstSoloMissionPanel()
        {
            var steps = new List<NavigationStepModel>();

            var step = new NavigationStepModel(NavigationActionSource.Teaching)
            {
                ID = 1,
                TrackingName = "040_030_teaching_started_map_2"
            };
            steps.Add(step);

            // Shared by the arrow and the wait so both address the same dialog button.
            var sagaMedalDialogContinueButtonTarget = new NavigationActionTargetObject
            {
                Type = NavigationActionTargetObjectType.SagaMapStageDialog,
                Name = "OkButton"
            };

            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowArrow
            {
                TargetObject = sagaMedalDialogContinueButtonTarget,
                WaitUntilActionIsFinished = true
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitForUserInteraction
            {
                UserInteractionType = NavigationUserInteractionType.TapButton,
                TargetObject = sagaMedalDialogContinueButtonTarget,
                WaitUntilActionIsFinished = true
            }));

            return steps;
        }

        /// <summary>
        /// Single step with ID 1 and no TrackingName set, so it keeps whatever the constructor
        /// assigns. Its only action is ShowRateMeDialog, with no following wait.
        /// </summary>
        private List<NavigationStepModel> CreateStepsForTeaching_RateMe()
        {
            var steps = new List<NavigationStepModel>();

            var step = new NavigationStepModel(NavigationActionSource.Teaching)
            {
                ID = 1,
            };
            steps.Add(step);

            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowRateMeDialog()));
            return steps;
        }

        /// <summary>
        /// Single step: an arrow, then a TapButton wait, both on a BaseManagementQuestDialog
        /// target, with WaitUntilActionIsFinished true on each.
        /// </summary>
        private List<NavigationStepModel> CreateStepsForTeaching_QuestLogSecongMission()
        {
            var steps = new List<NavigationStepModel>();

            var step = new NavigationStepModel(NavigationActionSource.Teaching)
            {
                ID = 1,
                TrackingName = "040_020_teaching_show_me_tapped"
            };
            steps.Add(step);

            // Only Type is set on this target; Name and ID keep their defaults, so it names the
            // quest dialog as a whole rather than a named child.
            var showMeButtonTarget = new NavigationActionTargetObject
            {
                Type = NavigationActionTargetObjectType.BaseManagementQuestDialog
            };

            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowArrow
            {
                TargetObject = showMeButtonTarget,
                WaitUntilActionIsFinished = true
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitForUserInteraction
            {
                UserInteractionType = NavigationUserInteractionType.TapButton,
                TargetObject = showMeButtonTarget,
                WaitUntilActionIsFinished = true
            }));

            return steps;
        }

        /// <summary>
        /// Wraps CreateStep_1_1 in a new list; the result always holds exactly one step.
        /// </summary>
        private List<NavigationStepModel> CreateStepsForTeaching_MissionLog() {
            var steps = new List<NavigationStepModel>();
            CreateStep_1_1(ref steps);
            return steps;
        }
        /// <summary>
        /// Points an arrow at "QuestButton", waits for the tap, then pauses briefly. No tutorial
        /// panel or overlay is opened in this step.
        /// </summary>
        private void CreateStep_1_1(ref List<NavigationStepModel> steps)
        {
            var step = new NavigationStepModel(NavigationActionSource.Teaching)
            {
                ID = 1,
                TrackingName = "040_010_teaching_mission_log_opened"
            };
            steps.Add(step);

            // Type None combined with Name "QuestButton", shared by the arrow and the tap wait.
            var targetUIPanelToBlock = new NavigationActionTargetObject
            {
                Type = NavigationActionTargetObjectType.None,
                Name = "QuestButton"
            };
            // Together with the tap wait below and the two PvpMatchmakingButton actions, this is
            // one of only four actions in this class built with DisablesInputManager set to false.
            // All other actions keep the NavigationActionModel constructor's value. The arrow uses
            // Rotation 90 and WaitUntilActionIsFinished false.
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowArrow
            {
                TargetObject = targetUIPanelToBlock,
                Rotation = 90f,
                WaitUntilActionIsFinished = false
            }) { DisablesInputManager = false });
            // Also sets DisablesInputManager false, with WaitUntilActionIsFinished true on the tap
            // wait.
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitForUserInteraction
            {
                UserInteractionType = NavigationUserInteractionType.TapButton,
                TargetObject = targetUIPanelToBlock,
                WaitUntilActionIsFinished = true
            }) { DisablesInputManager = false });
            // A WaitingTime of 0.1, the shortest delay used anywhere in this class, closes the
            // step after the tap.
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitingTime { Time = 0.1f }));
        }

        private List<NavigationStepModel> CreateStepsForTeaching_Helicopter()
        {
            var steps = new List<NavigationStepModel>();
            CreateStep_14_1(ref steps);
            return steps;
        }
        private void CreateStep_14_1(ref List<NavigationStepModel> steps)
        {
            var step = new NavigationStepModel(NavigationActionSource.Teaching)
            {
                ID = 1,
                TrackingName = "100_010_standard_helicopter_selected"
            };
            steps.Add(step);

            var targetUnitUIPanel = new NavigationActionTargetObject
            {
                Type = NavigationActionTargetObjectType.UnitPanel,
                ID = 102000003
            };
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_OpenTutorialPanel()));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowCharacterDialog
            {
                AdvisorPosition = NavigationActionAdvisorPosition.Center,
                TextID = "tutorialDialog_teaching_standardHelicopter_010",
                WaitUntilActionIsFinished = true
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowDarkOverlay
            {
                TargetObject = targetUnitUIPanel
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowArrow
            {
                Rotation = 135f,
                TargetObject = targetUnitUIPanel
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitForUserInteraction
            {
                UserInteractionType = NavigationUserInteractionType.TapButton,
                TargetObject = targetUnitUIPanel
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_HideArrow()));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_CloseTutorialPanel()));
        }

        private List<NavigationStepModel> CreateStepsForTeaching_StandardHelicopterBuilding()
        {
            var steps = new List<NavigationStepModel>();
            CreateStep_10_1(ref steps);
            return steps;
        }
        private void CreateStep_10_1(ref List<NavigationStepModel> steps)
        {
            var step = new NavigationStepModel(NavigationActionSource.Teaching)
            {
                ID = 1,
                TrackingName = "090_010_went_to_base"
            };
            steps.Add(step);
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_OpenTutorialPanel()));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowDarkOverlay
            {
                TargetObject = new NavigationActionTargetObject
                {
                    Type = NavigationActionTargetObjectType.MainUI
                }
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowArrow
            {
                Rotation = 135f,
                TargetObject = new NavigationActionTargetObject
                {
                    Type = NavigationActionTargetObjectType.MainUI
                }
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowCharacterDialog
            {
                AdvisorPosition = NavigationActionAdvisorPosition.Center,
                TextID = "tutorialDialog_teaching_standardHelicopterBuilding_010"
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitForUserInteraction
            {
                UserInteractionType = NavigationUserInteractionType.TapButton,
                TargetObject = new NavigationActionTargetObject
                {
                    Type = NavigationActionTargetObjectType.MainUI
                }
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_LoadScene
            {
                Scene = SceneEnum.BaseManagement,
                SceneParams = new Dictionary<string, object>()
            }));
        }

        private List<NavigationStepModel> CreateStepsForTeaching_StandardHelicopterBuilding_2()
        {
            var steps = new List<NavigationStepModel>();
            CreateStep_11_1(ref steps);
            CreateStep_11_2(ref steps);
            CreateStep_11_3(ref steps);
            CreateStep_11_4(ref steps);
            return steps;
        }
        private void CreateStep_11_1(ref List<NavigationStepModel> steps)
        {
            var step = new NavigationStepModel(NavigationActionSource.Teaching)
            {
                ID = 1,
                TrackingName = "090_020_all_dialogs_closed"
            };
            steps.Add(step);
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitForGameEvent
            {
                GameEventType = NavigationGameEventType.NoDialogLeftOpen
            }));
        }
        private void CreateStep_11_2(ref List<NavigationStepModel> steps)
        {
            var step = new NavigationStepModel(NavigationActionSource.Teaching)
            {
                ID = 2,
                TrackingName = "090_030_building_selection_opened"
            };
            steps.Add(step);
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_OpenTutorialPanel()));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowCharacterDialog
            {
                AdvisorPosition = NavigationActionAdvisorPosition.Bottom,
                TextID = "tutorialDialog_teaching_standardHelicopterBuilding_030"
            }));

            var targetSlot = new NavigationActionTargetObject
            {
                Type = NavigationActionTargetObjectType.BaseManagementSlot,
                Name = "EmptyUnitSlot"
            };
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_FocusCamera
            {
                TargetObject = targetSlot
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowDarkOverlay
            {
                TargetObject = targetSlot,
                InteractionSize = new Rect(0, 0, 337, 322)
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowArrow
            {
                Rotation = 135f,
                TargetObject = targetSlot
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitForUserInteraction
            {
                UserInteractionType = NavigationUserInteractionType.SelectSlot,
                TargetObject = targetSlot,
                InteractionSize = new Rect(0, 0, 337, 322)
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowDarkOverlay
            {
                WaitUntilActionIsFinished = true
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_HideArrow()));
        }
        private void CreateStep_11_3(ref List<NavigationStepModel> steps)
        {
            var step = new NavigationStepModel(NavigationActionSource.Teaching)
            {
                ID = 3,
                TrackingName = "090_040_standard_helicopter_building_selected"
            };
            steps.Add(step);
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitForGameEvent
            {
                GameEventType = NavigationGameEventType.BuildingSelectionDialogShown
            }));

            var targetContinueButton = new NavigationActionTargetObject
            {
                Type = NavigationActionTargetObjectType.BuildingSelectionDialog,
                ID = 105009001
            };
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowDarkOverlay
            {
                TargetObject = targetContinueButton,
                WaitUntilActionIsFinished = true
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowArrow
            {
                Rotation = 225f,
                TargetObject = targetContinueButton
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowCharacterDialog
            {
                AdvisorPosition = NavigationActionAdvisorPosition.Bottom,
                TextID = "tutorialDialog_teaching_standardHelicopterBuilding_040",
                WaitUntilActionIsFinished = true
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitForUserInteraction
            {
                UserInteractionType = NavigationUserInteractionType.TapButton,
                TargetObject = targetContinueButton
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowDarkOverlay
            {
                WaitUntilActionIsFinished = true
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_HideArrow()));
        }
        private void CreateStep_11_4(ref List<NavigationStepModel> steps)
        {
            var step = new NavigationStepModel(NavigationActionSource.Teaching)
            {
                ID = 4,
                TrackingName = "090_050_standard_helicopter_building_built"
            };
            steps.Add(step);

            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowCharacterDialog
            {
                AdvisorPosition = NavigationActionAdvisorPosition.Center,
                TextID = "tutorialDialog_teaching_standardHelicopterBuilding_050",
                WaitUntilActionIsFinished = true
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitingTime
            {
                Time = 0.5f
            }));

            var instantBuildButtonIdentifier = new NavigationActionTargetObject
            {
                Type = NavigationActionTargetObjectType.ConstructionConfirmationDialog,
                Name = "ButtonInstantBuild"
            };
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowDarkOverlay
            {
                TargetObject = instantBuildButtonIdentifier
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowArrow
            {
                Rotation = 45f,
                TargetObject = instantBuildButtonIdentifier
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitForUserInteraction
            {
                UserInteractionType = NavigationUserInteractionType.TapButton,
                TargetObject = instantBuildButtonIdentifier
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_HideArrow()));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_HideAllFromTutorialPanel()));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_CloseTutorialPanel()));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_SetFlag
            {
                Flags = 4
            }));
        }

        private List<NavigationStepModel> CreateStepsForTeaching_StandardHelicopterBuilding_3()
        {
            var steps = new List<NavigationStepModel>();
            CreateStep_12_1(ref steps);
            return steps;
        }
        private void CreateStep_12_1(ref List<NavigationStepModel> steps)
        {
            var step = new NavigationStepModel(NavigationActionSource.Teaching)
            {
                ID = 1,
                TrackingName = "090_060_current_construction_instant_completed_optional"
            };
            steps.Add(step);

            var instantFinishButtonIdentifier = new NavigationActionTargetObject
            {
                Type = NavigationActionTargetObjectType.ConstructionBusyDialog,
                Name = "ButtonInstantFinish"
            };
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_OpenTutorialPanel()));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitingTime
            {
                Time = 0.5f
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowDarkOverlay
            {
                TargetObject = instantFinishButtonIdentifier
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowArrow
            {
                Rotation = 90f,
                TargetObject = instantFinishButtonIdentifier
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitForUserInteraction
            {
                UserInteractionType = NavigationUserInteractionType.TapButton,
                TargetObject = instantFinishButtonIdentifier
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_HideArrow()));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_CloseTutorialPanel()));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_SetFlag
            {
                Flags = 8
            }));
        }

        private List<NavigationStepModel> CreateStepsForTeaching_StandardHelicopterBuilding_4()
        {
            var steps = new List<NavigationStepModel>();
            CreateStep_13_1(ref steps);
            return steps;
        }
        private void CreateStep_13_1(ref List<NavigationStepModel> steps)
        {
            var step = new NavigationStepModel(NavigationActionSource.Teaching)
            {
                ID = 1,
                TrackingName = "090_070_standard_helicopter_building_built_optional"
            };
            steps.Add(step);

            var instantBuildButtonIdentifier = new NavigationActionTargetObject
            {
                Type = NavigationActionTargetObjectType.ConstructionConfirmationDialog,
                Name = "ButtonInstantBuild"
            };
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_OpenTutorialPanel()));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowCharacterDialog
            {
                AdvisorPosition = NavigationActionAdvisorPosition.Center,
                TextID = "tutorialDialog_teaching_standardHelicopterBuilding_070",
                WaitUntilActionIsFinished = true
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowDarkOverlay
            {
                TargetObject = instantBuildButtonIdentifier
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowArrow
            {
                Rotation = 0f,
                TargetObject = instantBuildButtonIdentifier
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitForUserInteraction
            {
                UserInteractionType = NavigationUserInteractionType.TapButton,
                TargetObject = instantBuildButtonIdentifier
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_HideArrow()));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_CloseTutorialPanel()));
        }

        /// <summary>
        /// Seven steps, IDs 1 to 7, alternating spawn, target and move interactions at fixed heavy
        /// tank spawn and destination points. The tutorial panel is opened only in step 1 and
        /// closed only in step 7. Steps 1 to 6 use HideAllFromTutorialPanel in between. Tracking
        /// names run from 080_010 to 080_070.
        /// </summary>
        private List<NavigationStepModel> CreateStepsForTeaching_HeavyTank()
        {
            var steps = new List<NavigationStepModel>();
            CreateStep_9_1(ref steps);
            CreateStep_9_2(ref steps);
            CreateStep_9_3(ref steps);
            CreateStep_9_4(ref steps);
            CreateStep_9_5(ref steps);
            CreateStep_9_6(ref steps);
            CreateStep_9_7(ref steps);
            return steps;
        }
        /// <summary>
        /// Step 1: marks the battle for reset on restart, opens the panel, shows advisor text, then
        /// waits for a unit to be spawned at TeachingHeavyTankSpawnPoint1 before clearing the panel
        /// and pausing 1.
        /// </summary>
        private void CreateStep_9_1(ref List<NavigationStepModel> steps)
        {
            var step = new NavigationStepModel(NavigationActionSource.Teaching)
            {
                ID = 1,
                TrackingName = "080_010_standard_tank_spawned"
            };
            steps.Add(step);

            // SetBattleShouldResetIfRestart is the first action of this step. In this class it
            // appears only here and at the start of the anti-air teaching's first step, the two
            // builders that start with a battle interaction.
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_SetBattleShouldResetIfRestart()));

            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_OpenTutorialPanel()));
            // A 0.5 delay between opening the panel and the first overlay.
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitingTime
            {
                Time = 0.5f
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowDarkOverlay
            {
                WaitUntilActionIsFinished = false
            }));
            // The character dialog carries no TextID here. Its text comes from the
            // ShowAdvisorMessage action that follows, which passes a list of text keys. This
            // two-action pattern is used throughout the battle teachings.
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowCharacterDialog
            {
                AdvisorPosition = NavigationActionAdvisorPosition.Bottom,
                WaitUntilActionIsFinished = true
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowAdvisorMessage
            {
                TextIDs = new List<string>() {"tutorialDialog_teaching_heavyTank_110"}
            }));

            // should only show darkoverlay for selectable "entrance" for the heavy tank
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowDarkOverlay
            {
                TargetObject = new NavigationActionTargetObject() { Type = NavigationActionTargetObjectType.TeachingHeavyTankSpawnPoint1 },
                InteractionSize = new Rect(0,0,337, 322)
            }));
            // The rectangles are Unity Rect(x, y, width, height). The overlay's cutout is 337 by
            // 322, while the SpawnUnit wait below accepts input in a 200 by 200 area on the same
            // spawn point target. The visible highlight is therefore larger than the accepted
            // input area.
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowArrow
            {
                Rotation = 45f,
                TargetObject = new NavigationActionTargetObject() { Type = NavigationActionTargetObjectType.TeachingHeavyTankSpawnPoint1 }
            }));
            // SpawnUnit is the interaction type awaited at the spawn point; the targets on
            // overlay, arrow and wait are three separate objects with the same Type.
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitForUserInteraction
            {
                UserInteractionType = NavigationUserInteractionType.SpawnUnit,
                TargetObject = new NavigationActionTargetObject() { Type = NavigationActionTargetObjectType.TeachingHeavyTankSpawnPoint1 },
                InteractionSize = new Rect(0, 0, 200, 200)
            }));

            // inputManager is not locked anymore
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_HideAllFromTutorialPanel()));
            // A 1 second-valued WaitingTime ends the step after the panel is cleared.
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitingTime
            {
                Time = 1f
            }));
        }
        /// <summary>
        /// Step 2: advisor text, then a SelectEnemyTarget wait at
        /// TeachingHeavyTankDestinationPoint, using the same 337 by 322 overlay and 200 by 200
        /// input area as the spawn steps.
        /// </summary>
        private void CreateStep_9_2(ref List<NavigationStepModel> steps)
        {
            var step = new NavigationStepModel(NavigationActionSource.Teaching)
            {
                ID = 2,
                TrackingName = "080_020_standard_tank_tower_targeted"
            };
            steps.Add(step);
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowCharacterDialog
            {
                AdvisorPosition = NavigationActionAdvisorPosition.Bottom,
                WaitUntilActionIsFinished = true
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowAdvisorMessage
            {
                TextIDs = new List<string>() {"tutorialDialog_teaching_heavyTank_120"}
            }));
            // Overlay before arrow here; step 3 adds the arrow before the overlay for the same
            // target.
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowDarkOverlay
            {
                TargetObject = new NavigationActionTargetObject() { Type = NavigationActionTargetObjectType.TeachingHeavyTankDestinationPoint},
                InteractionSize = new Rect(0, 0, 337, 322)
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowArrow
            {
                Rotation = 45f,
                TargetObject = new NavigationActionTargetObject() { Type = NavigationActionTargetObjectType.TeachingHeavyTankDestinationPoint }
            }));
            // SelectEnemyTarget is the awaited interaction, on the destination point rather than a
            // spawn point.
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitForUserInteraction
            {
                UserInteractionType = NavigationUserInteractionType.SelectEnemyTarget,
                TargetObject = new NavigationActionTargetObject() { Type = NavigationActionTargetObjectType.TeachingHeavyTankDestinationPoint },
                InteractionSize = new Rect(0, 0, 200, 200)
            }));

            // inputManager is not locked anymore
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_HideAllFromTutorialPanel()));
            // A WaitingTime of 1 closes the step, as in step 1.
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitingTime
            {
                Time = 1f
            }));
        }
        /// <summary>
        /// Step 3: advisor text, arrow and overlay on the destination point, then a MoveUnit wait.
        /// After clearing the panel it waits for the SecondShotFired game event, cancels the
        /// current action and pauses 1.
        /// </summary>
        private void CreateStep_9_3(ref List<NavigationStepModel> steps)
        {
            var step = new NavigationStepModel(NavigationActionSource.Teaching)
            {
                ID = 3,
                TrackingName = "080_030_standard_tank_tower_attack_confirmed"
            };
            steps.Add(step);
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowCharacterDialog
            {
                AdvisorPosition = NavigationActionAdvisorPosition.Bottom,
                WaitUntilActionIsFinished = true
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowAdvisorMessage
            {
                TextIDs = new List<string>() {"tutorialDialog_teaching_heavyTank_130"}
            }));
            // In this step the arrow is added before the dark overlay, the reverse of steps 2 and
            // 6.
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowArrow
            {
                Rotation = 45f,
                TargetObject = new NavigationActionTargetObject() { Type = NavigationActionTargetObjectType.TeachingHeavyTankDestinationPoint }
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowDarkOverlay
            {
                TargetObject = new NavigationActionTargetObject() { Type = NavigationActionTargetObjectType.TeachingHeavyTankDestinationPoint },
                InteractionSize = new Rect(0, 0, 337, 322)
            }));
            // MoveUnit is awaited at the destination point with the usual 200 by 200 input area.
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitForUserInteraction
            {
                UserInteractionType = NavigationUserInteractionType.MoveUnit,
                TargetObject = new NavigationActionTargetObject() { Type = NavigationActionTargetObjectType.TeachingHeavyTankDestinationPoint },
                InteractionSize = new Rect(0, 0, 200, 200)
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_HideAllFromTutorialPanel()));

            // Added after HideAllFromTutorialPanel, so the panel is already cleared while this
            // step waits on the game event named SecondShotFired.
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitForGameEvent()
            {
                GameEventType = NavigationGameEventType.SecondShotFired
            }));
            // CancelCurrentAction comes right after the event wait, with an empty initializer, so
            // it uses only its defaults.
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_CancelCurrentAction
            {
            }));
            // A WaitingTime of 1 closes step 3.
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitingTime
            {
                Time = 1f
            }));
        }
        /// <summary>
        /// Step 4: centered advisor text, then a spotlight, an arrow at Rotation 135 and a tap wait
        /// on a UnitPanel entry with a fixed ID. After the tap it clears the panel and pauses 0.2.
        /// </summary>
        private void CreateStep_9_4(ref List<NavigationStepModel> steps)
        {
            var step = new NavigationStepModel(NavigationActionSource.Teaching)
            {
                ID = 4,
                TrackingName = "080_040_heavy_tank_selected"
            };
            steps.Add(step);

            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowCharacterDialog
            {
                AdvisorPosition = NavigationActionAdvisorPosition.Center,
                WaitUntilActionIsFinished = true
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowAdvisorMessage
            {
                TextIDs = new List<string>() {"tutorialDialog_teaching_heavyTank_140"}
            }));
            // One target instance, shared by the overlay, the arrow and the tap wait. The ID
            // 102000002 selects which unit panel entry is highlighted.
            var targetUIPanelToBlock = new NavigationActionTargetObject
            {
                Type = NavigationActionTargetObjectType.UnitPanel,
                ID = 102000002
            };
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowDarkOverlay
            {
                TargetObject = targetUIPanelToBlock
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowArrow
            {
                Rotation = 135f,
                TargetObject = targetUIPanelToBlock
            }));
            // TapButton on the unit panel entry, unlike the map interactions in steps 1 to 3 that
            // use SpawnUnit, SelectEnemyTarget and MoveUnit.
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitForUserInteraction
            {
                UserInteractionType = NavigationUserInteractionType.TapButton,
                TargetObject = targetUIPanelToBlock
            }));

            // Cleared with HideAllFromTutorialPanel rather than HideArrow, then a short 0.2 delay
            // before step 5.
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_HideAllFromTutorialPanel()));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitingTime
            {
                Time = 0.2f
            }));
        }
        /// <summary>
        /// Step 5: the same spawn interaction as step 1, but at TeachingHeavyTankSpawnPoint2 and
        /// without re-opening the panel or the reset action.
        /// </summary>
        private void CreateStep_9_5(ref List<NavigationStepModel> steps)
        {
            var step = new NavigationStepModel(NavigationActionSource.Teaching)
            {
                ID = 5,
                TrackingName = "080_050_heavy_tank_selected"
            };
            steps.Add(step);

            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowCharacterDialog
            {
                AdvisorPosition = NavigationActionAdvisorPosition.Bottom,
                WaitUntilActionIsFinished = true
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowAdvisorMessage
            {
                TextIDs = new List<string>() {"tutorialDialog_teaching_heavyTank_150"}
            }));
            // Same 337 by 322 overlay cutout as the other spawn steps, here on spawn point 2.
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowDarkOverlay
            {
                TargetObject = new NavigationActionTargetObject() { Type = NavigationActionTargetObjectType.TeachingHeavyTankSpawnPoint2 },
                InteractionSize = new Rect(0, 0, 337, 322)
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowArrow
            {
                Rotation = 45f,
                TargetObject = new NavigationActionTargetObject() { Type = NavigationActionTargetObjectType.TeachingHeavyTankSpawnPoint2 }
            }));
            // SpawnUnit wait at spawn point 2 with a 200 by 200 input area.
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitForUserInteraction
            {
                UserInteractionType = NavigationUserInteractionType.SpawnUnit,
                TargetObject = new NavigationActionTargetObject() { Type = NavigationActionTargetObjectType.TeachingHeavyTankSpawnPoint2 },
                InteractionSize = new Rect(0, 0, 200, 200)
            }));

            // inputManager is not locked anymore
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_HideAllFromTutorialPanel()));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitingTime
            {
                Time = 1f
            }));
        }
        /// <summary>
        /// Step 6: the same SelectEnemyTarget interaction on the destination point as step 2, with
        /// its own ID and tracking name.
        /// </summary>
        private void CreateStep_9_6(ref List<NavigationStepModel> steps)
        {
            var step = new NavigationStepModel(NavigationActionSource.Teaching)
            {
                ID = 6,
                TrackingName = "080_060_standard_tank_tower_targeted"
            };
            steps.Add(step);
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowCharacterDialog
            {
                AdvisorPosition = NavigationActionAdvisorPosition.Bottom,
                WaitUntilActionIsFinished = true
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowAdvisorMessage
            {
                TextIDs = new List<string>() {"tutorialDialog_teaching_heavyTank_160"}
            }));
            // Overlay then arrow, matching step 2's order.
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowDarkOverlay
            {
                TargetObject = new NavigationActionTargetObject() { Type = NavigationActionTargetObjectType.TeachingHeavyTankDestinationPoint },
                InteractionSize = new Rect(0, 0, 337, 322)
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowArrow
            {
                Rotation = 45f,
                TargetObject = new NavigationActionTargetObject() { Type = NavigationActionTargetObjectType.TeachingHeavyTankDestinationPoint }
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitForUserInteraction
            {
                UserInteractionType = NavigationUserInteractionType.SelectEnemyTarget,
                TargetObject = new NavigationActionTargetObject() { Type = NavigationActionTargetObjectType.TeachingHeavyTankDestinationPoint },
                InteractionSize = new Rect(0, 0, 200, 200)
            }));

            // inputManager is not locked anymore
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_HideAllFromTutorialPanel()));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitingTime
            {
                Time = 1f
            }));
        }
        /// <summary>
        /// Step 7: advisor text, then arrow and overlay on the destination point and a MoveUnit
        /// wait, then CloseTutorialPanel. Unlike step 3, there is no SecondShotFired event wait,
        /// CancelCurrentAction or delay after the move.
        /// </summary>
        private void CreateStep_9_7(ref List<NavigationStepModel> steps)
        {
            var step = new NavigationStepModel(NavigationActionSource.Teaching)
            {
                ID = 7,
                TrackingName = "080_070_standard_tank_tower_attack_confirmed"
            };
            steps.Add(step);
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowCharacterDialog
            {
                AdvisorPosition = NavigationActionAdvisorPosition.Bottom,
                WaitUntilActionIsFinished = true
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowAdvisorMessage
            {
                TextIDs = new List<string>() {"tutorialDialog_teaching_heavyTank_170"}
            }));
            // Arrow before overlay, matching step 3's order.
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowArrow
            {
                Rotation = 45f,
                TargetObject = new NavigationActionTargetObject() { Type = NavigationActionTargetObjectType.TeachingHeavyTankDestinationPoint }
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowDarkOverlay
            {
                TargetObject = new NavigationActionTargetObject() { Type = NavigationActionTargetObjectType.TeachingHeavyTankDestinationPoint },
                InteractionSize = new Rect(0, 0, 337, 322)
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitForUserInteraction
            {
                UserInteractionType = NavigationUserInteractionType.MoveUnit,
                TargetObject = new NavigationActionTargetObject() { Type = NavigationActionTargetObjectType.TeachingHeavyTankDestinationPoint },
                InteractionSize = new Rect(0, 0, 200, 200)
            }));
            // The only CloseTutorialPanel in the heavy tank teaching; it ends the sequence opened
            // in step 1.
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_CloseTutorialPanel()));
        }

        /// <summary>
        /// Wraps CreateStep_5_1 in a new list holding one step.
        /// </summary>
        private List<NavigationStepModel> CreateStepsForTeaching_HeavyTankBuilding()
        {
            var steps = new List<NavigationStepModel>();
            CreateStep_5_1(ref steps);
            return steps;
        }
        /// <summary>
        /// Opens the panel, dims everything except the main UI, points an arrow at Rotation 135,
        /// shows centered text, waits for a tap on the main UI and then loads the base management
        /// scene.
        /// </summary>
        private void CreateStep_5_1(ref List<NavigationStepModel> steps)
        {
            var step = new NavigationStepModel(NavigationActionSource.Teaching)
            {
                ID = 1,
                TrackingName = "060_010_went_to_base"
            };
            steps.Add(step);
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_OpenTutorialPanel()));
            // Each MainUI target in this step is a separate NavigationActionTargetObject instance
            // with only Type set, so editing one does not affect the others.
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowDarkOverlay
            {
                TargetObject = new NavigationActionTargetObject
                {
                    Type = NavigationActionTargetObjectType.MainUI
                }
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowArrow
            {
                Rotation = 135f,
                TargetObject = new NavigationActionTargetObject
                {
                    Type = NavigationActionTargetObjectType.MainUI
                }
            }));
            // No WaitUntilActionIsFinished is set on this dialog, unlike most text dialogs that
            // precede a highlight in this class.
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowCharacterDialog
            {
                AdvisorPosition = NavigationActionAdvisorPosition.Center,
                TextID = "tutorialDialog_teaching_heavyTankBuilding_010"
            }));
            // The tap wait targets the main UI itself rather than the tutorial panel button.
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitForUserInteraction
            {
                UserInteractionType = NavigationUserInteractionType.TapButton,
                TargetObject = new NavigationActionTargetObject
                {
                    Type = NavigationActionTargetObjectType.MainUI
                }
            }));
            // LoadScene is added after the tap wait and receives an empty dictionary, not null, as
            // SceneParams.
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_LoadScene
            {
                Scene = SceneEnum.BaseManagement,
                SceneParams = new Dictionary<string, object>()
            }));
        }

        /// <summary>
        /// Four steps, IDs 1 to 4: wait until no dialog is open, select an empty slot, pick a
        /// building in the selection dialog, then confirm instant build and set flag 1. Tracking
        /// names run from 060_020 to 060_050.
        /// </summary>
        private List<NavigationStepModel> CreateStepsForTeaching_HeavyTankBuilding_2()
        {
            var steps = new List<NavigationStepModel>();
            CreateStep_6_1(ref steps);
            CreateStep_6_2(ref steps);
            CreateStep_6_3(ref steps);
            CreateStep_6_4(ref steps);
            return steps;
        }
        /// <summary>
        /// The step's only action waits for the game event named NoDialogLeftOpen, so step 2's
        /// highlight is added only after that wait in the list.
        /// </summary>
        private void CreateStep_6_1(ref List<NavigationStepModel> steps)
        {
            var step = new NavigationStepModel(NavigationActionSource.Teaching)
            {
                ID = 1,
                TrackingName = "060_020_all_dialogs_closed"
            };
            steps.Add(step);
            // No tutorial panel is opened in this step; step 2 opens it.
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitForGameEvent
            {
                GameEventType = NavigationGameEventType.NoDialogLeftOpen
            }));
        }
        /// <summary>
        /// Opens the panel, shows text, moves the camera to a slot named "EmptyUnitSlot",
        /// highlights it and waits for SelectSlot, then re-dims and hides the arrow.
        /// </summary>
        private void CreateStep_6_2(ref List<NavigationStepModel> steps)
        {
            var step = new NavigationStepModel(NavigationActionSource.Teaching)
            {
                ID = 2,
                TrackingName = "060_030_building_selection_opened"
            };
            steps.Add(step);
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_OpenTutorialPanel()));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowCharacterDialog
            {
                AdvisorPosition = NavigationActionAdvisorPosition.Bottom,
                TextID = "tutorialDialog_teaching_heavyTankBuilding_030"
            }));

            // Shared by the camera focus, the overlay, the arrow and the SelectSlot wait, so all
            // four use the same slot name.
            var targetSlot = new NavigationActionTargetObject
            {
                Type = NavigationActionTargetObjectType.BaseManagementSlot,
                Name = "EmptyUnitSlot"
            };
            // The camera focus has no WaitUntilActionIsFinished set, so it keeps its default.
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_FocusCamera
            {
                TargetObject = targetSlot
            }));
            // Here the overlay and the wait below both use 337 by 322, unlike the battle spawn
            // steps, where the wait area is 200 by 200.
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowDarkOverlay
            {
                TargetObject = targetSlot,
                InteractionSize = new Rect(0, 0, 337, 322)
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowArrow
            {
                Rotation = 135f,
                TargetObject = targetSlot
            }));
            // SelectSlot is the awaited interaction for base slots.
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitForUserInteraction
            {
                UserInteractionType = NavigationUserInteractionType.SelectSlot,
                TargetObject = targetSlot,
                InteractionSize = new Rect(0, 0, 337, 322)
            }));
            // After the selection, an untargeted overlay with WaitUntilActionIsFinished true
            // precedes HideArrow, the same closing pattern as the upgrade teaching's first step.
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowDarkOverlay
            {
                WaitUntilActionIsFinished = true
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_HideArrow()));
        }
        /// <summary>
        /// Waits for the BuildingSelectionDialogShown event, then highlights and points at one
        /// entry of the building selection dialog with text, and waits for the tap.
        /// </summary>
        private void CreateStep_6_3(ref List<NavigationStepModel> steps)
        {
            var step = new NavigationStepModel(NavigationActionSource.Teaching)
            {
                ID = 3,
                TrackingName = "060_040_heavy_tank_building_selected"
            };
            steps.Add(step);
            // This event wait comes before every action in this step that targets
            // BuildingSelectionDialog.
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitForGameEvent
            {
                GameEventType = NavigationGameEventType.BuildingSelectionDialogShown
            }));

            // ID 105008001 selects the dialog entry that the overlay, arrow and tap wait all point
            // at.
            var targetContinueButton = new NavigationActionTargetObject
            {
                Type = NavigationActionTargetObjectType.BuildingSelectionDialog,
                ID = 105008001
            };
            // WaitUntilActionIsFinished true on this overlay; the arrow and text follow it.
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowDarkOverlay
            {
                TargetObject = targetContinueButton,
                WaitUntilActionIsFinished = true
            }));
            // The arrow uses Rotation 225, the only value of that kind in this teaching's steps.
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowArrow
            {
                Rotation = 225f,
                TargetObject = targetContinueButton
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowCharacterDialog
            {
                AdvisorPosition = NavigationActionAdvisorPosition.Bottom,
                TextID = "tutorialDialog_teaching_heavyTankBuilding_040",
                WaitUntilActionIsFinished = true
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitForUserInteraction
            {
                UserInteractionType = NavigationUserInteractionType.TapButton,
                TargetObject = targetContinueButton
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowDarkOverlay
            {
                WaitUntilActionIsFinished = true
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_HideArrow()));
        }
        /// <summary>
        /// Shows centered text, pauses 0.5, highlights "ButtonInstantBuild" in
        /// ConstructionConfirmationDialog and waits for its tap. It then hides the arrow, clears
        /// and closes the panel, and sets flag 1.
        /// </summary>
        private void CreateStep_6_4(ref List<NavigationStepModel> steps)
        {
            var step = new NavigationStepModel(NavigationActionSource.Teaching)
            {
                ID = 4,
                TrackingName = "060_050_heavy_tank_building_built"
            };
            steps.Add(step);

            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowCharacterDialog
            {
                AdvisorPosition = NavigationActionAdvisorPosition.Center,
                TextID = "tutorialDialog_teaching_heavyTankBuilding_050",
                WaitUntilActionIsFinished = true
            }));
            // A 0.5 pause separates the text from the highlight.
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitingTime
            {
                Time = 0.5f
            }));

            // Shared by the overlay, the arrow at Rotation 45 and the tap wait.
            var instantBuildButtonIdentifier = new NavigationActionTargetObject
            {
                Type = NavigationActionTargetObjectType.ConstructionConfirmationDialog,
                Name = "ButtonInstantBuild"
            };
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowDarkOverlay
            {
                TargetObject = instantBuildButtonIdentifier
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowArrow
            {
                Rotation = 45f,
                TargetObject = instantBuildButtonIdentifier
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitForUserInteraction
            {
                UserInteractionType = NavigationUserInteractionType.TapButton,
                TargetObject = instantBuildButtonIdentifier
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_HideArrow()));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_HideAllFromTutorialPanel()));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_CloseTutorialPanel()));
            // SetFlag is the last action of this step. The four SetFlag values in this class (1,
            // 2, 4, 8) are distinct powers of two; HeavyTankBuilding_3 sets 2.
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_SetFlag
            {
                Flags = 1
            }));
        }

        /// <summary>
        /// Wraps CreateStep_7_1 in a new list holding one step.
        /// </summary>
        private List<NavigationStepModel> CreateStepsForTeaching_HeavyTankBuilding_3()
        {
            var steps = new List<NavigationStepModel>();
            CreateStep_7_1(ref steps);
            return steps;
        }
        /// <summary>
        /// Opens the panel, pauses 0.5, then highlights "ButtonInstantFinish" in
        /// ConstructionBusyDialog with an arrow at Rotation 90 and waits for its tap. It then hides
        /// the arrow, closes the panel and sets flag 2.
        /// </summary>
        private void CreateStep_7_1(ref List<NavigationStepModel> steps)
        {
            var step = new NavigationStepModel(NavigationActionSource.Teaching)
            {
                ID = 1,
                TrackingName = "060_060_current_construction_instant_complete_optional"
            };
            steps.Add(step);

            // Targets the busy dialog's instant finish button, not the confirmation dialog used in
            // CreateStep_6_4.
            var instantFinishButtonIdentifier = new NavigationActionTargetObject
            {
                Type = NavigationActionTargetObjectType.ConstructionBusyDialog,
                Name = "ButtonInstantFinish"
            };
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_OpenTutorialPanel()));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitingTime
            {
                Time = 0.5f
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowDarkOverlay
            {
                TargetObject = instantFinishButtonIdentifier
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowArrow
            {
                Rotation = 90f,
                TargetObject = instantFinishButtonIdentifier
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitForUserInteraction
            {
                UserInteractionType = NavigationUserInteractionType.TapButton,
                TargetObject = instantFinishButtonIdentifier
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_HideArrow()));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_CloseTutorialPanel()));
            // Flag value 2 here, against 1 in CreateStep_6_4.
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_SetFlag
            {
                Flags = 2
            }));
        }

        /// <summary>
        /// Wraps CreateStep_8_1 in a new list holding one step.
        /// </summary>
        private List<NavigationStepModel> CreateStepsForTeaching_HeavyTankBuilding_4()
        {
            var steps = new List<NavigationStepModel>();
            CreateStep_8_1(ref steps);
            return steps;
        }
        /// <summary>
        /// Opens its own panel, shows centered text with WaitUntilActionIsFinished true, and points
        /// at "ButtonInstantBuild" with Rotation 0. It then waits for the tap, hides the arrow and
        /// closes the panel. Unlike CreateStep_6_4, it adds no pause, no HideAllFromTutorialPanel
        /// and no SetFlag.
        /// </summary>
        private void CreateStep_8_1(ref List<NavigationStepModel> steps)
        {
            var step = new NavigationStepModel(NavigationActionSource.Teaching)
            {
                ID = 1,
                TrackingName = "060_070_heavy_tank_building_built_optional"
            };
            steps.Add(step);

            var instantBuildButtonIdentifier = new NavigationActionTargetObject
            {
                Type = NavigationActionTargetObjectType.ConstructionConfirmationDialog,
                Name = "ButtonInstantBuild"
            };
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_OpenTutorialPanel()));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowCharacterDialog
            {
                AdvisorPosition = NavigationActionAdvisorPosition.Center,
                TextID = "tutorialDialog_teaching_heavyTankBuilding_070",
                WaitUntilActionIsFinished = true
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowDarkOverlay
            {
                TargetObject = instantBuildButtonIdentifier
            }));
            // Rotation 0 here; CreateStep_6_4 uses 45 for the same button.
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowArrow
            {
                Rotation = 0f,
                TargetObject = instantBuildButtonIdentifier
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitForUserInteraction
            {
                UserInteractionType = NavigationUserInteractionType.TapButton,
                TargetObject = instantBuildButtonIdentifier
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_HideArrow()));
            // The step ends with CloseTutorialPanel and sets no flag.
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_CloseTutorialPanel()));
        }

        /// <summary>
        /// Five steps, IDs 1 to 5: select the air strike tool, choose its target point, execute it,
        /// re-center the camera on a unit, then explain support points. Tracking names run from
        /// 050_010 to 050_050.
        /// </summary>
        private List<NavigationStepModel> CreateStepsForTeaching_AirStrike()
        {
            var steps = new List<NavigationStepModel>();
            CreateStep_4_1(ref steps);
            CreateStep_4_2(ref steps);
            CreateStep_4_3(ref steps);
            CreateStep_4_4(ref steps);
            CreateStep_4_5(ref steps);
            return steps;
        }
        /// <summary>
        /// Moves the camera to the air strike center cell, opens the panel, shows centered advisor
        /// text and pauses 0.4. It then highlights a support tool panel entry with a 200 by 200
        /// area and waits for its tap, then hides the arrow and pauses 0.2.
        /// </summary>
        private void CreateStep_4_1(ref List<NavigationStepModel> steps)
        {
            var step = new NavigationStepModel(NavigationActionSource.Teaching)
            {
                ID = 1,
                TrackingName = "050_010_teaching_air_strike_selected"
            };
            steps.Add(step);

            var targetCell = new NavigationActionTargetObject
            {
                Type = NavigationActionTargetObjectType.AirStrikeCenterCell
            };
            // The camera focus comes first, with WaitUntilActionIsFinished false, and the tutorial
            // panel opens after it.
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_FocusCamera
            {
                TargetObject = targetCell,
                WaitUntilActionIsFinished = false
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_OpenTutorialPanel()));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowCharacterDialog
            {
                AdvisorPosition = NavigationActionAdvisorPosition.Center,
                WaitUntilActionIsFinished = true
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowAdvisorMessage
            {
                TextIDs = new List<string>() {"tutorialDialog_teaching_sagaMapChapter1Level3_010"}
            }));
            // A 0.4 pause between the advisor text and the highlight.
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitingTime
            {
                Time = 0.4f
            }));
            // SupportToolsPanel entry with ID 108000001, shared by the overlay, the arrow at
            // Rotation 0 and the tap wait.
            var targetUIPanelToBlock = new NavigationActionTargetObject
            {
                Type = NavigationActionTargetObjectType.SupportToolsPanel,
                ID = 108000001
            };
            // The overlay cutout here is 200 by 200, the size the battle steps use for input
            // areas.
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowDarkOverlay
            {
                TargetObject = targetUIPanelToBlock,
                InteractionSize = new Rect(0, 0, 200, 200)
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowArrow
            {
                Rotation = 0f,
                TargetObject = targetUIPanelToBlock
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitForUserInteraction
            {
                UserInteractionType = NavigationUserInteractionType.TapButton,
                TargetObject = targetUIPanelToBlock
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_HideArrow()));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitingTime
            {
                Time = 0.2f
            }));
        }
        /// <summary>
        /// Shows text, highlights the SupportToolTargetPoint with a 337 by 322 overlay and matching
        /// input area, waits for SelectSupportToolTarget, then hides the arrow and pauses 0.2.
        /// </summary>
        private void CreateStep_4_2(ref List<NavigationStepModel> steps)
        {
            var step = new NavigationStepModel(NavigationActionSource.Teaching)
            {
                ID = 2,
                TrackingName = "050_020_air_strike_targeted"
            };
            steps.Add(step);
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowCharacterDialog
            {
                AdvisorPosition = NavigationActionAdvisorPosition.Bottom,
                TextID = "tutorialDialog_teaching_sagaMapChapter1Level3_020",
                WaitUntilActionIsFinished = true
            }));

            // Only Type is set, so the target is the support tool target point itself.
            var supportToolTargetPoint = new NavigationActionTargetObject
            {
                Type = NavigationActionTargetObjectType.SupportToolTargetPoint
            };
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowDarkOverlay
            {
                TargetObject = supportToolTargetPoint,
                InteractionSize = new Rect(0, 0, 337, 322)
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowArrow
            {
                Rotation = 45f,
                TargetObject = supportToolTargetPoint
            }));
            // SelectSupportToolTarget, with the same 337 by 322 input area as the overlay.
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitForUserInteraction
            {
                UserInteractionType = NavigationUserInteractionType.SelectSupportToolTarget,
                TargetObject = supportToolTargetPoint,
                InteractionSize = new Rect(0, 0, 337, 322)
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_HideArrow()));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitingTime
            {
                Time = 0.2f
            }));
        }
        /// <summary>
        /// Shows text, then waits for ExecuteSupportToolTarget on the target point. Afterwards it
        /// explicitly hides the character dialog, the arrow and the overlay, and pauses 4.2.
        /// </summary>
        private void CreateStep_4_3(ref List<NavigationStepModel> steps)
        {
            var step = new NavigationStepModel(NavigationActionSource.Teaching)
            {
                ID = 3,
                TrackingName = "050_030_air_strike_executed"
            };
            steps.Add(step);
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowCharacterDialog
            {
                AdvisorPosition = NavigationActionAdvisorPosition.Bottom,
                TextID = "tutorialDialog_teaching_sagaMapChapter1Level3_030",
                WaitUntilActionIsFinished = true
            }));

            var supportToolTargetPoint = new NavigationActionTargetObject
            {
                Type = NavigationActionTargetObjectType.SupportToolTargetPoint,
            };
            // The cutout is 674 by 644, exactly twice 337 by 322 in each dimension, while the wait
            // below keeps the 337 by 322 input area. The visible highlight is four times the area
            // that accepts input.
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowDarkOverlay
            {
                TargetObject = supportToolTargetPoint,
                InteractionSize = new Rect(0, 0, 674, 644)
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowArrow
            {
                Rotation = 45f,
                TargetObject = supportToolTargetPoint
            }));
            // ExecuteSupportToolTarget is awaited on the same target point as step 2's selection.
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitForUserInteraction
            {
                UserInteractionType = NavigationUserInteractionType.ExecuteSupportToolTarget,
                TargetObject = supportToolTargetPoint,
                InteractionSize = new Rect(0, 0, 337, 322)
            }));

            // These three hide actions are added right after the execute wait. HideDarkOverlay
            // appears nowhere else in this class, and HideCharacterDialog appears only here and in
            // the antagonist teaching.
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_HideCharacterDialog()));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_HideArrow()));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_HideDarkOverlay()));

            // 4.2 is the longest WaitingTime in this class, added after the strike is executed and
            // the dialog, arrow and overlay have been hidden.
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitingTime
            {
                Time = 4.2f
            }));
        }
        /// <summary>
        /// One action only: a camera focus on a Unit target with no ID or Name set.
        /// </summary>
        private void CreateStep_4_4(ref List<NavigationStepModel> steps)
        {
            var step = new NavigationStepModel(NavigationActionSource.Teaching)
            {
                ID = 4,
                TrackingName = "050_040_camera_centered"
            };
            steps.Add(step);
            // Only Type is set; this target carries no ID or Name.
            var unit = new NavigationActionTargetObject
            {
                Type = NavigationActionTargetObjectType.Unit
            };
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_FocusCamera
            {
                TargetObject = unit,
            }));
        }
        /// <summary>
        /// Shows centered advisor text, spotlights the support tools panel with ID 0 and a 200 by
        /// 200 cutout, waits for the tutorial panel's "Button", then closes the panel.
        /// </summary>
        private void CreateStep_4_5(ref List<NavigationStepModel> steps)
        {
            var step = new NavigationStepModel(NavigationActionSource.Teaching)
            {
                ID = 5,
                TrackingName = "050_050_support_points_explained"
            };
            steps.Add(step);

            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowCharacterDialog
            {
                AdvisorPosition = NavigationActionAdvisorPosition.Center,
                WaitUntilActionIsFinished = true
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowAdvisorMessage
            {
                TextIDs = new List<string>() {"tutorialDialog_teaching_sagaMapChapter1Level3_040"}
            }));
            // ID 0 here, while step 1 targets the panel entry with ID 108000001.
            var targetUIPanelToBlock = new NavigationActionTargetObject
            {
                Type = NavigationActionTargetObjectType.SupportToolsPanel,
                ID = 0
            };
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowDarkOverlay
            {
                TargetObject = targetUIPanelToBlock,
                InteractionSize = new Rect(0, 0, 200, 200)
            }));
            // The tap wait targets the tutorial panel's own button, not the highlighted support
            // tools panel, so the highlight only draws attention.
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitForUserInteraction
            {
                UserInteractionType = NavigationUserInteractionType.TapButton,
                TargetObject = new NavigationActionTargetObject
                {
                    Type = NavigationActionTargetObjectType.TutorialPanel,
                    Name = "Button"
                }
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_CloseTutorialPanel()));
        }

        /// <summary>
        /// Wraps CreateStep_3_1 in a new list holding one step.
        /// </summary>
        private List<NavigationStepModel> CreateStepsForTeaching_StealthTowers()
        {
            var steps = new List<NavigationStepModel>();
            CreateStep_3_1(ref steps);
            return steps;
        }
        /// <summary>
        /// Opens the panel, dims the screen with no target, shows advisor text, waits for the
        /// tutorial panel's "Button" and closes the panel; no game object is highlighted.
        /// </summary>
        private void CreateStep_3_1(ref List<NavigationStepModel> steps)
        {
            var step = new NavigationStepModel(NavigationActionSource.Teaching)
            {
                ID = 1,
                TrackingName = "070_010_stealth_towers_information_confirmed"
            };
            steps.Add(step);
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_OpenTutorialPanel()));
            // An untargeted overlay with WaitUntilActionIsFinished false, the same setting used
            // before the untargeted dialogs in the upgrade and antagonist steps.
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowDarkOverlay
            {
                WaitUntilActionIsFinished = false
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowCharacterDialog
            {
                AdvisorPosition = NavigationActionAdvisorPosition.Bottom,
                WaitUntilActionIsFinished = true
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowAdvisorMessage
            {
                TextIDs = new List<string>() {"tutorialDialog_teaching_stealthTowers_010"}
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitForUserInteraction
            {
                UserInteractionType = NavigationUserInteractionType.TapButton,
                TargetObject = new NavigationActionTargetObject
                {
                    Type = NavigationActionTargetObjectType.TutorialPanel,
                    Name = "Button"
                }
            }));

            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_CloseTutorialPanel()));
        }

        /// <summary>
        /// Three steps, IDs 1 to 3: explain full storage on the resources panel, move the camera to
        /// a resource building, then explain the storage upgrade on its slot. Tracking names run
        /// from 110_010 to 110_030.
        /// </summary>
        private List<NavigationStepModel> CreateStepsForTeaching_ResourceStorageFull()
        {
            var steps = new List<NavigationStepModel>();
            CreateStep_16_1(ref steps);
            CreateStep_16_2(ref steps);
            CreateStep_16_3(ref steps);
            return steps;
        }
        /// <summary>
        /// Opens the panel, shows text, dims around the resources panel with a 300 by 100 cutout
        /// and waits for the panel button. The panel is closed again at the end of this same step.
        /// </summary>
        private void CreateStep_16_1(ref List<NavigationStepModel> steps)
        {
            var step = new NavigationStepModel(NavigationActionSource.Teaching)
            {
                ID = 1,
                TrackingName = "110_010_storage_full_information_confirmed"
            };
            steps.Add(step);
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_OpenTutorialPanel()));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowCharacterDialog
            {
                AdvisorPosition = NavigationActionAdvisorPosition.Bottom,
                WaitUntilActionIsFinished = true,
                TextID = "tutorialDialog_teaching_resourceStorage_010"
            }));
            // 300 by 100 is used only here; it is the only non-square cutout other than 337 by 322
            // and 674 by 644.
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowDarkOverlay
            {
                TargetObject = new NavigationActionTargetObject()
                {
                    Type = NavigationActionTargetObjectType.ResourcesPanel
                },
                InteractionSize = new Rect(0, 0, 300, 100)
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitForUserInteraction
            {
                UserInteractionType = NavigationUserInteractionType.TapButton,
                TargetObject = new NavigationActionTargetObject
                {
                    Type = NavigationActionTargetObjectType.TutorialPanel,
                    Name = "Button"
                }
            }));

            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_CloseTutorialPanel()));
        }

        /// <summary>
        /// No tutorial panel actions; the step's only action moves the camera, with
        /// WaitUntilActionIsFinished true.
        /// </summary>
        private void CreateStep_16_2(ref List<NavigationStepModel> steps)
        {
            var step = new NavigationStepModel(NavigationActionSource.Teaching)
            {
                ID = 2,
                TrackingName = "110_020_camera_centered"
            };
            steps.Add(step);
            // The target is a BaseManagementBuilding addressed by the Name
            // "SelectedResourceBuilding", not by an ID.
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_FocusCamera
            {
                TargetObject = new NavigationActionTargetObject
                {
                    Type = NavigationActionTargetObjectType.BaseManagementBuilding,
                    Name = "SelectedResourceBuilding"
                },
                WaitUntilActionIsFinished = true
            }));
        }

        /// <summary>
        /// Re-opens the panel closed at the end of step 1. It shows text, dims around the slot
        /// named "SelectedResourceBuilding", waits for the panel button and closes the panel.
        /// </summary>
        private void CreateStep_16_3(ref List<NavigationStepModel> steps)
        {
            var step = new NavigationStepModel(NavigationActionSource.Teaching)
            {
                ID = 3,
                TrackingName = "110_030_upgrade_storage_information_confirmed"
            };
            steps.Add(step);
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_OpenTutorialPanel()));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowCharacterDialog
            {
                AdvisorPosition = NavigationActionAdvisorPosition.Bottom,
                WaitUntilActionIsFinished = true,
                TextID = "tutorialDialog_teaching_resourceStorage_030"
            }));
            // Uses Type BaseManagementSlot with the same Name that step 2 gives a
            // BaseManagementBuilding target.
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowDarkOverlay
            {
                TargetObject = new NavigationActionTargetObject()
                {
                    Type = NavigationActionTargetObjectType.BaseManagementSlot,
                    Name = "SelectedResourceBuilding"
                },
                InteractionSize = new Rect(0, 0, 337, 322)
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitForUserInteraction
            {
                UserInteractionType = NavigationUserInteractionType.TapButton,
                TargetObject = new NavigationActionTargetObject
                {
                    Type = NavigationActionTargetObjectType.TutorialPanel,
                    Name = "Button"
                }
            }));

            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_CloseTutorialPanel()));
        }

        /// <summary>
        /// Seven steps, IDs 1 to 7, at fixed anti-air teaching spawn and destination points. The
        /// panel is opened only in step 1 and closed only in step 7. Tracking names run from
        /// 100_010 to 100_070.
        /// </summary>
        private List<NavigationStepModel> CreateStepsForTeaching_AntiAirTower()
        {
            var steps = new List<NavigationStepModel>();
            CreateStep_15_1(ref steps);
            CreateStep_15_2(ref steps);
            CreateStep_15_3(ref steps);
            CreateStep_15_4(ref steps);
            CreateStep_15_5(ref steps);
            CreateStep_15_6(ref steps);
            CreateStep_15_7(ref steps);
            return steps;
        }
        /// <summary>
        /// Marks the battle for reset on restart, opens the panel and pauses 0.5. It then focuses
        /// the camera on TeachingAirTowerSpawnPoint1, shows text, waits for a spawn there, clears
        /// the panel and pauses 1.
        /// </summary>
        private void CreateStep_15_1(ref List<NavigationStepModel> steps)
        {
            var step = new NavigationStepModel(NavigationActionSource.Teaching)
            {
                ID = 1,
                TrackingName = "100_010_tank_spawned"
            };
            steps.Add(step);

            // The same leading reset action as in the heavy tank teaching's first step.
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_SetBattleShouldResetIfRestart()));

            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_OpenTutorialPanel()));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitingTime
            {
                Time = 0.5f
            }));
            // Unlike the heavy tank's first step, the camera is moved to the spawn point before
            // any overlay, with WaitUntilActionIsFinished true.
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_FocusCamera
            {
                TargetObject = new NavigationActionTargetObject() { Type = NavigationActionTargetObjectType.TeachingAirTowerSpawnPoint1 },
                WaitUntilActionIsFinished = true
            }));
            // An untargeted overlay first; the targeted overlay for spawn point 1 is added after
            // the advisor text.
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowDarkOverlay
            {
                WaitUntilActionIsFinished = false
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowCharacterDialog
            {
                AdvisorPosition = NavigationActionAdvisorPosition.Center,
                WaitUntilActionIsFinished = true
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowAdvisorMessage
            {
                TextIDs = new List<string>() {"tutorialDialog_teaching_antiAir_110"}
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowDarkOverlay
            {
                TargetObject = new NavigationActionTargetObject() { Type = NavigationActionTargetObjectType.TeachingAirTowerSpawnPoint1 },
                InteractionSize = new Rect(0, 0, 337, 322)
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowArrow
            {
                Rotation = 45f,
                TargetObject = new NavigationActionTargetObject() { Type = NavigationActionTargetObjectType.TeachingAirTowerSpawnPoint1 }
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitForUserInteraction
            {
                UserInteractionType = NavigationUserInteractionType.SpawnUnit,
                TargetObject = new NavigationActionTargetObject() { Type = NavigationActionTargetObjectType.TeachingAirTowerSpawnPoint1 },
                InteractionSize = new Rect(0, 0, 200, 200)
            }));

            // inputManager is not locked anymore
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_HideAllFromTutorialPanel()));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitingTime
            {
                Time = 1f
            }));
        }

        /// <summary>
        /// Moves the camera to TeachingAirTowerDestinationPoint, shows text, waits for
        /// SelectEnemyTarget there, clears the panel and pauses 1.
        /// </summary>
        private void CreateStep_15_2(ref List<NavigationStepModel> steps)
        {
            var step = new NavigationStepModel(NavigationActionSource.Teaching)
            {
                ID = 2,
                TrackingName = "100_020_land_tower_selected"
            };
            steps.Add(step);
            // This camera focus sets no WaitUntilActionIsFinished, unlike the one in step 1.
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_FocusCamera
            {
                TargetObject = new NavigationActionTargetObject() { Type = NavigationActionTargetObjectType.TeachingAirTowerDestinationPoint }
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowCharacterDialog
            {
                AdvisorPosition = NavigationActionAdvisorPosition.Bottom,
                WaitUntilActionIsFinished = true
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowAdvisorMessage
            {
                TextIDs = new List<string>() {"tutorialDialog_teaching_antiAir_120"}
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowDarkOverlay
            {
                TargetObject = new NavigationActionTargetObject() { Type = NavigationActionTargetObjectType.TeachingAirTowerDestinationPoint },
                InteractionSize = new Rect(0, 0, 337, 322)
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowArrow
            {
                Rotation = 45f,
                TargetObject = new NavigationActionTargetObject() { Type = NavigationActionTargetObjectType.TeachingAirTowerDestinationPoint }
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitForUserInteraction
            {
                UserInteractionType = NavigationUserInteractionType.SelectEnemyTarget,
                TargetObject = new NavigationActionTargetObject() { Type = NavigationActionTargetObjectType.TeachingAirTowerDestinationPoint },
                InteractionSize = new Rect(0, 0, 200, 200)
            }));

            // inputManager is not locked anymore
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_HideAllFromTutorialPanel()));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitingTime
            {
                Time = 1f
            }));
        }

        /// <summary>
        /// Moves the camera back to spawn point 1, shows text with the advisor Up, then highlights
        /// a unit panel entry, waits for its tap, clears the panel and pauses 0.2.
        /// </summary>
        private void CreateStep_15_3(ref List<NavigationStepModel> steps)
        {
            var step = new NavigationStepModel(NavigationActionSource.Teaching)
            {
                ID = 3,
                TrackingName = "100_030_heli_selected"
            };
            steps.Add(step);
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_FocusCamera
            {
                TargetObject = new NavigationActionTargetObject() { Type = NavigationActionTargetObjectType.TeachingAirTowerSpawnPoint1 },
                WaitUntilActionIsFinished = true
            }));
            // AdvisorPosition Up is used only here and in step 6 of this teaching.
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowCharacterDialog
            {
                AdvisorPosition = NavigationActionAdvisorPosition.Up,
                WaitUntilActionIsFinished = true
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowAdvisorMessage
            {
                TextIDs = new List<string>() {"tutorialDialog_teaching_antiAir_130"}
            }));
            // Shared by the overlay, the arrow at Rotation 135 and the tap wait; 102000003 selects
            // the unit panel entry.
            var targetUnitUIPanel = new NavigationActionTargetObject
            {
                Type = NavigationActionTargetObjectType.UnitPanel,
                ID = 102000003
            };
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowDarkOverlay
            {
                TargetObject = targetUnitUIPanel
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowArrow
            {
                Rotation = 135f,
                TargetObject = targetUnitUIPanel
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitForUserInteraction
            {
                UserInteractionType = NavigationUserInteractionType.TapButton,
                TargetObject = targetUnitUIPanel
            }));

            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_HideAllFromTutorialPanel()));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitingTime
            {
                Time = 0.2f
            }));
        }

        /// <summary>
        /// Centered text, then a SpawnUnit wait at TeachingAirTowerSpawnPoint2 with the usual 337
        /// by 322 overlay and 200 by 200 input area, then the panel is cleared and the step pauses
        /// 1.
        /// </summary>
        private void CreateStep_15_4(ref List<NavigationStepModel> steps)
        {
            var step = new NavigationStepModel(NavigationActionSource.Teaching)
            {
                ID = 4,
                TrackingName = "100_040_heli_spawned"
            };
            steps.Add(step);

            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowCharacterDialog
            {
                AdvisorPosition = NavigationActionAdvisorPosition.Center,
                WaitUntilActionIsFinished = true
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowAdvisorMessage
            {
                TextIDs = new List<string>() {"tutorialDialog_teaching_antiAir_140"}
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowDarkOverlay
            {
                TargetObject = new NavigationActionTargetObject() { Type = NavigationActionTargetObjectType.TeachingAirTowerSpawnPoint2 },
                InteractionSize = new Rect(0, 0, 337, 322)
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowArrow
            {
                Rotation = 45f,
                TargetObject = new NavigationActionTargetObject() { Type = NavigationActionTargetObjectType.TeachingAirTowerSpawnPoint2 }
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitForUserInteraction
            {
                UserInteractionType = NavigationUserInteractionType.SpawnUnit,
                TargetObject = new NavigationActionTargetObject() { Type = NavigationActionTargetObjectType.TeachingAirTowerSpawnPoint2 },
                InteractionSize = new Rect(0, 0, 200, 200)
            }));

            // inputManager is not locked anymore
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_HideAllFromTutorialPanel()));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitingTime
            {
                Time = 1f
            }));
        }

        /// <summary>
        /// Moves the camera to the destination point again and waits for SelectEnemyTarget there,
        /// as in step 2.
        /// </summary>
        private void CreateStep_15_5(ref List<NavigationStepModel> steps)
        {
            var step = new NavigationStepModel(NavigationActionSource.Teaching)
            {
                ID = 5,
                TrackingName = "100_050_land_tower_targeted"
            };
            steps.Add(step);

            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_FocusCamera
            {
                TargetObject = new NavigationActionTargetObject() { Type = NavigationActionTargetObjectType.TeachingAirTowerDestinationPoint }
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowCharacterDialog
            {
                AdvisorPosition = NavigationActionAdvisorPosition.Bottom,
                WaitUntilActionIsFinished = true
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowAdvisorMessage
            {
                TextIDs = new List<string>() {"tutorialDialog_teaching_antiAir_150"}
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowDarkOverlay
            {
                TargetObject = new NavigationActionTargetObject() { Type = NavigationActionTargetObjectType.TeachingAirTowerDestinationPoint },
                InteractionSize = new Rect(0, 0, 337, 322)
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowArrow
            {
                Rotation = 45f,
                TargetObject = new NavigationActionTargetObject() { Type = NavigationActionTargetObjectType.TeachingAirTowerDestinationPoint }
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitForUserInteraction
            {
                UserInteractionType = NavigationUserInteractionType.SelectEnemyTarget,
                TargetObject = new NavigationActionTargetObject() { Type = NavigationActionTargetObjectType.TeachingAirTowerDestinationPoint },
                InteractionSize = new Rect(0, 0, 200, 200)
            }));

            // This step ends with HideArrow and a 0.2 pause, where step 2 ends with
            // HideAllFromTutorialPanel and a pause of 1.
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_HideArrow()));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitingTime
            {
                Time = 0.2f
            }));
        }

        /// <summary>
        /// Shows text with the advisor Up, adds an arrow and a MoveUnit wait on the destination
        /// point with no overlay, clears the panel, then waits for the EnemyTargetDestroyed event
        /// and pauses 2.5.
        /// </summary>
        private void CreateStep_15_6(ref List<NavigationStepModel> steps)
        {
            var step = new NavigationStepModel(NavigationActionSource.Teaching)
            {
                ID = 6,
                TrackingName = "100_060_land_tower_attack_confirmed"
            };
            steps.Add(step);
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowCharacterDialog
            {
                AdvisorPosition = NavigationActionAdvisorPosition.Up,
                WaitUntilActionIsFinished = true
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowAdvisorMessage
            {
                TextIDs = new List<string>() {"tutorialDialog_teaching_antiAir_160"}
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowArrow
            {
                Rotation = 45f,
                TargetObject = new NavigationActionTargetObject() { Type = NavigationActionTargetObjectType.TeachingAirTowerDestinationPoint }
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitForUserInteraction
            {
                UserInteractionType = NavigationUserInteractionType.MoveUnit,
                TargetObject = new NavigationActionTargetObject() { Type = NavigationActionTargetObjectType.TeachingAirTowerDestinationPoint },
                InteractionSize = new Rect(0, 0, 200, 200)
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_HideAllFromTutorialPanel()));
            // Added after HideAllFromTutorialPanel, so the panel is cleared while this step waits
            // on the game event named EnemyTargetDestroyed.
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitForGameEvent
            {
                GameEventType = NavigationGameEventType.EnemyTargetDestroyed
            }));
            // 2.5 is the second longest delay in this class, after the 4.2 in the air strike
            // teaching.
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitingTime()
            {
                Time = 2.5f
            }));
        }

        /// <summary>
        /// Centered text, then a spotlight, an arrow and a tap wait on a unit panel entry, then the
        /// panel is closed.
        /// </summary>
        private void CreateStep_15_7(ref List<NavigationStepModel> steps)
        {
            var step = new NavigationStepModel(NavigationActionSource.Teaching)
            {
                ID = 7,
                TrackingName = "100_070_tank_selected"
            };
            steps.Add(step);

            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowCharacterDialog
            {
                AdvisorPosition = NavigationActionAdvisorPosition.Center,
                WaitUntilActionIsFinished = true
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowAdvisorMessage
            {
                TextIDs = new List<string>() {"tutorialDialog_teaching_antiAir_170"}
            }));

            // ID 102000001 selects the unit panel entry, different from the 102000003 used in step
            // 3.
            var targetUIPanelToBlock = new NavigationActionTargetObject
            {
                Type = NavigationActionTargetObjectType.UnitPanel,
                ID = 102000001
            };

            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowDarkOverlay
            {
                TargetObject = targetUIPanelToBlock
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowArrow
            {
                Rotation = 135f,
                TargetObject = targetUIPanelToBlock
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitForUserInteraction
            {
                UserInteractionType = NavigationUserInteractionType.TapButton,
                TargetObject = targetUIPanelToBlock
            }));

            // The only CloseTutorialPanel in this teaching; it ends the sequence opened in step 1.
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_CloseTutorialPanel
            {
            }));
        }

        /// <summary>
        /// Two steps with IDs 1 and 3: focus on a target HQ with text, then focus on a boss tower
        /// with text. Both use CharacterType 1 for the speaker.
        /// </summary>
        private List<NavigationStepModel> CreateStepsForTeaching_Antagonist()
        {
            var steps = new List<NavigationStepModel>();

            CreateStep_Antagonist_1(ref steps);
            CreateStep_Antagonist_3(ref steps);

            return steps;
        }
        /// <summary>
        /// Builds all actions first and adds the step to the list as the last statement; most other
        /// helpers add the step right after creating it.
        /// </summary>
        private void CreateStep_Antagonist_1(ref List<NavigationStepModel> steps)
        {
            var step = new NavigationStepModel(NavigationActionSource.Teaching)
            {
                ID              = 1,
                TrackingName    = "120_010_teaching_antagonist_info_confirmed"
            };
            // Opens the panel and pauses 0.5 before the camera moves.
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_OpenTutorialPanel ()));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitingTime { Time = 0.5f }));
            // A TargetHQ target with the fixed ID 115001010, focused with
            // WaitUntilActionIsFinished true.
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_FocusCamera
                                                                {
                                                                    TargetObject = new NavigationActionTargetObject()
                                                                                   {
                                                                                       Type    = NavigationActionTargetObjectType.TargetHQ,
                                                                                       ID      = 115001010
                                                                                   },
                                                                                   WaitUntilActionIsFinished = true
                                                                }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowDarkOverlay { WaitUntilActionIsFinished = false }));
            // CharacterType is set only in the two antagonist dialogs in this class; every other
            // ShowCharacterDialog leaves it at its default.
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowCharacterDialog
                                                                {
                                                                    AdvisorPosition     = NavigationActionAdvisorPosition.Bottom,
                                                                    TextID              = "tutorialDialog_teaching_antagonist_010",
                                                                    CharacterType       = 1
                                                                }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitForUserInteraction
                                                                {
                                                                    UserInteractionType = NavigationUserInteractionType.TapButton,
                                                                    TargetObject        = new NavigationActionTargetObject
                                                                                          {
                                                                                              Type    = NavigationActionTargetObjectType.TutorialPanel,
                                                                                              Name    = "Button"
                                                                                          }
                                                                }));

            // The dialog is hidden but the tutorial panel is left open; step 3 adds no
            // OpenTutorialPanel and closes the panel at its end.
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_HideCharacterDialog()));
            steps.Add(step);
        }

        /// <summary>
        /// Focuses on a boss tower, dims, shows text with CharacterType 1, waits for the panel
        /// button, closes the panel and then appends the step.
        /// </summary>
        private void CreateStep_Antagonist_3(ref List<NavigationStepModel> steps)
        {
            var step = new NavigationStepModel(NavigationActionSource.Teaching)
                       {
                           ID                   = 3,
                           TrackingName         = "120_030_teaching_antagonist_info_confirmed"
                       };

            // A TargetBossTower target with the fixed ID 104001009.
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_FocusCamera
            {
                TargetObject = new NavigationActionTargetObject()
                {
                    Type    = NavigationActionTargetObjectType.TargetBossTower,
                    ID      = 104001009
                },
                WaitUntilActionIsFinished = true
            }));

            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowDarkOverlay { WaitUntilActionIsFinished = false }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowCharacterDialog
            {
                AdvisorPosition = NavigationActionAdvisorPosition.Bottom,
                TextID = "tutorialDialog_teaching_antagonist_021",
                CharacterType = 1
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitForUserInteraction
            {
                UserInteractionType = NavigationUserInteractionType.TapButton,
                TargetObject        = new NavigationActionTargetObject
                {
                    Type    = NavigationActionTargetObjectType.TutorialPanel,
                    Name    = "Button"
                }
            }));

            // The only CloseTutorialPanel in this teaching, closing the panel opened at the start
            // of step 1.
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_CloseTutorialPanel()));
            steps.Add(step);
        }

        /// <summary>
        /// Three steps built inline: text on the tutorial panel, then two help dialog pages
        /// (PvPDefenseCover, then PvPDefenseGaps). Each help step waits for a CloseDialog on the
        /// help dialog before it ends.
        /// </summary>
        private List<NavigationStepModel> CreateStepsForTeaching_PvpDefense()
        {
            var steps = new List<NavigationStepModel>();
            // The first step opens the panel, shows text, waits for the panel button and closes
            // the panel, all within this step.
            var step_1 = new NavigationStepModel(NavigationActionSource.Teaching) {ID = 1, TrackingName = "150_010_defensemanagement_information_confirmed"};
            step_1.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_OpenTutorialPanel()));
            step_1.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowCharacterDialog
                                                                {
                                                                    AdvisorPosition     = NavigationActionAdvisorPosition.Bottom,
                                                                    TextID              = "tutorialDialog_teaching_defenseManagement_010"
                                                                }));
            step_1.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitForUserInteraction
                                                                {
                                                                    UserInteractionType = NavigationUserInteractionType.TapButton,
                                                                    TargetObject        = new NavigationActionTargetObject
                                                                    {
                                                                        Type    = NavigationActionTargetObjectType.TutorialPanel,
                                                                        Name    = "Button"
                                                                    }
                                                                }));
            step_1.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_CloseTutorialPanel()));
            steps.Add(step_1);

            // Opens the help dialog on its PvPDefenseCover page with the Teaching trigger.
            var step_2 = new NavigationStepModel(NavigationActionSource.Teaching) { ID = 1, TrackingName = "150_020_pvpDefenseCover_confirmed"};
            step_2.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_OpenDialog
                                                                  {
                                                                      DialogName = "HelpDialog",
                                                                      ScreenProperties = new HelpDialogPropertiesVO
                                                                      {
                                                                          IsTeaching    = true,
                                                                          ContentPage   = HelpDialogView.HelpDialogContent.PvPDefenseCover,
                                                                          HelpTrigger   = HelpDialogView.HelpTrigger.Teaching,
                                                                      }
                                                                  }));

            // CloseDialog on a HelpDialog target; a step of this kind ends when the player
            // dismisses the dialog rather than taps a button.
            step_2.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitForUserInteraction
                                                                  {
                                                                      UserInteractionType   = NavigationUserInteractionType.CloseDialog,
                                                                      TargetObject          = new NavigationActionTargetObject { Type = NavigationActionTargetObjectType.HelpDialog}
                                                                  }));
            steps.Add(step_2);

            // Same shape as the previous step but on the PvPDefenseGaps page, with its own
            // tracking name.
            var step_3 = new NavigationStepModel(NavigationActionSource.Teaching) { ID = 1, TrackingName = "150_030_pvpDefenseGaps_confirmed" };
            step_3.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_OpenDialog
                                                                  {
                                                                      DialogName = "HelpDialog",
                                                                      ScreenProperties = new HelpDialogPropertiesVO
                                                                      {
                                                                          IsTeaching    = true,
                                                                          ContentPage   = HelpDialogView.HelpDialogContent.PvPDefenseGaps,
                                                                          HelpTrigger   = HelpDialogView.HelpTrigger.Teaching,
                                                                      }
                                                                  }));

            step_3.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitForUserInteraction
                                                                  {
                                                                      UserInteractionType   = NavigationUserInteractionType.CloseDialog,
                                                                      TargetObject          = new NavigationActionTargetObject { Type = NavigationActionTargetObjectType.HelpDialog}
                                                                  }));
            steps.Add(step_3);
            return steps;
        }

        /// <summary>
        /// One step: an arrow at "MatchmakingButton" with Type None, a tap wait on it, then an
        /// arrow hide. The arrow and the wait are built with DisablesInputManager false.
        /// </summary>
        private List<NavigationStepModel> CreateStepsForTeaching_PvpMatchmakingButton()
        {
            var step = new NavigationStepModel(NavigationActionSource.Teaching)
                       {
                           ID = 1,
                           TrackingName = "130_010_matchmaking_interface_opened"
                       };
            // Shared by the arrow, the tap wait and the arrow hide.
            var targetUIPanelToBlock = new NavigationActionTargetObject
                                       {
                                           Type = NavigationActionTargetObjectType.None,
                                           Name = "MatchmakingButton"
                                       };
            // No Rotation is set on this arrow, so it keeps the default.
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowArrow
            {
                TargetObject = targetUIPanelToBlock,
                WaitUntilActionIsFinished = false
            }){DisablesInputManager = false});
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitForUserInteraction
            {
                UserInteractionType = NavigationUserInteractionType.TapButton,
                TargetObject = targetUIPanelToBlock,
                WaitUntilActionIsFinished = true
            }){DisablesInputManager = false});
            // The only HideArrow in this class that is given a TargetObject; all others are
            // constructed with no arguments.
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_HideArrow
            {
                TargetObject = targetUIPanelToBlock,
                WaitUntilActionIsFinished = false
            }));

            // Returns a new list built with a collection initializer holding just this step.
            return new List<NavigationStepModel>() { step };
        }

        /// <summary>
        /// One step: open the panel, show text, wait for the panel button, close the panel.
        /// </summary>
        private List<NavigationStepModel> CreateStepsForTeaching_PvpMatchmakingIntro()
        {
            var step = new NavigationStepModel(NavigationActionSource.Teaching)
                       {
                           ID = 1,
                           TrackingName = "140_010_matchmaking_information_confirmed"
                       };
            // The text dialog sets no WaitUntilActionIsFinished; the button wait that follows
            // holds the step until the player confirms.
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_OpenTutorialPanel()));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowCharacterDialog
                                                                {
                                                                    AdvisorPosition = NavigationActionAdvisorPosition.Bottom,
                                                                    TextID = "tutorialDialog_teaching_matchmakingPart2_010"
                                                                }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitForUserInteraction
                                                                {
                                                                    UserInteractionType   = NavigationUserInteractionType.TapButton,
                                                                    TargetObject          = new NavigationActionTargetObject
                                                                                            {
                                                                                                 Type    = NavigationActionTargetObjectType.TutorialPanel,
                                                                                                 Name    = "Button"
                                                                                            }
                                                                }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_CloseTutorialPanel()));
            return new List<NavigationStepModel>() {step};
        }

        /// <summary>
        /// One step whose only action opens the help dialog on the PvPTowers page with the Teaching
        /// trigger; no close wait follows.
        /// </summary>
        private List<NavigationStepModel> CreateStepsForTeachign_FirstPvpBattle()
        {
            var steps = new List<NavigationStepModel>();

            var step_3 = new NavigationStepModel(NavigationActionSource.Teaching)
                         {
                             ID              = 1,
                             TrackingName    = "160_010_pvpTowers_confirmed"
                         };
            steps.Add(step_3);
            // The same help dialog call shape as the tower ranges teaching, on a different content
            // page.
            step_3.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_OpenDialog
                                                                  {
                                                                      DialogName = "HelpDialog",
                                                                      ScreenProperties = new HelpDialogPropertiesVO
                                                                      {
                                                                          IsTeaching    = true,
                                                                          ContentPage   = HelpDialogView.HelpDialogContent.PvPTowers,
                                                                          HelpTrigger   = HelpDialogView.HelpTrigger.Teaching,
                                                                      }
                                                                  }));
            return steps;
        }

        /// <summary>
        /// Opens the help dialog on TowerTypeAir with the TeachingStage4 trigger, adds
        /// CancelCurrentAction, then waits for the player to close the dialog.
        /// </summary>
        private List<NavigationStepModel> CreateStepsForTeaching_AirDamagePrediction_Stage4()
        {
            var step = new NavigationStepModel(NavigationActionSource.Teaching)
            {
                ID = 1,
                TrackingName = "180_010_level4_towerTypeAir_confirmed"
            };
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_OpenDialog
            {
                DialogName = "HelpDialog",
                ScreenProperties = new HelpDialogPropertiesVO
                {
                    IsTeaching    = true,
                    ContentPage   = HelpDialogView.HelpDialogContent.TowerTypeAir,
                    HelpTrigger   = HelpDialogView.HelpTrigger.TeachingStage4
                }
            }));
            // CancelCurrentAction sits between the dialog request and the close wait; the same
            // order is used in all ten damage prediction builders.
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_CancelCurrentAction()));
            // CloseDialog on the HelpDialog target ends the step once the dialog is dismissed.
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitForUserInteraction()
            {
                UserInteractionType = NavigationUserInteractionType.CloseDialog,
                TargetObject = new NavigationActionTargetObject { Type = NavigationActionTargetObjectType.HelpDialog }
            }));
            return new List<NavigationStepModel>() { step };
        }

        /// <summary>
        /// Same shape as the stage 4 air builder, with the TeachingStage5 trigger and its own
        /// tracking name.
        /// </summary>
        private List<NavigationStepModel> CreateStepsForTeaching_AirDamagePrediction_Stage5()
        {
            var step = new NavigationStepModel(NavigationActionSource.Teaching)
            {
                ID = 1,
                TrackingName = "180_010_level5_towerTypeAir_confirmed"
            };
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_OpenDialog
            {
                DialogName = "HelpDialog",
                ScreenProperties = new HelpDialogPropertiesVO
                {
                    IsTeaching    = true,
                    ContentPage   = HelpDialogView.HelpDialogContent.TowerTypeAir,
                    HelpTrigger   = HelpDialogView.HelpTrigger.TeachingStage5
                }
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_CancelCurrentAction()));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitForUserInteraction()
            {
                UserInteractionType = NavigationUserInteractionType.CloseDialog,
                TargetObject = new NavigationActionTargetObject { Type = NavigationActionTargetObjectType.HelpDialog }
            }));

            return new List<NavigationStepModel>() { step };
        }

        /// <summary>
        /// Same shape as the stage 4 air builder, with the TeachingStage7 trigger.
        /// </summary>
        private List<NavigationStepModel> CreateStepsForTeaching_AirDamagePrediction_Stage7()
        {
            var step = new NavigationStepModel(NavigationActionSource.Teaching)
            {
                ID = 1,
                TrackingName = "180_010_level7_towerTypeAir_confirmed"
            };
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_OpenDialog
            {
                DialogName = "HelpDialog",
                ScreenProperties = new HelpDialogPropertiesVO
                {
                    IsTeaching    = true,
                    ContentPage   = HelpDialogView.HelpDialogContent.TowerTypeAir,
                    HelpTrigger   = HelpDialogView.HelpTrigger.TeachingStage7
                }
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_CancelCurrentAction()));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitForUserInteraction()
            {
                UserInteractionType = NavigationUserInteractionType.CloseDialog,
                TargetObject = new NavigationActionTargetObject { Type = NavigationActionTargetObjectType.HelpDialog }
            }));

            return new List<NavigationStepModel>() { step };
        }

        /// <summary>
        /// Same shape as the stage 4 air builder, with the TeachingStage8 trigger.
        /// </summary>
        private List<NavigationStepModel> CreateStepsForTeaching_AirDamagePrediction_Stage8()
        {
            var step = new NavigationStepModel(NavigationActionSource.Teaching)
            {
                ID = 1,
                TrackingName = "180_010_level8_towerTypeAir_confirmed"
            };
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_OpenDialog
            {
                DialogName = "HelpDialog",
                ScreenProperties = new HelpDialogPropertiesVO
                {
                    IsTeaching    = true,
                    ContentPage   = HelpDialogView.HelpDialogContent.TowerTypeAir,
                    HelpTrigger   = HelpDialogView.HelpTrigger.TeachingStage8
                }
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_CancelCurrentAction()));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitForUserInteraction()
            {
                UserInteractionType = NavigationUserInteractionType.CloseDialog,
                TargetObject = new NavigationActionTargetObject { Type = NavigationActionTargetObjectType.HelpDialog }
            }));

            return new List<NavigationStepModel>() { step };
        }

        /// <summary>
        /// Same shape as the stage 4 air builder, with the TeachingStage10 trigger.
        /// </summary>
        private List<NavigationStepModel> CreateStepsForTeaching_AirDamagePrediction_Stage10()
        {
            var step = new NavigationStepModel(NavigationActionSource.Teaching)
            {
                ID = 1,
                TrackingName = "180_010_level10_towerTypeAir_confirmed"
            };
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_OpenDialog
            {
                DialogName = "HelpDialog",
                ScreenProperties = new HelpDialogPropertiesVO
                {
                    IsTeaching    = true,
                    ContentPage   = HelpDialogView.HelpDialogContent.TowerTypeAir,
                    HelpTrigger   = HelpDialogView.HelpTrigger.TeachingStage10
                }
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_CancelCurrentAction()));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitForUserInteraction()
            {
                UserInteractionType = NavigationUserInteractionType.CloseDialog,
                TargetObject = new NavigationActionTargetObject { Type = NavigationActionTargetObjectType.HelpDialog }
            }));

            return new List<NavigationStepModel>() { step };
        }

        /// <summary>
        /// Ground variant of the stage 4 builder: the content page is TowerTypeGround and the
        /// tracking name says towerTypeGround. The trigger, the CancelCurrentAction and the close
        /// wait are the same.
        /// </summary>
        private List<NavigationStepModel> CreateStepsForTeaching_GroundDamagePrediction_Stage4()
        {
            var step = new NavigationStepModel(NavigationActionSource.Teaching)
            {
                ID = 1,
                TrackingName = "180_010_level4_towerTypeGround_confirmed"
            };
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_OpenDialog
            {
                DialogName = "HelpDialog",
                ScreenProperties = new HelpDialogPropertiesVO
                {
                    IsTeaching    = true,
                    ContentPage   = HelpDialogView.HelpDialogContent.TowerTypeGround,
                    HelpTrigger   = HelpDialogView.HelpTrigger.TeachingStage4
                }
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_CancelCurrentAction()));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitForUserInteraction()
            {
                UserInteractionType = NavigationUserInteractionType.CloseDialog,
                TargetObject = new NavigationActionTargetObject { Type = NavigationActionTargetObjectType.HelpDialog }
            }));

            return new List<NavigationStepModel>() { step };
        }

        /// <summary>
        /// Ground variant with the TeachingStage5 trigger.
        /// </summary>
        private List<NavigationStepModel> CreateStepsForTeaching_GroundDamagePrediction_Stage5()
        {
            var step = new NavigationStepModel(NavigationActionSource.Teaching)
            {
                ID = 1,
                TrackingName = "180_010_level5_towerTypeGround_confirmed"
            };
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_OpenDialog
            {
                DialogName = "HelpDialog",
                ScreenProperties = new HelpDialogPropertiesVO
                {
                    IsTeaching    = true,
                    ContentPage   = HelpDialogView.HelpDialogContent.TowerTypeGround,
                    HelpTrigger   = HelpDialogView.HelpTrigger.TeachingStage5
                }
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_CancelCurrentAction()));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitForUserInteraction()
            {
                UserInteractionType = NavigationUserInteractionType.CloseDialog,
                TargetObject = new NavigationActionTargetObject { Type = NavigationActionTargetObjectType.HelpDialog }
            }));

            return new List<NavigationStepModel>() { step };
        }

        /// <summary>
        /// Ground variant with the TeachingStage7 trigger.
        /// </summary>
        private List<NavigationStepModel> CreateStepsForTeaching_GroundDamagePrediction_Stage7()
        {
            var step = new NavigationStepModel(NavigationActionSource.Teaching)
            {
                ID = 1,
                TrackingName = "180_010_level7_towerTypeGround_confirmed"
            };
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_OpenDialog
            {
                DialogName = "HelpDialog",
                ScreenProperties = new HelpDialogPropertiesVO
                {
                    IsTeaching    = true,
                    ContentPage   = HelpDialogView.HelpDialogContent.TowerTypeGround,
                    HelpTrigger   = HelpDialogView.HelpTrigger.TeachingStage7
                }
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_CancelCurrentAction()));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitForUserInteraction()
            {
                UserInteractionType = NavigationUserInteractionType.CloseDialog,
                TargetObject = new NavigationActionTargetObject { Type = NavigationActionTargetObjectType.HelpDialog }
            }));

            return new List<NavigationStepModel>() { step };
        }

        /// <summary>
        /// Ground variant with the TeachingStage8 trigger.
        /// </summary>
        private List<NavigationStepModel> CreateStepsForTeaching_GroundDamagePrediction_Stage8()
        {
            var step = new NavigationStepModel(NavigationActionSource.Teaching)
            {
                ID = 1,
                TrackingName = "180_010_level8_towerTypeGround_confirmed"
            };
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_OpenDialog
            {
                DialogName = "HelpDialog",
                ScreenProperties = new HelpDialogPropertiesVO
                {
                    IsTeaching    = true,
                    ContentPage   = HelpDialogView.HelpDialogContent.TowerTypeGround,
                    HelpTrigger   = HelpDialogView.HelpTrigger.TeachingStage8
                }
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_CancelCurrentAction()));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitForUserInteraction()
            {
                UserInteractionType = NavigationUserInteractionType.CloseDialog,
                TargetObject = new NavigationActionTargetObject { Type = NavigationActionTargetObjectType.HelpDialog }
            }));

            return new List<NavigationStepModel>() { step };
        }

        /// <summary>
        /// Ground variant with the TeachingStage10 trigger; like every damage prediction builder,
        /// it returns a new one-step list.
        /// </summary>
        private List<NavigationStepModel> CreateStepsForTeaching_GroundDamagePrediction_Stage10()
        {
            var step = new NavigationStepModel(NavigationActionSource.Teaching)
            {
                ID = 1,
                TrackingName = "180_010_level10_towerTypeGround_confirmed"
            };
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_OpenDialog
            {
                DialogName = "HelpDialog",
                ScreenProperties = new HelpDialogPropertiesVO
                {
                    IsTeaching    = true,
                    ContentPage   = HelpDialogView.HelpDialogContent.TowerTypeGround,
                    HelpTrigger   = HelpDialogView.HelpTrigger.TeachingStage10
                }
            }));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_CancelCurrentAction()));
            step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitForUserInteraction()
            {
                UserInteractionType = NavigationUserInteractionType.CloseDialog,
                TargetObject = new NavigationActionTargetObject { Type = NavigationActionTargetObjectType.HelpDialog }
            }));

            return new List<NavigationStepModel>() { step };
        }
    }
}
