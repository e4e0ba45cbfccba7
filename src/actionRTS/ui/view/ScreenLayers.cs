using System;
using com.elroria.actionRTS.commons.ui.view.views;
using com.elroria.actionRTS.ui.enums;
using UnityEngine;

namespace com.elroria.actionRTS.ui.view
{
    /// <summary>
    /// The containers screens are placed in: one per panel layer plus one for dialogs, children of
    /// the scene's CanvasView, or of a "UIRoot" object made on demand when the scene has none.
    /// Containers are ordered back to front: World, HUD, Priority, dialogs, Loading, Foreground,
    /// Debug.
    /// </summary>
    public static class ScreenLayers
    {
        public const string DialogLayerName = "Dialogs";

        private static readonly string[] Order =
        {
            PanelLayerType.World.ToString(), PanelLayerType.HUD.ToString(), PanelLayerType.Priority.ToString(),
            DialogLayerName, PanelLayerType.Loading.ToString(), PanelLayerType.Foreground.ToString(),
            PanelLayerType.Debug.ToString()
        };

        private static GameObject fallbackRoot;

        public static Transform Root
        {
            get
            {
                if (CanvasView.Instance != null)
                {
                    return CanvasView.Instance.transform;
                }
                if (fallbackRoot == null)
                {
                    fallbackRoot = new GameObject("UIRoot", typeof(RectTransform));
                }
                return fallbackRoot.transform;
            }
        }

        public static Transform GetLayer(PanelLayerType layer)
        {
            return GetContainer(layer.ToString());
        }

        public static Transform DialogLayer
        {
            get { return GetContainer(DialogLayerName); }
        }

        private static Transform GetContainer(string name)
        {
            Transform root = Root;
            Transform container = root.Find(name);
            if (container == null)
            {
                container = new GameObject(name, typeof(RectTransform)).transform;
                container.SetParent(root, false);
            }

            // Keep the containers in back-to-front order behind anything else on the canvas.
            int index = 0;
            foreach (string layerName in Order)
            {
                Transform layer = root.Find(layerName);
                if (layer != null)
                {
                    layer.SetSiblingIndex(index++);
                }
            }
            return container;
        }
    }
}
