/*
 * Builds the whole tutorial as in-memory data. LoadChapters returns eleven TutorialChapterModel
 * objects, each made by a BuildChapter method that sets an ID, a name and a starting scene and
 * then calls CreateStep methods in a fixed order. Each CreateStep method creates one
 * NavigationStepModel, adds it to the chapter's Steps and then appends NavigationActionModel
 * entries to its ActionsToPerform list, so an action's position in the list is the order its Add
 * call is written. Only the first chapter reads the injected BalancingModel, to fill its battle
 * scene parameters. The two slot-id constants tie the construction, upgrade and instant-finish
 * steps to the same base slots.
 */
using System.Collections.Generic;using UnityEngine;using com.elroria.actionRTS.contexts.main.enums;using com.elroria.actionRTS.tutorial.model;using com.elroria.gameEntity.model;using com.elroria.actionRTS.balancing.gen.vos;using com.elroria.actionRTS.balancing.gen;using com.elroria.actionRTS.contexts.gameplay.enums;using com.elroria.actionRTS.navigation.model.param;using com.elroria.actionRTS.navigation.enums;namespace com.elroria.actionRTS.tutorial.controller.utils
{
	/// <summary>
	/// Implements ITutorialLoader with no stored state besides the injected balancing model. All
	/// chapter content is written directly in code, so changing the tutorial means editing these
	/// methods rather than data files.
	/// </summary>
	public class HardCodedTutorialLoader : ITutorialLoader
	{
		#region FIELDS

		/// <summary>
		/// Base slot used by the construction step (ID 16) and its instant-finish step (ID 19).
		/// Both steps target this one slot, so changing the value moves both.
		/// </summary>
		private const int SteelProductionSlotId = 120000002;
		/// <summary>
		/// Base slot shared by the upgrade step (ID 22) and the instant-finish upgrade step (ID
		/// 24). Both open this slot's context menu and focus the camera on it.
		/// </summary>
		private const int FuelProductionSlotId = 120000001;

		#endregion

		#region INJECTS

		/// <summary>
		/// Filled by injection and read only in BuildChapter_1. If it is still null when
		/// LoadChapters runs, the first chapter's map lookup throws a NullReferenceException and no
		/// chapter list is returned.
		/// </summary>
		[Inject]
		public BalancingModel BalancingModel { get; set; }

		#endregion

		#region PUBLIC METHODS

		/// <summary>
		/// Creates a new list with new chapter and step objects on every call, so two calls share
		/// no models. Chapters come back in the order they are added, with IDs 1, 3, 4, 5, 6, 7, 8,
		/// 9, 10, 11 and 12. No chapter has ID 2, and the method suffixes (4_A, 4_B and so on) do
		/// not match the IDs those methods assign.
		/// </summary>
		public List<TutorialChapterModel> LoadChapters()
		{
			List<TutorialChapterModel> chapters = new List<TutorialChapterModel>();

			// This is the only chapter that starts in the Gameplay scene and the only one that
			// fills SceneParameters. Every chapter built after it starts in BaseManagement.
			chapters.Add(BuildChapter_1());

			// Chapter 3 holds a single step and is the first BaseManagement chapter.
			chapters.Add(BuildChapter_3());

			// Each A/B pair splits one topic into two chapters. Each B chapter (IDs 5, 7 and 9)
			// contains the instant-finish step, the only kind of step that sets
			// SkippedTrackingName.
			chapters.Add(BuildChapter_4_A());
			chapters.Add(BuildChapter_4_B());

			// Construction (ID 6) and its instant finish (ID 7) both use SteelProductionSlotId.
			chapters.Add(BuildChapter_5_A());
			chapters.Add(BuildChapter_5_B());

			// Upgrade (ID 8) and its instant finish (ID 9) both use FuelProductionSlotId. The C
			// chapter (ID 10) then handles the quest reward.
			chapters.Add(BuildChapter_6_A());
			chapters.Add(BuildChapter_6_B());
			chapters.Add(BuildChapter_6_C());

			// Chapter 12, added last, is the only chapter with IsFinalChapter set.
			chapters.Add(BuildChapter_7_A());
			chapters.Add(BuildChapter_7_B());

			// Always holds eleven entries. None is null, because each builder returns the chapter
			// it has just created.
			return chapters;
		}

		#endregion

		#region PRIVATE METHODS

		/// <summary>
		/// Builds chapter 1, the battle chapter. It reads the level setup from balancing data into
		/// SceneParameters and then adds seventeen steps: spawning a unit, moving it, attacking two
		/// towers and then the headquarters, and collecting the victory reward.
		/// </summary>
		private TutorialChapterModel BuildChapter_1()
		{
		   TutorialChapterModel chapter = new TutorialChapterModel();

			// The ID is assigned before any step is built because CreateStep_8 copies chapter.ID
			// into its TutorialChapterFinished action. If the step calls ran first, that action
			// would carry whatever ID the chapter held at that moment.
			chapter.ID = 1;
			// Names in this file are plain strings. Nothing in this class reads them back.
			chapter.Name = "Welcome & Combat";
			chapter.SceneToStart = SceneEnum.Gameplay;

		   // Looks up balancing items matching the id mask 100000015 and uses only the first
		   // result. If the list is empty, the indexing below throws, so the balancing data must
		   // hold at least one matching node, and that node must hold at least one difficulty
		   // entry.
		   List<ISagamaplevelItemNodeVO> mapNodes = this.BalancingModel.GetItemsByIdMask<ISagamaplevelItemNodeVO>(100000015);
		   // Only the first difficulty of the first node is used. Its MapId and Type supply the
		   // map and difficulty parameters below.
		   ISagamapleveldifficultyItemNodeVO mapLevel = mapNodes[0].Difficultys[0];

		   // SceneParameters keys are plain strings, so a misspelt key is not caught at compile
		   // time. The level id is the node's own Id, not the difficulty's.
		   chapter.SceneParameters["SAGAMAP_LEVEL_ID"] = mapNodes[0].Id;
		   // The battle type is fixed to Pve here rather than read from balancing.
		   chapter.SceneParameters["BATTLE_TYPE"] = BattleType.Pve;
		   chapter.SceneParameters["MAP_ID"] = mapLevel.MapId;
		   // The difficulty parameter is not hard-coded. It comes from passing the difficulty
		   // entry's Type through BalancingNamesConverter.
		   chapter.SceneParameters["BATTLE_DIFFICULTY"] = BalancingNamesConverter.GetSagaMapDifficultyTypeForString(mapLevel.Type);
		   // HIDE_UI is set true for the battle scene. Step 2 later adds ShowUI, HideGUIElements
		   // and UpdateUI actions that state which buttons to hide.
		   chapter.SceneParameters["HIDE_UI"] = true;
            // The allowed unit amount is copied from the same first node that supplies the level
            // id.
            chapter.SceneParameters["ALLOWED_UNIT_AMOUNT"] = mapNodes[0].AllowedUnitAmount;

		   // Steps are added in call order, which is not ID order. CreateStep_1_2 adds the step
		   // with ID 28 second, between IDs 1 and 2. The middle number of its tracking name
		   // (010_011) does follow list order.
		   CreateStep_1(chapter);
		   CreateStep_1_2(chapter);
		   CreateStep_2(chapter);
		   CreateStep_3(chapter);
		   CreateStep_4(chapter);
		   CreateStep_5(chapter);
		   CreateStep_6(chapter);
		   CreateStep_7(chapter);
		   // The calls from here on take IDs 8 to 16. IDs 11 to 16 are also used by steps in
		   // chapters 3 to 6, so a step ID is unique only within its chapter.
		   CreateStep_7_1(chapter);
		   CreateStep_7_2(chapter);
		   CreateStep_7_3(chapter);
		   CreateStep_7_4(chapter);
		   CreateStep_7_5(chapter);
		   CreateStep_7_6(chapter);
		   CreateStep_7_7(chapter);
		   CreateStep_7_8(chapter);
		   // The last step of the chapter waits for the victory dialog, reports chapter 1 finished
		   // and turns the action camera off again.
		   CreateStep_8(chapter);

		   return chapter;
		}

		/// <summary>
		/// Opens the tutorial panel, focuses the camera on the TargetHQ object, turns on the action
		/// camera, shows the first dialog and waits for a tap on the panel element named Button.
		/// The step is added to chapter.Steps before its actions are filled in; this works because
		/// the list holds the same object that is then changed.
		/// </summary>
		private void CreateStep_1(TutorialChapterModel chapter)
		{
			NavigationStepModel step = new NavigationStepModel(NavigationActionSource.Tutorial);

			step.ID = 1;
			step.TrackingName = "010_010_first_tap_done";

			chapter.Steps.Add(step);

			// The panel is opened first because the arrow and the tap wait later in this step both
			// target its Button element.
			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_OpenTutorialPanel()));
			// This 0.5 wait leaves WaitUntilActionIsFinished unset, unlike the 0.1 wait further
			// down, which sets it true.
			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitingTime() { Time = 0.5f }));

			// Focuses on TargetHQ with WaitUntilActionIsFinished true. The same target type is
			// used again by the steps with IDs 13 to 15 for the final attack.
			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_FocusCamera()
			{
				TargetObject = new NavigationActionTargetObject() { Type = NavigationActionTargetObjectType.TargetHQ },
				WaitUntilActionIsFinished = true
			}
				));

			// A dark overlay with no TargetObject and WaitUntilActionIsFinished false. The same
			// untargeted overlay, with the flag set true, closes this step.
			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowDarkOverlay() { WaitUntilActionIsFinished = false }));

			// The only other SetActionCamera action is in CreateStep_8, and it sets IsEnabled
			// false.
			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_SetActionCamera(){
				IsEnabled = true, WaitUntilActionIsFinished = true
			}));

			// Text IDs are lookup keys. Their numbers rise with step order, for example
			// tutorial_011 here and tutorial_012 in the next step.
			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowCharacterDialog()
			{
				AdvisorPosition = NavigationActionAdvisorPosition.Bottom,
				TextID = "tutorialDialog_tutorial_011",
				WaitUntilActionIsFinished = true
			}));

			// A short 0.1 wait between the dialog and the arrow. It sets WaitUntilActionIsFinished
			// true.
			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitingTime()
			{
				Time = 0.1f,
				WaitUntilActionIsFinished = true
			}));

			// Rotation 0 here. All arrow rotations in this file are 0, 45, 135, 180, 225 or 315.
			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowArrow()
			{
				Rotation = 0.0f,
				TargetObject = new NavigationActionTargetObject()
				{
					Type = NavigationActionTargetObjectType.TutorialPanel,
					Name = "Button"
				}
			}));

			// The arrow, this tap wait and the panel target all name the same TutorialPanel
			// element, Button. Each one builds its own target object with equal values.
			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitForUserInteraction()
			{
				UserInteractionType = NavigationUserInteractionType.TapButton,
				TargetObject = new NavigationActionTargetObject()
				{
					Type = NavigationActionTargetObjectType.TutorialPanel,
					Name = "Button"
				}
			}));

			// HideArrow is added after the tap wait, so in the list the arrow is removed only
			// after the interaction entry.
			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_HideArrow()));
			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowDarkOverlay() { WaitUntilActionIsFinished = true }));
		}

		/// <summary>
		/// Listed second in the chapter although its ID is 28. It shows a dialog with CharacterType
		/// 1, the only dialog in this file that sets that field, points an arrow at the panel
		/// Button and waits for a tap.
		/// </summary>
		private void CreateStep_1_2(TutorialChapterModel chapter)
		{
		   NavigationStepModel step = new NavigationStepModel(NavigationActionSource.Tutorial);

		   step.ID = 28;
		   step.TrackingName = "010_011_antagonist_confirmed";

		   chapter.Steps.Add(step);

		   // CharacterType is set only here. All other ShowCharacterDialog entries leave it at its
		   // default.
		   step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowCharacterDialog()
		   {
			  AdvisorPosition = NavigationActionAdvisorPosition.Bottom,
			  TextID = "tutorialDialog_tutorial_012",
             CharacterType = 1,
              WaitUntilActionIsFinished = true
		   }));

		   // Rotation 180 here, against 0 in step 1, for the same Button target.
		   step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowArrow(){
			  Rotation = 180.0f,
			  TargetObject = new NavigationActionTargetObject() {
				 Type = NavigationActionTargetObjectType.TutorialPanel,
				 Name = "Button"
			  }
		   }));

		   step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitForUserInteraction() { 
			  UserInteractionType = NavigationUserInteractionType.TapButton,
			  TargetObject = new NavigationActionTargetObject()
			  {
				 Type = NavigationActionTargetObjectType.TutorialPanel,
				 Name = "Button"
			  }
		   }));

		   step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_HideArrow()));

		   // Unlike step 1, this step adds HideCharacterDialog after the tap and before the
		   // closing overlay.
		   step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_HideCharacterDialog()));

		   step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowDarkOverlay() { WaitUntilActionIsFinished = true }));
		}

		/// <summary>
		/// Moves the camera to the unit spawn point, brings up the battle UI with the retreat and
		/// cancel buttons hidden, and waits for a tap on the unit panel entry with ID 102000001.
		/// </summary>
		private void CreateStep_2(TutorialChapterModel chapter)
		{
			NavigationStepModel step = new NavigationStepModel(NavigationActionSource.Tutorial);

			step.ID = 2;
			step.TrackingName = "010_020_unit_selected";

			chapter.Steps.Add(step);

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_FocusCamera()
			{
				TargetObject = new NavigationActionTargetObject() { Type = NavigationActionTargetObjectType.UnitSpawnPoint },
				WaitUntilActionIsFinished = true
			}
				));

			// ShowUI, HideGUIElements and UpdateUI come after the camera focus and before the
			// dialog. HideFeedbackButton and HidePrimeTime are set true again by the first step of
			// each later chapter up to chapter 11, and set false only in step 27.
			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowUI() { HideRetreatButton = true, HideCancelButton = true }));
			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_HideGUIElements()));
			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_UpdateUI() { HideFeedbackButton = true, HidePrimeTime = true }));

			// Uses the Center advisor position. Steps 11, 12, 18, 20 and 23 do the same; every
			// other dialog uses Bottom.
			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowCharacterDialog()
			{
				AdvisorPosition = NavigationActionAdvisorPosition.Center,
				TextID = "tutorialDialog_tutorial_021",
				WaitUntilActionIsFinished = true
			}));

			// One target instance is shared by the overlay, the arrow and the tap wait below, so
			// changing its ID moves all three together.
			NavigationActionTargetObject unitTargetObject = new NavigationActionTargetObject()
			{
				Type = NavigationActionTargetObjectType.UnitPanel,
				ID = 102000001
			};

			// A 0.2 wait with WaitUntilActionIsFinished true, placed between the dialog and the
			// overlay on the unit entry.
			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitingTime()
			{
				Time = 0.2f,
				WaitUntilActionIsFinished = true
			}));

			// This targeted overlay replaces the untargeted one from the previous step and focuses
			// on the unit entry.
			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowDarkOverlay()
			{
				TargetObject = unitTargetObject
			}));

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowArrow()
			{
				Rotation = 135.0f,
				TargetObject = unitTargetObject
			}));

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitForUserInteraction()
			{
				UserInteractionType = NavigationUserInteractionType.TapButton,
				TargetObject = unitTargetObject
			}));

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_HideArrow()));
			// The trailing 0.2 wait leaves WaitUntilActionIsFinished unset. The overlay on the
			// unit entry is not removed in this step.
			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitingTime(){Time = 0.2f}));
		}

		/// <summary>
		/// Shows a dialog, focuses on the spawn point, overlays and points at it, and waits for the
		/// SpawnUnit interaction there.
		/// </summary>
		private void CreateStep_3(TutorialChapterModel chapter)
		{
			NavigationStepModel step = new NavigationStepModel(NavigationActionSource.Tutorial);

			step.ID = 3;
			step.TrackingName = "010_030_unit_spawned";

			chapter.Steps.Add(step);

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowCharacterDialog()
			{
				AdvisorPosition = NavigationActionAdvisorPosition.Bottom,
				TextID = "tutorialDialog_tutorial_030",
				WaitUntilActionIsFinished = true
			}));

			// One spawn-point target is shared by the camera, the overlay, the arrow and the
			// SpawnUnit wait.
			NavigationActionTargetObject spawnPoint = new NavigationActionTargetObject()
			{
				Type = NavigationActionTargetObjectType.UnitSpawnPoint
			};

			// Unlike step 2's focus on the same target type, this one leaves
			// WaitUntilActionIsFinished unset.
			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_FocusCamera()
			{
				TargetObject = spawnPoint
			}
				));

			// Rect(0, 0, 337, 322) sets only a size; x and y are zero. The SpawnUnit wait below
			// uses the same size, as does the slot selection in step 16.
			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowDarkOverlay()
			{
				TargetObject = spawnPoint,
				InteractionSize = new Rect(0, 0, 337, 322)
			}));

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowArrow()
			{
				Rotation = 45.0f,
				TargetObject = spawnPoint
			}));

			// Waits for SpawnUnit instead of a tap. The overlay from this step is not removed
			// here; step 4 adds HideDarkOverlay before showing its own overlay.
			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitForUserInteraction()
			{
				UserInteractionType = NavigationUserInteractionType.SpawnUnit,
				TargetObject = spawnPoint,
            InteractionSize = new Rect(0, 0, 337, 322)
			}));

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_HideArrow()));
		}

		/// <summary>
		/// Asks the player to choose the spawned unit's destination. The overlay frames both the
		/// unit and the destination, while the arrow, the highlight and the SelectUnitDestination
		/// wait target the destination point.
		/// </summary>
		private void CreateStep_4(TutorialChapterModel chapter)
		{
			NavigationStepModel step = new NavigationStepModel(NavigationActionSource.Tutorial);

			step.ID = 4;
			step.TrackingName = "010_040_movement_selected";

			chapter.Steps.Add(step);

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowCharacterDialog()
			{
				AdvisorPosition = NavigationActionAdvisorPosition.Bottom,
				TextID = "tutorialDialog_tutorial_040",
				WaitUntilActionIsFinished = true
			}));

			// Removes step 3's overlay before the new overlay around the spawned unit and
			// destination is added.
			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_HideDarkOverlay()));

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_FocusCamera()
			{
				TargetObject = new NavigationActionTargetObject() { Type = NavigationActionTargetObjectType.SpawnedUnitAndDestinationPoint }
			}));

			// The overlay is 573 by 1044, far larger than the 200 by 200 interaction area on the
			// destination point below.
			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowDarkOverlay()
			{
				TargetObject = new NavigationActionTargetObject() { Type = NavigationActionTargetObjectType.SpawnedUnitAndDestinationPoint },
				InteractionSize = new Rect(0, 0, 573, 1044),
			}));

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowArrow()
			{
				Rotation = 45.0f,
				TargetObject = new NavigationActionTargetObject() { Type = NavigationActionTargetObjectType.UnitDestinationPoint }
			}));

			// This Highlight is paired with the Unhighlight on the same target type that ends the
			// step.
			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_Highlight()
			{
				TargetObject = new NavigationActionTargetObject() { Type = NavigationActionTargetObjectType.UnitDestinationPoint }
			}));

			// SelectUnitDestination only chooses the point. Step 5 confirms the move with MoveUnit
			// on the same target type.
			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitForUserInteraction()
			{
				UserInteractionType = NavigationUserInteractionType.SelectUnitDestination,
				TargetObject = new NavigationActionTargetObject() { Type = NavigationActionTargetObjectType.UnitDestinationPoint },
				InteractionSize = new Rect(0, 0, 200, 200)
			}));

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_HideArrow()));
			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_Unhighlight()
			{
				TargetObject = new NavigationActionTargetObject() { Type = NavigationActionTargetObjectType.UnitDestinationPoint }
			}));
		}

		/// <summary>
		/// Confirms the move chosen in step 4 and then waits until the unit reaches the destination
		/// point before the attack steps begin.
		/// </summary>
		private void CreateStep_5(TutorialChapterModel chapter)
		{
			NavigationStepModel step = new NavigationStepModel(NavigationActionSource.Tutorial);

			step.ID = 5;
			step.TrackingName = "010_050_movement_confirmed";

			chapter.Steps.Add(step);

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowCharacterDialog()
			{
				AdvisorPosition = NavigationActionAdvisorPosition.Bottom,
				TextID = "tutorialDialog_tutorial_050",
				WaitUntilActionIsFinished = true
			}));

			// This arrow has no matching HideArrow in the step. HideAllFromTutorialPanel is added
			// after the MoveUnit wait.
			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowArrow()
			{
				Rotation = 45.0f,
				TargetObject = new NavigationActionTargetObject() { Type = NavigationActionTargetObjectType.UnitDestinationPoint }
			}));

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitForUserInteraction()
			{
				UserInteractionType = NavigationUserInteractionType.MoveUnit,
				TargetObject = new NavigationActionTargetObject() { Type = NavigationActionTargetObjectType.UnitDestinationPoint },
				InteractionSize = new Rect(0, 0, 200, 200)
			}));

			// The wait for the unit to arrive comes after HideAllFromTutorialPanel, so the
			// tutorial elements are removed while the unit moves.
			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_HideAllFromTutorialPanel()));

			// Last entry of the step: it waits for UnitReachDestinationPoint. Step 9 ends with the
			// same event.
			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitForGameEvent()
			{
				GameEventType = NavigationGameEventType.UnitReachDestinationPoint
			}));
		}

		/// <summary>
		/// Introduces attacking. It frames the unit and the target tower, then points at and
		/// highlights the tower until the player selects it with SelectEnemyTarget.
		/// </summary>
		private void CreateStep_6(TutorialChapterModel chapter)
		{
			NavigationStepModel step = new NavigationStepModel(NavigationActionSource.Tutorial);

			step.ID = 6;
			step.TrackingName = "010_060_attack_selected";

			chapter.Steps.Add(step);

			// The overlay is added before the dialog, with WaitUntilActionIsFinished false, and
			// covers 550 by 900 around the spawned unit and the tower.
			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowDarkOverlay()
			{
				TargetObject = new NavigationActionTargetObject() { Type = NavigationActionTargetObjectType.SpawnedUnitAndTargetTower },
				InteractionSize = new Rect(0, 0, 550, 900),
				WaitUntilActionIsFinished = false
			}));

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowCharacterDialog()
			{
				AdvisorPosition = NavigationActionAdvisorPosition.Bottom,
				TextID = "tutorialDialog_tutorial_060",
				WaitUntilActionIsFinished = true
			}));

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowArrow()
			{
				Rotation = 45.0f,
				TargetObject = new NavigationActionTargetObject() { Type = NavigationActionTargetObjectType.TargetTower }
			}));

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_Highlight()
			{
				TargetObject = new NavigationActionTargetObject() { Type = NavigationActionTargetObjectType.TargetTower }
			}));

			// SelectEnemyTarget chooses the tower. Step 7 confirms the attack with MoveUnit on the
			// same TargetTower type.
			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitForUserInteraction()
			{
				UserInteractionType = NavigationUserInteractionType.SelectEnemyTarget,
				TargetObject = new NavigationActionTargetObject() { Type = NavigationActionTargetObjectType.TargetTower },
				InteractionSize = new Rect(0, 0, 200, 200)
			}));

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_HideArrow()));
			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_Unhighlight()
			{
				TargetObject = new NavigationActionTargetObject() { Type = NavigationActionTargetObjectType.TargetTower }
			}));
		}

		/// <summary>
		/// Confirms the attack on the first tower and waits for its destruction before the second
		/// move.
		/// </summary>
		private void CreateStep_7(TutorialChapterModel chapter)
		{
			NavigationStepModel step = new NavigationStepModel(NavigationActionSource.Tutorial);

			step.ID = 7;
			step.TrackingName = "010_070_attack_confirmed";

			chapter.Steps.Add(step);

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowCharacterDialog()
			{
				AdvisorPosition = NavigationActionAdvisorPosition.Bottom,
				TextID = "tutorialDialog_tutorial_070",
				WaitUntilActionIsFinished = true
			}));

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowArrow()
			{
				Rotation = 45.0f,
				TargetObject = new NavigationActionTargetObject() { Type = NavigationActionTargetObjectType.TargetTower }
			}));

			// The confirming interaction type is MoveUnit, the same one used to confirm the move
			// in step 5, here aimed at TargetTower.
			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitForUserInteraction()
			{
				UserInteractionType = NavigationUserInteractionType.MoveUnit,
				TargetObject = new NavigationActionTargetObject() { Type = NavigationActionTargetObjectType.TargetTower },
				InteractionSize = new Rect(0, 0, 200, 200)
			}));

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_HideAllFromTutorialPanel()));
			// Waits for EnemyTargetDestroyed and then 2.5, the longest WaitingTime in this file.
			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitForGameEvent() { GameEventType = NavigationGameEventType.EnemyTargetDestroyed }));
		   step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitingTime() { Time = 2.5f }));
		}

		/// <summary>
		/// First half of the second move. It overlays, points at and highlights the second
		/// destination point and waits for SelectUnitDestination.
		/// </summary>
		private void CreateStep_7_1(TutorialChapterModel chapter)
		{
			NavigationStepModel step = new NavigationStepModel(NavigationActionSource.Tutorial);

			step.ID = 8;
			step.TrackingName = "010_071_move_around_tower_targeted";

			chapter.Steps.Add(step);

			// Despite the variable name, this target's type is SecondUnitDestinationPoint. It is
			// shared by the overlay, the arrow and the wait.
			NavigationActionTargetObject spawnPoint = new NavigationActionTargetObject()
			{
				Type = NavigationActionTargetObjectType.SecondUnitDestinationPoint
			};

			// A 673 by 1044 overlay with WaitUntilActionIsFinished false, added before the dialog.
			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowDarkOverlay()
			{
				TargetObject = spawnPoint,
				InteractionSize = new Rect(0, 0, 673, 1044),
				WaitUntilActionIsFinished = false
			}));

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowCharacterDialog()
			{
				AdvisorPosition = NavigationActionAdvisorPosition.Bottom,
				TextID = "tutorialDialog_tutorial_071",
				WaitUntilActionIsFinished = true
			}));

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowArrow()
			{
				Rotation = 45.0f,
				TargetObject = spawnPoint
			}));

			// This Highlight builds a new target object of the same type instead of reusing the
			// shared one. Step 9's Unhighlight on that type removes it.
			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_Highlight()
			{
				TargetObject = new NavigationActionTargetObject() { Type = NavigationActionTargetObjectType.SecondUnitDestinationPoint }
			}));

			// The step adds no HideArrow or Unhighlight. Both are left for step 9, which
			// unhighlights this target type and then adds HideAllFromTutorialPanel.
			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitForUserInteraction()
			{
				UserInteractionType = NavigationUserInteractionType.SelectUnitDestination,
				TargetObject = spawnPoint,
				InteractionSize = new Rect(0, 0, 200, 200)
			}));
		}

		/// <summary>
		/// Confirms the second move. It builds its own SecondUnitDestinationPoint target, adds no
		/// arrow of its own, waits for MoveUnit and then removes the highlight left by step 8.
		/// </summary>
		private void CreateStep_7_2(TutorialChapterModel chapter)
		{
			NavigationStepModel step = new NavigationStepModel(NavigationActionSource.Tutorial);

			step.ID = 9;
			step.TrackingName = "010_072_move_around_tower_confirmed";

			chapter.Steps.Add(step);

			NavigationActionTargetObject spawnPoint = new NavigationActionTargetObject()
			{
				Type = NavigationActionTargetObjectType.SecondUnitDestinationPoint
			};

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowCharacterDialog()
			{
				AdvisorPosition = NavigationActionAdvisorPosition.Bottom,
				TextID = "tutorialDialog_tutorial_072",
				WaitUntilActionIsFinished = true
			}));

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitForUserInteraction()
			{
				UserInteractionType = NavigationUserInteractionType.MoveUnit,
				TargetObject = spawnPoint,
				InteractionSize = new Rect(0, 0, 200, 200)
			}));

			// Unhighlight comes after the MoveUnit wait and before HideAllFromTutorialPanel.
			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_Unhighlight() { TargetObject = spawnPoint }));
			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_HideAllFromTutorialPanel()));
			// The step ends on the unit reaching the second destination, like step 5.
			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitForGameEvent() { GameEventType = NavigationGameEventType.UnitReachDestinationPoint }));
		}

		/// <summary>
		/// A camera-only step. It focuses on TargetHeavyTower and waits 0.4 with no user
		/// interaction, which gives the camera move its own tracking name.
		/// </summary>
		private void CreateStep_7_3(TutorialChapterModel chapter)
		{
			NavigationStepModel step = new NavigationStepModel(NavigationActionSource.Tutorial);

			step.ID = 10;
			step.TrackingName = "010_073_camera_moved_to_heavy_tower";

			chapter.Steps.Add(step);

			NavigationActionTargetObject towerTargetObject = new NavigationActionTargetObject()
			{
				Type = NavigationActionTargetObjectType.TargetHeavyTower
			};

			// Leaves WaitUntilActionIsFinished unset on the focus. The 0.4 wait follows directly.
			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_FocusCamera()
			{
				TargetObject = towerTargetObject
			}));

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitingTime()
			{
				Time = 0.4f
			}));
		}

		/// <summary>
		/// Same pattern as step 6, aimed at TargetHeavyTower. One shared target is used for the
		/// overlay, arrow, highlight, wait and unhighlight.
		/// </summary>
		private void CreateStep_7_4(TutorialChapterModel chapter)
		{
			NavigationStepModel step = new NavigationStepModel(NavigationActionSource.Tutorial);

			step.ID = 11;
			step.TrackingName = "010_074_heavy_tower_targeted";

			chapter.Steps.Add(step);

			NavigationActionTargetObject towerTargetObject = new NavigationActionTargetObject()
			{
				Type = NavigationActionTargetObjectType.TargetHeavyTower
			};

			// An 800 by 500 overlay with WaitUntilActionIsFinished false, added before the dialog.
			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowDarkOverlay()
			{
				TargetObject = towerTargetObject,
				InteractionSize = new Rect(0, 0, 800, 500),
				WaitUntilActionIsFinished = false
			}));

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowCharacterDialog()
			{
				AdvisorPosition = NavigationActionAdvisorPosition.Bottom,
				TextID = "tutorialDialog_tutorial_074",
				WaitUntilActionIsFinished = true
			}));

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowArrow()
			{
				Rotation = 45.0f,
				TargetObject = towerTargetObject
			}));

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_Highlight()
			{
				TargetObject = towerTargetObject
			}));

			// SelectEnemyTarget on the heavy tower with the usual 200 by 200 interaction area.
			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitForUserInteraction()
			{
				UserInteractionType = NavigationUserInteractionType.SelectEnemyTarget,
				TargetObject = towerTargetObject,
				InteractionSize = new Rect(0, 0, 200, 200)
			}));

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_HideArrow()));

			// Removes this step's own highlight, so no highlight carries into step 12.
			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_Unhighlight()
			{
				TargetObject = towerTargetObject
			}));
		}

		/// <summary>
		/// Confirms the heavy-tower attack with MoveUnit and waits for its destruction, as step 7
		/// does for the first tower.
		/// </summary>
		private void CreateStep_7_5(TutorialChapterModel chapter)
		{
			NavigationStepModel step = new NavigationStepModel(NavigationActionSource.Tutorial);

			step.ID = 12;
			step.TrackingName = "010_075_heavy_tower_attack_confirmed";

			chapter.Steps.Add(step);

			NavigationActionTargetObject towerTargetObject = new NavigationActionTargetObject()
			{
				Type = NavigationActionTargetObjectType.TargetHeavyTower
			};

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowCharacterDialog()
			{
				AdvisorPosition = NavigationActionAdvisorPosition.Bottom,
				TextID = "tutorialDialog_tutorial_075",
				WaitUntilActionIsFinished = true
			}));

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowArrow()
			{
				Rotation = 45.0f,
				TargetObject = towerTargetObject
			}));

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitForUserInteraction()
			{
				UserInteractionType = NavigationUserInteractionType.MoveUnit,
				TargetObject = towerTargetObject,
				InteractionSize = new Rect(0, 0, 200, 200)
			}));

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_HideAllFromTutorialPanel()));
			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitForGameEvent() { GameEventType = NavigationGameEventType.EnemyTargetDestroyed }));
			// The wait after destruction is 0.5 here, against 2.5 after the first tower.
			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitingTime() { Time = 0.5f }));
		}

		/// <summary>
		/// A camera-only step like step 10, moving to TargetHQ with a 0.2 wait. The variable is
		/// named towerTargetObject but its type is TargetHQ.
		/// </summary>
		private void CreateStep_7_6(TutorialChapterModel chapter)
		{
			NavigationStepModel step = new NavigationStepModel(NavigationActionSource.Tutorial);

			step.ID = 13;
			step.TrackingName = "010_076_camera_moved_to_pve_hq";

			chapter.Steps.Add(step);

			NavigationActionTargetObject towerTargetObject = new NavigationActionTargetObject()
			{
				Type = NavigationActionTargetObjectType.TargetHQ
			};

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_FocusCamera()
			{
				TargetObject = towerTargetObject
			}));

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitingTime()
			{
				Time = 0.2f
			}));
		}

		/// <summary>
		/// Asks the player to select the headquarters. It uses a 1000 by 1000 overlay and a 400 by
		/// 400 interaction area, the largest tap area in this file.
		/// </summary>
		private void CreateStep_7_7(TutorialChapterModel chapter)
		{
			NavigationStepModel step = new NavigationStepModel(NavigationActionSource.Tutorial);

			step.ID = 14;
			step.TrackingName = "010_077_headquarter_targeted";

			chapter.Steps.Add(step);

			NavigationActionTargetObject towerTargetObject = new NavigationActionTargetObject()
			{
				Type = NavigationActionTargetObjectType.TargetHQ
			};

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowDarkOverlay()
			{
				TargetObject = towerTargetObject,
				InteractionSize = new Rect(0, 0, 1000, 1000),
				WaitUntilActionIsFinished = false
			}));

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowCharacterDialog()
			{
				AdvisorPosition = NavigationActionAdvisorPosition.Bottom,
				TextID = "tutorialDialog_tutorial_077",
				WaitUntilActionIsFinished = true
			}));

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowArrow()
			{
				Rotation = 45.0f,
				TargetObject = towerTargetObject
			}));

			// The interaction area here is twice the width and height of the 200 by 200 used for
			// the towers.
			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitForUserInteraction()
			{
				UserInteractionType = NavigationUserInteractionType.SelectEnemyTarget,
				TargetObject = towerTargetObject,
				InteractionSize = new Rect(0, 0, 400, 400)
			}));

			// Only the arrow is hidden. The overlay stays and no highlight was added in this step.
			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_HideArrow()));
		}

		/// <summary>
		/// Confirms the headquarters attack with MoveUnit and waits for EnemyTargetDestroyed and
		/// then 0.5, the same ending as step 12.
		/// </summary>
		private void CreateStep_7_8(TutorialChapterModel chapter)
		{
			NavigationStepModel step = new NavigationStepModel(NavigationActionSource.Tutorial);

			step.ID = 15;
			step.TrackingName = "010_078_headquarter_attack_confirmed";

			chapter.Steps.Add(step);

			NavigationActionTargetObject towerTargetObject = new NavigationActionTargetObject()
			{
				Type = NavigationActionTargetObjectType.TargetHQ
			};

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowCharacterDialog()
			{
				AdvisorPosition = NavigationActionAdvisorPosition.Bottom,
				TextID = "tutorialDialog_tutorial_078",
				WaitUntilActionIsFinished = true
			}));

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowArrow()
			{
				Rotation = 45.0f,
				TargetObject = towerTargetObject
			}));

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitForUserInteraction()
			{
				UserInteractionType = NavigationUserInteractionType.MoveUnit,
				TargetObject = towerTargetObject,
				InteractionSize = new Rect(0, 0, 200, 200)
			}));

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_HideAllFromTutorialPanel()));
			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitForGameEvent() { GameEventType = NavigationGameEventType.EnemyTargetDestroyed }));
			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitingTime() { Time = 0.5f }));
		}

		/// <summary>
		/// Final battle step. It waits for the victory dialog, reports the chapter finished, points
		/// at the dialog until it is tapped and turns off the action camera.
		/// </summary>
		private void CreateStep_8(TutorialChapterModel chapter)
		{
			NavigationStepModel step = new NavigationStepModel(NavigationActionSource.Tutorial);

			step.ID = 16;
			step.TrackingName = "010_080_victory_reward_collected";

			chapter.Steps.Add(step);

			// Nothing is shown before the VictoryDialogShown event. TutorialChapterFinished comes
			// right after it, before the arrow and the tap.
			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitForGameEvent() { GameEventType = NavigationGameEventType.VictoryDialogShown }));
			// ChapterID is read from chapter.ID, so for this chapter it is 1. This is the only
			// TutorialChapterFinished action in the file.
			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_TutorialChapterFinished() { ChapterID = chapter.ID }));
			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitingTime(){Time = 0.5f}));

			// The arrow and the tap both target the VictoryDialog type with no Name, unlike the
			// panel targets that name Button.
			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowArrow()
			{
				Rotation = 225.0f,
				TargetObject = new NavigationActionTargetObject()
				{
					Type = NavigationActionTargetObjectType.VictoryDialog
				}
			}));

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitForUserInteraction()
			{
				UserInteractionType = NavigationUserInteractionType.TapButton,
				TargetObject = new NavigationActionTargetObject()
				{
					Type = NavigationActionTargetObjectType.VictoryDialog
				}
			}));

			// Disables the action camera enabled in step 1, as the last action of chapter 1.
			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_SetActionCamera()
			{
				IsEnabled = false
			}));
		}

		/// <summary>
		/// Chapter ID 3, named Player Base, with one step in BaseManagement.
		/// </summary>
		private TutorialChapterModel BuildChapter_3()
		{
			TutorialChapterModel chapter = new TutorialChapterModel();

			chapter.ID = 3;
			chapter.Name = "Player Base";
			chapter.SceneToStart = SceneEnum.BaseManagement;

			CreateStep_11(chapter);

			return chapter;
		}

		/// <summary>
		/// Hides the feedback and prime-time UI, opens the tutorial panel with an untargeted
		/// overlay, shows the introduction dialog and waits for a tap on the panel Button.
		/// </summary>
		private void CreateStep_11(TutorialChapterModel chapter)
		{
			NavigationStepModel step = new NavigationStepModel(NavigationActionSource.Tutorial);

			step.ID = 11;
			step.TrackingName = "010_110_player_base_basics_confirmed";

			chapter.Steps.Add(step);

			// UpdateUI comes first, before the panel opens. The first step of each later chapter
			// up to chapter 11 follows the same order.
			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_UpdateUI() { HideFeedbackButton = true, HidePrimeTime = true }));
			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_OpenTutorialPanel()));
			// An untargeted overlay with WaitUntilActionIsFinished false, as in step 1.
			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowDarkOverlay() { WaitUntilActionIsFinished = false }));

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowCharacterDialog()
			{
				AdvisorPosition = NavigationActionAdvisorPosition.Center,
				TextID = "tutorialDialog_tutorial_110",
				WaitUntilActionIsFinished = true
			}));

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowArrow()
			{
				Rotation = 0.0f,
				TargetObject = new NavigationActionTargetObject()
				{
					Type = NavigationActionTargetObjectType.TutorialPanel,
					Name = "Button"
				}
			}));

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitForUserInteraction()
			{
				UserInteractionType = NavigationUserInteractionType.TapButton,
				TargetObject = new NavigationActionTargetObject()
				{
					Type = NavigationActionTargetObjectType.TutorialPanel,
					Name = "Button"
				}
			}));

			// No closing overlay follows HideArrow here, unlike step 1.
			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_HideArrow()));
		}

		/// <summary>
		/// Chapter ID 4. Step 12 opens the army management from the main UI, and step 13 starts a
		/// repair.
		/// </summary>
		private TutorialChapterModel BuildChapter_4_A()
		{
			TutorialChapterModel chapter = new TutorialChapterModel();

			chapter.ID = 4;
			chapter.Name = "Unit Repair";
			chapter.SceneToStart = SceneEnum.BaseManagement;

			CreateStep_12(chapter);
			CreateStep_13(chapter);

			return chapter;
		}

		/// <summary>
		/// Opens the tutorial panel and waits for a tap on the MainUI element named ArmyManagement,
		/// with an overlay and arrow on it.
		/// </summary>
		private void CreateStep_12(TutorialChapterModel chapter)
		{
			NavigationStepModel step = new NavigationStepModel(NavigationActionSource.Tutorial);

			step.ID = 12;
			step.TrackingName = "010_120_army_management_selected";

			chapter.Steps.Add(step);

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_UpdateUI() { HideFeedbackButton = true, HidePrimeTime = true }));

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_OpenTutorialPanel()));

			// Although named buildingTargetObject, this target is the MainUI element
			// ArmyManagement. The overlay, arrow and tap wait share it.
			NavigationActionTargetObject buildingTargetObject = new NavigationActionTargetObject()
			{
				Type = NavigationActionTargetObjectType.MainUI,
				Name = "ArmyManagement"
			};

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowDarkOverlay()
			{
				TargetObject = buildingTargetObject
			}));

			// The arrow is added before the dialog here and in step 17. In other steps the arrow
			// comes after the dialog.
			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowArrow()
			{
				Rotation = 45.0f,
				TargetObject = buildingTargetObject
			}));

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowCharacterDialog()
			{
				AdvisorPosition = NavigationActionAdvisorPosition.Center,
				TextID = "tutorialDialog_tutorial_120",
				WaitUntilActionIsFinished = true
			}));

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitForUserInteraction()
			{
				UserInteractionType = NavigationUserInteractionType.TapButton,
				TargetObject = buildingTargetObject
			}));

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_HideArrow()));
			// The untargeted overlay with WaitUntilActionIsFinished true closes the step after the
			// arrow is hidden.
			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowDarkOverlay() { WaitUntilActionIsFinished = true }));
		}

		/// <summary>
		/// Shows the repair dialog text, waits 0.5 and then waits for a tap on the RepairButton
		/// inside ArmyManagementDialog.
		/// </summary>
		private void CreateStep_13(TutorialChapterModel chapter)
		{
			NavigationStepModel step = new NavigationStepModel(NavigationActionSource.Tutorial);

			step.ID = 13;
			step.TrackingName = "010_130_unit_repair_started";

			chapter.Steps.Add(step);

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowCharacterDialog()
			{
				AdvisorPosition = NavigationActionAdvisorPosition.Bottom,
				TextID = "tutorialDialog_tutorial_130",
				WaitUntilActionIsFinished = true
			}));

			// A 0.5 pause with WaitUntilActionIsFinished unset, between the dialog and the
			// overlay.
			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitingTime()
			{
				Time = 0.5f
			}));

			// The RepairButton element of ArmyManagementDialog is the target for the overlay, the
			// arrow and the tap.
			NavigationActionTargetObject buildingTargetObject = new NavigationActionTargetObject()
			{
				Type = NavigationActionTargetObjectType.ArmyManagementDialog,
				Name = "RepairButton"
			};

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowDarkOverlay()
			{
				TargetObject = buildingTargetObject
			}));

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowArrow()
			{
				Rotation = 315.0f,
				TargetObject = buildingTargetObject
			}));

			// The chapter ends on this tap with no HideArrow and no closing overlay.
			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitForUserInteraction()
			{
				UserInteractionType = NavigationUserInteractionType.TapButton,
				TargetObject = buildingTargetObject
			}));
		}

		/// <summary>
		/// Chapter ID 5. It finishes the repair instantly inside ArmyManagementDialog and then
		/// leaves through its back button.
		/// </summary>
		private TutorialChapterModel BuildChapter_4_B()
		{
			TutorialChapterModel chapter = new TutorialChapterModel();

			chapter.ID = 5;
			chapter.Name = "Free Skip Unit Repair";
			chapter.SceneToStart = SceneEnum.BaseManagement;

			CreateStep_14(chapter);
			CreateStep_15(chapter);

			return chapter;
		}

		/// <summary>
		/// Reopens the army management dialog and the tutorial panel, then waits for a tap on
		/// InstantFinishButton.
		/// </summary>
		private void CreateStep_14(TutorialChapterModel chapter)
		{
			NavigationStepModel step = new NavigationStepModel(NavigationActionSource.Tutorial);

			step.ID = 14;
			step.TrackingName = "010_140_unit_repair_finished";
			// SkippedTrackingName is set only on the three instant-finish steps (IDs 14, 19 and
			// 24). It gives a second tracking name alongside TrackingName.
			step.SkippedTrackingName = "010_141_unit_repair_finished_waited";

			chapter.Steps.Add(step);

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_UpdateUI() { HideFeedbackButton = true, HidePrimeTime = true }));

			// Opens ArmyManagementDialog by its DialogName at the start of the step instead of
			// relying on it being open from chapter 4.
			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_OpenDialog() { DialogName = "ArmyManagementDialog" }));
			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_OpenTutorialPanel()));


			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowCharacterDialog()
			{
				AdvisorPosition = NavigationActionAdvisorPosition.Bottom,
				TextID = "tutorialDialog_tutorial_140",
				WaitUntilActionIsFinished = true
			}));

			// The InstantFinishButton of ArmyManagementDialog is the target for the overlay, the
			// arrow and the tap.
			NavigationActionTargetObject buildingTargetObject = new NavigationActionTargetObject()
			{
				Type = NavigationActionTargetObjectType.ArmyManagementDialog,
				Name = "InstantFinishButton"
			};

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowDarkOverlay()
			{
				TargetObject = buildingTargetObject
			}));

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowArrow()
			{
				Rotation = 315.0f,
				TargetObject = buildingTargetObject
			}));

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitForUserInteraction()
			{
				UserInteractionType = NavigationUserInteractionType.TapButton,
				TargetObject = buildingTargetObject
			}));

			// Here the closing overlay comes before HideArrow, the reverse of step 1's order.
			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowDarkOverlay() { WaitUntilActionIsFinished = true }));

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_HideArrow()));
		}

		/// <summary>
		/// Waits for a tap on the dialog's BackButton, pointed at with rotation 225.
		/// </summary>
		private void CreateStep_15(TutorialChapterModel chapter)
		{
			NavigationStepModel step = new NavigationStepModel(NavigationActionSource.Tutorial);

			step.ID = 15;
			step.TrackingName = "010_150_army_management_left";

			chapter.Steps.Add(step);

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowCharacterDialog()
			{
				AdvisorPosition = NavigationActionAdvisorPosition.Bottom,
				TextID = "tutorialDialog_tutorial_150",
				WaitUntilActionIsFinished = true
			}));

			NavigationActionTargetObject buildingTargetObject = new NavigationActionTargetObject()
			{
				Type = NavigationActionTargetObjectType.ArmyManagementDialog,
				Name = "BackButton"
			};

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowDarkOverlay()
			{
				TargetObject = buildingTargetObject
			}));

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowArrow()
			{
				Rotation = 225.0f,
				TargetObject = buildingTargetObject
			}));

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitForUserInteraction()
			{
				UserInteractionType = NavigationUserInteractionType.TapButton,
				TargetObject = buildingTargetObject
			}));

			// Same ending order as step 14: closing overlay, then HideArrow.
			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowDarkOverlay() { WaitUntilActionIsFinished = true }));
			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_HideArrow()));
		}

		/// <summary>
		/// Chapter ID 6. The player selects the steel slot, picks a building in the selection
		/// dialog and confirms construction.
		/// </summary>
		private TutorialChapterModel BuildChapter_5_A()
		{
			TutorialChapterModel chapter = new TutorialChapterModel();

			chapter.ID = 6;
			chapter.Name = "Building Construction";
			chapter.SceneToStart = SceneEnum.BaseManagement;

			CreateStep_16(chapter);
			CreateStep_17(chapter);
			CreateStep_18(chapter);

			return chapter;
		}

		/// <summary>
		/// Focuses the camera on the steel slot and waits for SelectSlot there.
		/// </summary>
		private void CreateStep_16(TutorialChapterModel chapter)
		{
			NavigationStepModel step = new NavigationStepModel(NavigationActionSource.Tutorial);

			step.ID = 16;
			step.TrackingName = "010_160_construction_slot_selected";

			chapter.Steps.Add(step);

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_UpdateUI() { HideFeedbackButton = true, HidePrimeTime = true }));

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_OpenTutorialPanel()));

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowCharacterDialog()
			{
				AdvisorPosition = NavigationActionAdvisorPosition.Bottom,
				TextID = "tutorialDialog_tutorial_160",
				WaitUntilActionIsFinished = true
			}));

			// The base slot with ID SteelProductionSlotId. Step 19 focuses the same slot and opens
			// its context menu.
			NavigationActionTargetObject buildingTargetObject = new NavigationActionTargetObject()
			{
				Type = NavigationActionTargetObjectType.BaseManagementSlot,
				ID = SteelProductionSlotId
			};

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_FocusCamera()
			{
				TargetObject = buildingTargetObject
			}));

			// The overlay size of 337 by 322 matches the SelectSlot area below, the same size step
			// 3 uses for the spawn point.
			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowDarkOverlay()
			{
				TargetObject = buildingTargetObject,
				InteractionSize = new Rect(0, 0, 337, 322)
			}));

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowArrow()
			{
				Rotation = 135.0f,
				TargetObject = buildingTargetObject
			}));

			// SelectSlot rather than TapButton, with the same size as the overlay above.
			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitForUserInteraction()
			{
				UserInteractionType = NavigationUserInteractionType.SelectSlot,
				TargetObject = buildingTargetObject,
				InteractionSize = new Rect(0, 0, 337, 322)
			}));

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowDarkOverlay() { WaitUntilActionIsFinished = true }));

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_HideArrow()));
		}

		/// <summary>
		/// Starts by waiting for the building selection dialog, then points at and waits for a tap
		/// on the entry with ID 105006001.
		/// </summary>
		private void CreateStep_17(TutorialChapterModel chapter)
		{
			NavigationStepModel step = new NavigationStepModel(NavigationActionSource.Tutorial);

			step.ID = 17;
			step.TrackingName = "010_170_building_selected";

			chapter.Steps.Add(step);

			// The first action waits for BuildingSelectionDialogShown. Every later targeted action
			// in this step names the BuildingSelectionDialog.
			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitForGameEvent()
			{
				GameEventType = NavigationGameEventType.BuildingSelectionDialogShown
			}));

			// The building entry is picked by ID, not by Name.
			NavigationActionTargetObject buildingTargetObject = new NavigationActionTargetObject()
			{
				Type = NavigationActionTargetObjectType.BuildingSelectionDialog,
				ID = 105006001
			};

			// Unlike most targeted overlays here, this one sets WaitUntilActionIsFinished true.
			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowDarkOverlay()
			{
				TargetObject = buildingTargetObject,
				WaitUntilActionIsFinished = true
			}));

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowArrow()
			{
				Rotation = 225.0f,
				TargetObject = buildingTargetObject
			}));

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowCharacterDialog()
			{
				AdvisorPosition = NavigationActionAdvisorPosition.Bottom,
				TextID = "tutorialDialog_tutorial_170",
				WaitUntilActionIsFinished = true
			}));

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitForUserInteraction()
			{
				UserInteractionType = NavigationUserInteractionType.TapButton,
				TargetObject = buildingTargetObject
			}));

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowDarkOverlay() { WaitUntilActionIsFinished = true }));

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_HideArrow()));
		}

		/// <summary>
		/// Asks the player to confirm construction with the BuildButton of
		/// ConstructionConfirmationDialog.
		/// </summary>
		private void CreateStep_18(TutorialChapterModel chapter)
		{
			NavigationStepModel step = new NavigationStepModel(NavigationActionSource.Tutorial);

			step.ID = 18;
			step.TrackingName = "010_180_construction_confirmed";

			chapter.Steps.Add(step);

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowCharacterDialog()
			{
				AdvisorPosition = NavigationActionAdvisorPosition.Center,
				TextID = "tutorialDialog_tutorial_180",
				WaitUntilActionIsFinished = true
			}));

			// A 0.5 pause with WaitUntilActionIsFinished unset, between the dialog and the
			// overlay.
			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitingTime()
			{
				Time = 0.5f
			}));

			// The BuildButton of ConstructionConfirmationDialog. Step 23 uses the same button name
			// for its overlay and arrow.
			NavigationActionTargetObject buildingTargetObject = new NavigationActionTargetObject()
			{
				Type = NavigationActionTargetObjectType.ConstructionConfirmationDialog,
				Name = "BuildButton"
			};

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowDarkOverlay()
			{
				TargetObject = buildingTargetObject
			}));

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowArrow()
			{
				Rotation = 45.0f,
				TargetObject = buildingTargetObject
			}));

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitForUserInteraction()
			{
				UserInteractionType = NavigationUserInteractionType.TapButton,
				TargetObject = buildingTargetObject
			}));

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowDarkOverlay() { WaitUntilActionIsFinished = true }));
			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_HideArrow()));
		}

		/// <summary>
		/// Chapter ID 7, one step: the instant finish of the construction on the steel slot.
		/// </summary>
		private TutorialChapterModel BuildChapter_5_B()
		{
			TutorialChapterModel chapter = new TutorialChapterModel();

			chapter.ID = 7;
			chapter.Name = "Free Skip Building Construction";
			chapter.SceneToStart = SceneEnum.BaseManagement;

			CreateStep_19(chapter);

			return chapter;
		}

		/// <summary>
		/// Reopens the steel slot's context menu, focuses on that slot and waits for a tap on the
		/// menu's InstantFinish entry.
		/// </summary>
		private void CreateStep_19(TutorialChapterModel chapter)
		{
			NavigationStepModel step = new NavigationStepModel(NavigationActionSource.Tutorial);

			step.ID = 19;
			step.TrackingName = "010_190_construction_finished";
			// The second tracking name of this instant-finish step, as in steps 14 and 24.
			step.SkippedTrackingName = "010_191_construction_finished_waited";

			chapter.Steps.Add(step);

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_UpdateUI() { HideFeedbackButton = true, HidePrimeTime = true }));
			// The context menu on SteelProductionSlotId is opened before the panel, the camera
			// focus and the overlay on its InstantFinish entry.
			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_OpenContextMenu() { SlotId = SteelProductionSlotId }));

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_OpenTutorialPanel()));


			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_FocusCamera()
			{
				TargetObject = new NavigationActionTargetObject()
				{
					Type = NavigationActionTargetObjectType.BaseManagementSlot,
					ID = SteelProductionSlotId
				}
			}));

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowCharacterDialog()
			{
				AdvisorPosition = NavigationActionAdvisorPosition.Bottom,
				TextID = "tutorialDialog_tutorial_190",
				WaitUntilActionIsFinished = true
			}));

			// The InstantFinish entry of the context menu is the target for the overlay, the arrow
			// and the tap. Step 24 uses the same name on the fuel slot.
			NavigationActionTargetObject buildingTargetObject = new NavigationActionTargetObject()
			{
				Type = NavigationActionTargetObjectType.ContextMenu,
				Name = "InstantFinish"
			};

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowDarkOverlay()
			{
				TargetObject = buildingTargetObject
			}));

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowArrow()
			{
				Rotation = 45.0f,
				TargetObject = buildingTargetObject
			}));

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitForUserInteraction()
			{
				UserInteractionType = NavigationUserInteractionType.TapButton,
				TargetObject = buildingTargetObject
			}));

			// The menu opened at the start is closed right after the tap, before the closing
			// overlay and HideArrow.
			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_CloseContextMenu()));
			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowDarkOverlay() { WaitUntilActionIsFinished = true }));
			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_HideArrow()));
		}

		/// <summary>
		/// Chapter ID 8. It opens the quest list, uses its ShowMe button, then opens the fuel
		/// slot's context menu and confirms an upgrade.
		/// </summary>
		private TutorialChapterModel BuildChapter_6_A()
		{
			TutorialChapterModel chapter = new TutorialChapterModel();

			chapter.ID = 8;
			chapter.Name = "Missions & Building Upgrade";
			chapter.SceneToStart = SceneEnum.BaseManagement;

			CreateStep_20(chapter);
			CreateStep_21(chapter);
			CreateStep_22(chapter);
			CreateStep_23(chapter);

			return chapter;
		}

		/// <summary>
		/// Waits for a tap on the MainUI QuestButton after a centred dialog.
		/// </summary>
		private void CreateStep_20(TutorialChapterModel chapter)
		{
			NavigationStepModel step = new NavigationStepModel(NavigationActionSource.Tutorial);

			step.ID = 20;
			step.TrackingName = "010_200_quest_dialog_opened";

			chapter.Steps.Add(step);

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_UpdateUI() { HideFeedbackButton = true, HidePrimeTime = true }));

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_OpenTutorialPanel()));

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowCharacterDialog()
			{
				AdvisorPosition = NavigationActionAdvisorPosition.Center,
				TextID = "tutorialDialog_tutorial_200",
				WaitUntilActionIsFinished = true
			}));

			// The QuestButton element of MainUI is shared by the overlay, the arrow and the tap.
			NavigationActionTargetObject buttonTargetObject = new NavigationActionTargetObject()
			{
				Type = NavigationActionTargetObjectType.MainUI,
				Name = "QuestButton"
			};

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowDarkOverlay()
			{
				TargetObject = buttonTargetObject
			}));

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowArrow()
			{
				Rotation = 135.0f,
				TargetObject = buttonTargetObject
			}));

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitForUserInteraction()
			{
				UserInteractionType = NavigationUserInteractionType.TapButton,
				TargetObject = buttonTargetObject
			}));

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowDarkOverlay() { WaitUntilActionIsFinished = true }));

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_HideArrow()));
		}

		/// <summary>
		/// Waits for a tap on ShowMe in QuestsDialog, then closes that dialog.
		/// </summary>
		private void CreateStep_21(TutorialChapterModel chapter)
		{
			NavigationStepModel step = new NavigationStepModel(NavigationActionSource.Tutorial);

			step.ID = 21;
			step.TrackingName = "010_210_quest_show_me_used";

			chapter.Steps.Add(step);

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowCharacterDialog()
			{
				AdvisorPosition = NavigationActionAdvisorPosition.Bottom,
				TextID = "tutorialDialog_tutorial_210",
				WaitUntilActionIsFinished = true
			}));

			// A 0.5 pause with WaitUntilActionIsFinished unset, between the dialog and the
			// overlay.
			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitingTime()
			{
				Time = 0.5f
			}));

			NavigationActionTargetObject buttonTargetObject = new NavigationActionTargetObject()
			{
				Type = NavigationActionTargetObjectType.QuestsDialog,
				Name = "ShowMe"
			};

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowDarkOverlay()
			{
				TargetObject = buttonTargetObject
			}));

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowArrow()
			{
				Rotation = 225.0f,
				TargetObject = buttonTargetObject
			}));

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitForUserInteraction()
			{
				UserInteractionType = NavigationUserInteractionType.TapButton,
				TargetObject = buttonTargetObject
			}));

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowDarkOverlay() { WaitUntilActionIsFinished = true }));

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_HideArrow()));

			// CloseQuestsDialog is the last action, after the closing overlay and HideArrow.
			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_CloseQuestsDialog()));
		}

		/// <summary>
		/// Opens the fuel slot's context menu and waits for a tap on its Upgrade entry.
		/// </summary>
		private void CreateStep_22(TutorialChapterModel chapter)
		{
			NavigationStepModel step = new NavigationStepModel(NavigationActionSource.Tutorial);

			step.ID = 22;
			step.TrackingName = "010_220_upgrade_selected";

			chapter.Steps.Add(step);

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowCharacterDialog()
			{
				AdvisorPosition = NavigationActionAdvisorPosition.Bottom,
				TextID = "tutorialDialog_tutorial_220",
				WaitUntilActionIsFinished = true
			}));

			// Opens the context menu on FuelProductionSlotId right after the dialog. The camera
			// focus on the same slot comes after it.
			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_OpenContextMenu() { SlotId = FuelProductionSlotId }));

			// The Upgrade entry of the context menu is the target for the overlay, the arrow and
			// the tap.
			NavigationActionTargetObject contextMenuTargetObject = new NavigationActionTargetObject()
			{
				Type = NavigationActionTargetObjectType.ContextMenu,
				Name = "Upgrade"
			};

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_FocusCamera()
			{
				TargetObject = new NavigationActionTargetObject()
				{
					Type = NavigationActionTargetObjectType.BaseManagementSlot,
					ID = FuelProductionSlotId
				}
			}));

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowDarkOverlay()
			{
				TargetObject = contextMenuTargetObject
			}));

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowArrow()
			{
				Rotation = 45.0f,
				TargetObject = contextMenuTargetObject
			}));

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitForUserInteraction()
			{
				UserInteractionType = NavigationUserInteractionType.TapButton,
				TargetObject = contextMenuTargetObject
			}));

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowDarkOverlay() { WaitUntilActionIsFinished = true }));

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_HideArrow()));
		}

		/// <summary>
		/// Asks the player to confirm the upgrade in ConstructionConfirmationDialog.
		/// </summary>
		private void CreateStep_23(TutorialChapterModel chapter)
		{
			NavigationStepModel step = new NavigationStepModel(NavigationActionSource.Tutorial);

			step.ID = 23;
			step.TrackingName = "010_230_upgrade_confirmed";

			chapter.Steps.Add(step);

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowCharacterDialog()
			{
				AdvisorPosition = NavigationActionAdvisorPosition.Center,
				TextID = "tutorialDialog_tutorial_230",
				WaitUntilActionIsFinished = true
			}));

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitingTime()
			{
				Time = 0.5f
			}));

			// Although named contextMenuTargetObject, this target is the BuildButton of
			// ConstructionConfirmationDialog. The overlay and arrow use it.
			NavigationActionTargetObject contextMenuTargetObject = new NavigationActionTargetObject()
			{
				Type = NavigationActionTargetObjectType.ConstructionConfirmationDialog,
				Name = "BuildButton"
			};

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowDarkOverlay()
			{
				TargetObject = contextMenuTargetObject
			}));

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowArrow()
			{
				Rotation = 45.0f,
				TargetObject = contextMenuTargetObject
			}));

			// The tap is awaited on a target named BuildButton_Upgrade, while the overlay and
			// arrow above use BuildButton.
			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitForUserInteraction()
			{
				UserInteractionType = NavigationUserInteractionType.TapButton,
				TargetObject = new NavigationActionTargetObject()
				{
					Type = NavigationActionTargetObjectType.ConstructionConfirmationDialog,
					Name = "BuildButton_Upgrade"
				}
			}));

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowDarkOverlay() { WaitUntilActionIsFinished = true }));

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_HideArrow()));
		}

		/// <summary>
		/// Chapter ID 9, one step: the instant finish of the upgrade on the fuel slot.
		/// </summary>
		private TutorialChapterModel BuildChapter_6_B()
		{
			TutorialChapterModel chapter = new TutorialChapterModel();

			chapter.ID = 9;
			chapter.Name = "Free Skip Building Upgrade";
			chapter.SceneToStart = SceneEnum.BaseManagement;

			CreateStep_24(chapter);

			return chapter;
		}

		/// <summary>
		/// Follows the same order as step 19 on FuelProductionSlotId: update UI, open the context
		/// menu, open the panel, focus, dialog, then overlay, arrow and tap on InstantFinish.
		/// </summary>
		private void CreateStep_24(TutorialChapterModel chapter)
		{
			NavigationStepModel step = new NavigationStepModel(NavigationActionSource.Tutorial);

			step.ID = 24;
			step.TrackingName = "010_240_upgrade_finished";
			step.SkippedTrackingName = "010_241_upgrade_finished_waited";

			chapter.Steps.Add(step);

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_UpdateUI() { HideFeedbackButton = true, HidePrimeTime = true }));

			// The context menu opens before the tutorial panel, in the same order as step 19.
			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_OpenContextMenu() { SlotId = FuelProductionSlotId }));

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_OpenTutorialPanel()));

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_FocusCamera()
			{
				TargetObject = new NavigationActionTargetObject()
				{
					Type = NavigationActionTargetObjectType.BaseManagementSlot,
					ID = FuelProductionSlotId
				}
			}));

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowCharacterDialog()
			{
				AdvisorPosition = NavigationActionAdvisorPosition.Bottom,
				TextID = "tutorialDialog_tutorial_240",
				WaitUntilActionIsFinished = true
			}));

			NavigationActionTargetObject contextMenuTargetObject = new NavigationActionTargetObject()
			{
				Type = NavigationActionTargetObjectType.ContextMenu,
				Name = "InstantFinish"
			};

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowDarkOverlay()
			{
				TargetObject = contextMenuTargetObject
			}));

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowArrow()
			{
				Rotation = 45.0f,
				TargetObject = contextMenuTargetObject
			}));

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitForUserInteraction()
			{
				UserInteractionType = NavigationUserInteractionType.TapButton,
				TargetObject = contextMenuTargetObject
			}));

			// The menu is closed right after the tap, before the closing overlay.
			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_CloseContextMenu()));
			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowDarkOverlay() { WaitUntilActionIsFinished = true }));

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_HideArrow()));
		   // Of the three instant-finish steps, only this one ends with HideCharacterDialog.
		   step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_HideCharacterDialog()));
		}

		/// <summary>
		/// Chapter ID 10, one step: collecting a quest reward.
		/// </summary>
		private TutorialChapterModel BuildChapter_6_C()
		{
			TutorialChapterModel chapter = new TutorialChapterModel();

			chapter.ID = 10;
			chapter.Name = "Mission Rewards";
			chapter.SceneToStart = SceneEnum.BaseManagement;

			CreateStep_25(chapter);

			return chapter;
		}

		/// <summary>
		/// Waits for the quest dialog to appear and then for a tap on Collect in
		/// QuestCompletedDialog, with no dark overlay.
		/// </summary>
		private void CreateStep_25(TutorialChapterModel chapter)
		{
			NavigationStepModel step = new NavigationStepModel(NavigationActionSource.Tutorial);

			step.ID = 25;
			step.TrackingName = "010_250_quest_reward_collected";

			chapter.Steps.Add(step);

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_UpdateUI() { HideFeedbackButton = true, HidePrimeTime = true }));

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_OpenTutorialPanel()));

			// Removes any dark overlay first, and none is added later in this step.
			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_HideDarkOverlay()));

			// Waits for QuestDialogShown with WaitUntilActionIsFinished true before anything
			// targets QuestCompletedDialog.
			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitForGameEvent()
			{
				GameEventType = NavigationGameEventType.QuestDialogShown,
				WaitUntilActionIsFinished = true
			}));

			// Although named contextMenuTargetObject, this target is the Collect button of
			// QuestCompletedDialog.
			NavigationActionTargetObject contextMenuTargetObject = new NavigationActionTargetObject()
			{
				Type = NavigationActionTargetObjectType.QuestCompletedDialog,
				Name = "Collect"
			};

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowArrow()
			{
				Rotation = 0.0f,
				TargetObject = contextMenuTargetObject
			}));

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitForUserInteraction()
			{
				UserInteractionType = NavigationUserInteractionType.TapButton,
				TargetObject = contextMenuTargetObject
			}));

			// Ends with HideAllFromTutorialPanel instead of HideArrow.
			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_HideAllFromTutorialPanel()));
		}

		/// <summary>
		/// Chapter ID 11, one step: collecting the level-up reward.
		/// </summary>
		private TutorialChapterModel BuildChapter_7_A()
		{
			TutorialChapterModel chapter = new TutorialChapterModel();

			chapter.ID = 11;
			chapter.Name = "Level Up Rewards";
			chapter.SceneToStart = SceneEnum.BaseManagement;

			CreateStep_26(chapter);

			return chapter;
		}

		/// <summary>
		/// Has a PreAction, then waits for the level-up dialog and for a tap on its Collect button.
		/// </summary>
		private void CreateStep_26(TutorialChapterModel chapter)
		{
			NavigationStepModel step = new NavigationStepModel(NavigationActionSource.Tutorial);

			step.ID = 26;
			step.TrackingName = "010_260_level_up_reward_collected";
			// PreAction is set only on this step, to the string ResetSeenPlayerLevel. As a plain
			// string, its spelling is not checked by the compiler.
			step.PreAction = "ResetSeenPlayerLevel";

			chapter.Steps.Add(step);

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_UpdateUI() { HideFeedbackButton = true, HidePrimeTime = true }));

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_OpenTutorialPanel()));

			// Waits for PlayerLevelUpDialogShown, with no overlay added before it.
			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitForGameEvent()
			{
				GameEventType = NavigationGameEventType.PlayerLevelUpDialogShown
			}));

			// Although named contextMenuTargetObject, this target is the Collect button of
			// PlayerLevelUpDialog. The arrow and the tap share it.
			NavigationActionTargetObject contextMenuTargetObject = new NavigationActionTargetObject()
			{
				Type = NavigationActionTargetObjectType.PlayerLevelUpDialog,
				Name = "Collect"
			};

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowArrow()
			{
				Rotation = 135.0f,
				TargetObject = contextMenuTargetObject
			}));

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitForUserInteraction()
			{
				UserInteractionType = NavigationUserInteractionType.TapButton,
				TargetObject = contextMenuTargetObject
			}));

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_HideArrow()));
			// The closing overlay with WaitUntilActionIsFinished true comes after HideArrow.
			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowDarkOverlay() { WaitUntilActionIsFinished = true }));
		}

		/// <summary>
		/// Chapter ID 12, the last one built, with one step that ends the tutorial.
		/// </summary>
		private TutorialChapterModel BuildChapter_7_B()
		{
			TutorialChapterModel chapter = new TutorialChapterModel();

			chapter.ID = 12;
			chapter.Name = "End";
			chapter.SceneToStart = SceneEnum.BaseManagement;
			// The only chapter with IsFinalChapter set.
			chapter.IsFinalChapter = true;

			CreateStep_27(chapter);

			return chapter;
		}

		/// <summary>
		/// Restores the feedback and prime-time UI, shows a closing dialog, waits for a tap on the
		/// panel Button and closes the tutorial panel.
		/// </summary>
		private void CreateStep_27(TutorialChapterModel chapter)
		{
			NavigationStepModel step = new NavigationStepModel(NavigationActionSource.Tutorial);

			step.ID = 27;
			step.TrackingName = "010_270_end_reminder_confirmed";

			chapter.Steps.Add(step);

			// Sets HideFeedbackButton and HidePrimeTime false, the reverse of the true values set
			// in the opening steps of the chapters before it.
			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_UpdateUI() { HideFeedbackButton = false, HidePrimeTime = false }));

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_OpenTutorialPanel()));

			// Although named contextMenuTargetObject, this target is the tutorial panel's Button,
			// the same element used in steps 1 and 11.
			NavigationActionTargetObject contextMenuTargetObject = new NavigationActionTargetObject()
			{
				Type = NavigationActionTargetObjectType.TutorialPanel,
				Name = "Button"
			};

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowCharacterDialog()
			{
				AdvisorPosition = NavigationActionAdvisorPosition.Bottom,
				TextID = "tutorialDialog_tutorial_270",
				WaitUntilActionIsFinished = true
			}));

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_ShowArrow()
			{
				Rotation = 0.0f,
				TargetObject = contextMenuTargetObject
			}));

			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_WaitForUserInteraction()
			{
				UserInteractionType = NavigationUserInteractionType.TapButton,
				TargetObject = contextMenuTargetObject
			}));

			// Closes the tutorial panel as the last action of the last chapter. No other step adds
			// CloseTutorialPanel.
			step.ActionsToPerform.Add(new NavigationActionModel(new NavigationActionParam_CloseTutorialPanel()));
		}

		#endregion
	}
}
