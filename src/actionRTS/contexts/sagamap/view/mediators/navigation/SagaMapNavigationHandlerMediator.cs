/*
 * Handles navigation actions such as tutorial steps while the saga map context is active, and
 * passes anything it does not take to the base mediator. Handled actions report completion through
 * base.ActionFinished, either at once or later through a callback, and return true. Views are
 * reached through their static Instance properties; when a needed view is not open, a tutorial
 * warning is logged instead. OpenStageDialog dispatches its signal and then still falls through to
 * the base handler.
 */
using strange.extensions.mediation.impl;
using com.elroria.actionRTS.navigation.view.views;
using com.elroria.actionRTS.navigation.view.mediators;
using com.elroria.actionRTS.navigation.model.param;
using com.elroria.actionRTS.commons.ui.view.views;
using com.elroria.ggLog;
using com.elroria.actionRTS.contexts.sagamap.view.views.sagamap;
using com.elroria.actionRTS.contexts.sagamap.view.views.ui;
using com.elroria.actionRTS.navigation.enums;
using com.elroria.actionRTS.contexts.main.rateme.view.signals;
using com.elroria.actionRTS.contexts.sagamap.view.signals;

namespace com.elroria.actionRTS.contexts.sagamap.view.mediators.navigation
{
  public class SagaMapNavigationHandlerMediator : ANavigationHandlerMediator
  {
    [Inject]
    public OpenRateMeDialogSignal OpenRateMeDialogSignal
    { 
      get;
      set;
    }
    [Inject]
    public OpenStageDialogSignal OpenStageDialogSignal
    {
      get;
      set;
    }

    
    public SagaMapNavigationHandlerMediator() 
    {
    
    }
    
