using UnityEngine;

namespace com.elroria.actionRTS.utils.helpers
{
    /// <summary>
    /// Projections from the 3D world onto the UI canvas.
    /// </summary>
    public static class CameraHelper
    {
        /// <summary>
        /// Position of a world point on the canvas, in canvas units relative to the canvas centre
        /// (what a centre-anchored element's anchoredPosition takes). Without a camera or canvas the
        /// centre is returned.
        /// </summary>
        public static Vector2 WorldspacePositionInCanvasSpace(Camera camera, Vector3 worldPosition, RectTransform canvasRect)
        {
            if (camera == null || canvasRect == null)
            {
                return Vector2.zero;
            }

            Vector3 viewport = camera.WorldToViewportPoint(worldPosition);
            Vector2 size = canvasRect.sizeDelta;
            return new Vector2((viewport.x - 0.5f) * size.x, (viewport.y - 0.5f) * size.y);
        }

        /// <summary>
        /// True when the world point is in front of the camera and inside its view.
        /// </summary>
        public static bool IsObjectVisibleOnCamera(Camera camera, Vector3 worldPosition)
        {
            if (camera == null)
            {
                return false;
            }

            Vector3 viewport = camera.WorldToViewportPoint(worldPosition);
            return viewport.z > 0f && viewport.x >= 0f && viewport.x <= 1f && viewport.y >= 0f && viewport.y <= 1f;
        }
    }
}
