/*
 * Switches between two camera views that live on one camera object: a free combat camera and a
 * scripted action camera. Awake looks up the camera components, so InitTouchInput and the other
 * methods depend on it having run. HasCameraActions is cleared by the player's first touch in the
 * default camera control set. While it is false, requests to switch to the action camera or to
 * move the combat camera to a target are ignored.
 */
using com.elroria.actionRTS.commons;
using com.elroria.actionRTS.commons.cameras;
using com.elroria.actionRTS.configurations;
using com.elroria.actionRTS.contexts.gameplay.view.views.map.camera;
using com.elroria.actionRTS.contexts.gameplay.view.views.map.impl;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.extensions;
using com.elroria.actionRTS.input;
using com.elroria.actionRTS.input.enums;
using System;
using UnityEngine;

namespace com.elroria.actionRTS.contexts.gameplay.view.managers
{
    [Prefab("Managers/CameraManager", true)]
    public class CameraManager : MonoSingleton<CameraManager>
    {
        #region public fields

        public GameObject cameraObject;
        public ActionCameraConfiguration ActionCameraConfiguration;
        public bool IsActionCameraOff;

        #endregion

        #region properties

        public CombatCameraView combatCamera
        {
            get;
            private set;
        }

        private ActionCameraView actionCamera;
        private CameraShake CameraShakeComp;

        public Camera ActiveCamera
        {
            get
            {
                // Returns the combat camera even while the action camera is enabled, so screen
                // raycasts always use it.
                return combatCamera.Camera;
            }
        }

        public bool HasCameraActions { get; set; }

        #endregion

        #region public methods

        /// <summary>
        /// When this awake event is called
        /// </summary>
        public override void Awake()
        {
            base.Awake();

            combatCamera = cameraObject.GetSafeComponent<CombatCameraView>();
            actionCamera = cameraObject.GetSafeComponent<ActionCameraView>();
            CameraShakeComp = cameraObject.GetSafeComponent<CameraShake>();
            // Starts true so scripted camera moves run until the player touches; Awake is the only
            // place here that sets it back to true.
            HasCameraActions = true;
        }

        public void ShakeCamera(float seconds)
        {
            // Without a CameraShake component on the camera object, the shake is skipped.
            if (CameraShakeComp == null)
                return;

            CameraShakeComp.ShakeCamera(seconds);
        }

        /// <summary>
        /// Initialize the input for the cameras.
        /// </summary>
        /// <param name="inputManager">the tools input manager</param>
        public void InitTouchInput(IInputManager inputManager)
        {
            combatCamera.Init(inputManager);
            actionCamera.Init(inputManager);

            inputManager.AddAction(ActionSet.CameraControlDefault, Touches.TouchStart, OnCameraControlTouchStart);
        }

        private void OnCameraControlTouchStart(Gesture gesture)
        {
            HasCameraActions = false;
        }

        public void InitViewArea(Rect area, float yPosition)
        {
            combatCamera.SetViewArea(area, yPosition);            
        }

        /// <summary>
        /// Raycasts against the combat camera view.
        /// </summary>
        /// <param name="gesture">the gesture</param>
        /// <returns>the raycast result from the camera</returns>
        public RaycastHit Raycast(Gesture gesture)
        {
            Ray ray = ActiveCamera.ScreenPointToRay(gesture.position);
            RaycastHit raycastHit;

            if (!Physics.Raycast(ray, out raycastHit))
            {
                // On a miss an empty RaycastHit is returned instead. Its collider is null, so
                // callers must check it.
                raycastHit = new RaycastHit();
            }

            return raycastHit;
        }

        /// <summary>
        /// Sets the combat camera as active.
        /// </summary>
        public void SetCombatCamera()
        {
            actionCamera.enabled = false;
            
            // The position is only restored when coming back from the action camera; an already
            // active combat camera keeps its place.
            if (!combatCamera.enabled)
            {
                // With a support tool selected the saved position is used. Otherwise the camera
                // goes to the last selected unit: to its stored position if the unit view is gone,
                // and to its live position unless IsActionCameraOff, in which case the saved
                // position is used.
                if (MonoSingleton<MapManager>.Instance.IsSupportToolSelected)
                {
                    combatCamera.RestorePosition();
                }
                else
                {
                    var unit = MonoSingleton<MapManager>.Instance.GetMapObjectByModelId<views.map.IUnitView>(MonoSingleton<MapManager>.Instance.LastSelectedUnitId);
                    if (unit == null)
                    {
                        combatCamera.RestorePositionAt(MonoSingleton<MapManager>.Instance.LastSelectedUnitPosition);
                    }
                    else
                    {
                        if (IsActionCameraOff)
                        {
                            combatCamera.RestorePosition();
                        }
                        else
                        {
                            combatCamera.RestorePositionAt(unit.Object.transform.position);
                        }
                    }
                }
            }

            combatCamera.enabled = true;
        }

        /// <summary>
        /// Sets the action camera as active.
        /// </summary>
        public void SetActionCamera()
        {
            // Ignored once the player has touched, so the combat camera keeps control.
            if (HasCameraActions)
            {
                combatCamera.enabled = false;
                actionCamera.enabled = true;
            }
        }

        /// <summary>
        /// Sets a rig for the action camera.
        /// </summary>
        /// <param name="rig">the camera rig</param>
        public void SetActionCameraRig(CameraRig rig)
        {
            // A null rig is passed on without configuration.
            if (rig != null)
                rig.SetConfiguration(ActionCameraConfiguration);
            actionCamera.SetRig(rig);
        }

        /// <summary>
        /// Sets the combat camera target point at the specified world position.
        /// </summary>
        /// <param name="worldPosition">a world position</param>
        /// <param name="callback"> callback fired once camera focus the target point</param>
        public void SetCombatCameraTargetPoint(Vector3 worldPosition, float zoom = -1, Action callback = null)
        {
            // A zoom of -1 and a null callback are defaults passed on unchanged.
            if (HasCameraActions)
                combatCamera.SetFollowingTarget(worldPosition, zoom, callback);
        }

        /// <summary>
        /// Sets the combat camera at the object with the specified id.
        /// </summary>
        /// <param name="objectId">a map object id</param>
        public void SetCombatCameraAt(ServerEntityKey objectId, float zoom = -1)
        {
            var mapObject = MonoSingleton<MapManager>.Instance.GetMapObjectByModelId<views.map.commons.BattleObjectViewBase>(objectId);
            // Nothing happens if no map object has that id or if scripted camera moves are off.
            if (mapObject != null && HasCameraActions)
                combatCamera.SetFollowingTarget(mapObject.Object.transform.position, zoom);
        }

        #endregion
    }
}
