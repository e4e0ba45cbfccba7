// Stand-in for the EasyTouch input asset (EasyTouch, Gesture): a static hub of gesture events the game subscribes to.
// There is no touch hardware here; a host raises gestures, e.g. EasyTouch.RaiseSimpleTap(screenPosition).
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>One gesture as handed to the EasyTouch events.</summary>
public class Gesture {
    public int touchCount = 1;
    public Vector2 position;
    public Vector2 swipeVector;
    public float deltaPinch;
    public GameObject pickedObject;
    public GameObject pickedUIElement;
}

public static class EasyTouch {
    public static event Action<Gesture> On_Cancel, On_Cancel2Fingers;
    public static event Action<Gesture> On_TouchStart, On_TouchDown, On_TouchUp;
    public static event Action<Gesture> On_TouchStart2Fingers, On_TouchDown2Fingers, On_TouchUp2Fingers;
    public static event Action<Gesture> On_SimpleTap, On_SimpleTap2Fingers, On_DoubleTap, On_DoubleTap2Fingers;
    public static event Action<Gesture> On_LongTapStart, On_LongTap, On_LongTapEnd;
    public static event Action<Gesture> On_LongTapStart2Fingers, On_LongTap2Fingers, On_LongTapEnd2Fingers;
    public static event Action<Gesture> On_DragStart, On_Drag, On_DragEnd;
    public static event Action<Gesture> On_DragStart2Fingers, On_Drag2Fingers, On_DragEnd2Fingers;
    public static event Action<Gesture> On_SwipeStart, On_Swipe, On_SwipeEnd;
    public static event Action<Gesture> On_SwipeStart2Fingers, On_Swipe2Fingers, On_SwipeEnd2Fingers;
    public static event Action<Gesture> On_Pinch, On_PinchIn, On_PinchOut, On_PinchEnd;
    public static event Action<Gesture> On_Twist, On_TwistEnd;
    public static event Action<Gesture> On_OverUIElement, On_UIElementTouchUp;

    private static readonly List<Camera> cameras = new List<Camera>();

    /// <summary>Adds a camera used to pick the touched object.</summary>
    public static void AddCamera(Camera cam, bool guiCam) {
        if (cam != null && !cameras.Contains(cam)) cameras.Add(cam);
    }

    public static void RemoveCamera(Camera cam) { cameras.Remove(cam); }

    /// <summary>
    /// Host entry: a one-finger tap at a screen position. The touched object is picked by a physics ray through the
    /// registered cameras (or Camera.main). Raises On_TouchStart, On_TouchDown, On_TouchUp, then On_SimpleTap.
    /// </summary>
    public static Gesture RaiseSimpleTap(Vector2 position) { return RaiseSimpleTap(position, Pick(position)); }

    /// <summary>Host entry: a tap whose touched object the host already knows.</summary>
    public static Gesture RaiseSimpleTap(Vector2 position, GameObject pickedObject) {
        Gesture g = new Gesture { position = position, pickedObject = pickedObject };
        On_TouchStart?.Invoke(g);
        On_TouchDown?.Invoke(g);
        On_TouchUp?.Invoke(g);
        On_SimpleTap?.Invoke(g);
        return g;
    }

    private static GameObject Pick(Vector2 position) {
        // A camera of a scene since unloaded is gone, as the EasyTouch object of that scene is.
        cameras.RemoveAll(c => c == null);
        List<Camera> order = new List<Camera>(cameras);
        if (order.Count == 0 && Camera.main != null) order.Add(Camera.main);
        for (int i = order.Count - 1; i >= 0; i--) {
            Camera cam = order[i];
            if (cam == null || !cam.isActiveAndEnabled) continue;
            RaycastHit hit;
            if (Physics.Raycast(cam.ScreenPointToRay(position), out hit)) return hit.collider.gameObject;
        }
        return null;
    }
}