    public override bool HandleAction(NavigationActionModel action)
    {
      if (action.Type == NavigationActionType.ShowRateMeDialog)
      {
        // ActionFinished is handed over as a callback, so the action finishes only when the rate
        // me dialog calls it.
        OpenRateMeDialogSignal.Dispatch(base.ActionFinished);
        return true;
      }

      if (action.Type == NavigationActionType.FocusCamera)
      {
        // A camera focus on any other target type, or with no saga map view, moves nothing but
        // still finishes the action.
        NavigationActionParam_FocusCamera focusCamera = action.Params as NavigationActionParam_FocusCamera;
        if (focusCamera != null && focusCamera.TargetObject.Type == NavigationActionTargetObjectType.SagaMapStage)
        {
          int stageId = focusCamera.TargetObject.ID;
          SagaMapView sagaMapView = SagaMapView.Instance;
          if (sagaMapView != null)
          {
            sagaMapView.FocusOnStage(stageId);
          }
        }
        base.ActionFinished();
        return true;
      }

      if (action.Type == NavigationActionType.ShowDarkOverlay)
      {
        NavigationActionParam_ShowDarkOverlay showOverlay = action.Params as NavigationActionParam_ShowDarkOverlay;
        // Only the MainUI target is handled here. Other targets or missing params fall through to
        // the later checks and then to the base handler.
        if (showOverlay != null && showOverlay.TargetObject != null)
        {
          if (showOverlay.TargetObject.Type == NavigationActionTargetObjectType.MainUI)
          {
            MainMenuPanelView mainMenuPanelView = MainMenuPanelView.Instance;
            if (mainMenuPanelView != null)
            {
              TutorialPanelView tutorialPanelView = TutorialPanelView.Instance;
              if (tutorialPanelView != null)
              {
                // The spotlight is placed on the main menu's base management button.
                tutorialPanelView.ShowSpotlight(TutorialPanelView.TutorialPanelView_TargetAreaType.ObjectUI, mainMenuPanelView.BaseManagementButton.gameObject);
              }
              else
              {
                GGLog.LogWarning("OpenTutorialPanel action required before " + action.Type, LogMessageType.Tutorial);
              }
            }
            else
            {
              GGLog.LogWarning("Open MainMenuPanelView before " + action.Type, LogMessageType.Tutorial);
            }
            base.ActionFinished();
            return true;
          }
        }
      }

      if (action.Type == NavigationActionType.ShowArrow)
      {
        NavigationActionParam_ShowArrow arrow = action.Params as NavigationActionParam_ShowArrow;
        if (arrow != null && arrow.TargetObject != null)
        {
          if (arrow.TargetObject.Type == NavigationActionTargetObjectType.MainUI)
          {
            MainMenuPanelView mainMenuPanelView = MainMenuPanelView.Instance;
            if (mainMenuPanelView != null)
            {
              TutorialPanelView tutorialPanelView = TutorialPanelView.Instance;
              if (tutorialPanelView != null)
              {
                // The arrow points at the base management button, turned by the action's Rotation.
                tutorialPanelView.ShowArrow(TutorialPanelView.TutorialPanelView_TargetAreaType.ObjectUI, mainMenuPanelView.BaseManagementButton.gameObject, arrow.Rotation);
              }
              else
              {
                GGLog.LogWarning("OpenTutorialPanel action required before " + action.Type, LogMessageType.Tutorial);
              }
            }
            else
            {
              GGLog.LogWarning("Open MainMenuPanelView before " + action.Type, LogMessageType.Tutorial);
            }
            base.ActionFinished();
            return true;
          }
          else if (arrow.TargetObject.Type == NavigationActionTargetObjectType.SagaMapStageDialog)
          {
            // For the stage dialog target, the arrow is shown on the dialog's OK button, and the
            // action finishes whether or not the dialog is open.
            SagaMapStageDialogView dialogView = SagaMapStageDialogView.Instance;
            if (dialogView != null)
            {
              dialogView.ShowOkButtonArrow();
            }
            else
            {
              GGLog.LogWarning("Open MainMenuPanelView before " + action.Type, LogMessageType.Tutorial);
            }
            base.ActionFinished();
            return true;
          }
        }
      }

      if (action.Type == NavigationActionType.WaitForUserInteraction)
      {
        NavigationActionParam_WaitForUserInteraction waitForUserInteraction = action.Params as NavigationActionParam_WaitForUserInteraction;
        // Only a button tap on the MainUI target is handled; other interaction types fall through.
        if (waitForUserInteraction != null && waitForUserInteraction.TargetObject != null
            && waitForUserInteraction.TargetObject.Type == NavigationActionTargetObjectType.MainUI
            && waitForUserInteraction.UserInteractionType == NavigationUserInteractionType.TapButton)
        {
          MainMenuPanelView mainMenuPanelView = MainMenuPanelView.Instance;
          if (mainMenuPanelView != null)
          {
            TutorialPanelView tutorialPanelView = TutorialPanelView.Instance;
            if (tutorialPanelView != null)
            {
              // Here completion is deferred, because the tutorial panel calls ActionFinished after
              // the simulated tap.
              tutorialPanelView.SimulateUserInteraction(TutorialPanelView.TutorialPanelView_TargetAreaType.ObjectUI, mainMenuPanelView.BaseManagementButton.gameObject, base.ActionFinished);
            }
            else
            {
              // When a needed view is missing, ActionFinished is called at once so the action
              // still completes.
              GGLog.LogWarning("OpenTutorialPanel action required before " + action.Type, LogMessageType.Tutorial);
              ActionFinished();
            }
          }
          else
          {
            GGLog.LogWarning("Open MainMenuPanelView before " + action.Type, LogMessageType.Tutorial);
            ActionFinished();
          }
          return true;
        }
      }

      if (action.Type == NavigationActionType.OpenStageDialog)
      {
        NavigationActionParam_OpenStageDialog action_openStageDialog = action.Params as NavigationActionParam_OpenStageDialog;
        // The level info and its Name become the two values that OpenStageDialogCommand receives.
        // No true is returned here, so the action goes on to the base handler.
        OpenStageDialogSignal.Dispatch(action_openStageDialog.LevelInfoVo, action_openStageDialog.LevelInfoVo.Name);
      }

      // Every action not returned above, OpenStageDialog included, gets the base handler's result.
      return base.HandleAction(action);
    }

  }
}
