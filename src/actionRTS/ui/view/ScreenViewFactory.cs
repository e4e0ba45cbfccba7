using System;
using com.elroria.actionRTS.ui.view.views;
using com.elroria.actionRTS.ui.vos;
using com.elroria.assetbundle.assetprovider;
using com.elroria.ggLog;
using UnityEngine;
using Object = UnityEngine.Object;

namespace com.elroria.actionRTS.ui.view
{
    /// <summary>
    /// Makes and removes screen views. A screen's prefab is the asset named by its identifier's
    /// AssetId; the copy gets the screen's VO before it wakes up, registers with the context that
    /// mediates its view type (StrangeIoC view registration) and so gets its mediator, which reads the
    /// properties once every object of the copy is awake. Removing a
    /// screen destroys the copy at once, which removes the mediator too.
    /// </summary>
    public static class ScreenViewFactory
    {
        /// <summary>
        /// Loads the prefab and creates the view in the container. The callback receives the view,
        /// or null when the prefab is missing or carries no ScreenView.
        /// </summary>
        public static void Create(AScreenVO vo, Transform container, Action<ScreenView> onCreated)
        {
            AssetProvider provider = AssetProvider.Instance;
            if (provider == null)
            {
                GGLog.LogError("[UI] No asset provider to load screen " + vo.Id, LogMessageType.UserInterface);
                onCreated(null);
                return;
            }
            provider.GetAsset<GameObject>(vo.Id.AssetId, prefab => onCreated(Instantiate(vo, prefab, container)));
        }

        public static ScreenView Instantiate(AScreenVO vo, GameObject prefab, Transform container)
        {
            if (prefab == null)
            {
                GGLog.LogError("[UI] Screen asset not found: " + vo.Id.AssetId, LogMessageType.UserInterface);
                return null;
            }
            ScreenView template = prefab.GetComponentInChildren<ScreenView>(true);
            if (template == null)
            {
                GGLog.LogError("[UI] Screen asset " + vo.Id.AssetId + " has no ScreenView", LogMessageType.UserInterface);
                return null;
            }

            // The copy is made inactive and wakes (and so meets its mediator) only once it holds the VO:
            // Instantiate does not copy the template's ScreenVO, which is not serialized.
            bool prefabActive = prefab.activeSelf;
            prefab.SetActive(false);
            GameObject copy;
            try
            {
                copy = Object.Instantiate(prefab, container, false);
            }
            finally
            {
                prefab.SetActive(prefabActive);
            }

            copy.name = vo.Id.AssetId;
            ScreenView view = copy.GetComponentInChildren<ScreenView>(true);
            view.ScreenVO = vo;
            vo.View = view;
            if (!copy.activeSelf)
            {
                view.IsWaking = true;
                copy.SetActive(true);
                view.IsWaking = false;
                // Part of the copy's waking: what it throws is logged as an Awake's exception is, and the opening goes on.
                try
                {
                    view.NotifyPropertiesChanged();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
            copy.transform.SetAsLastSibling();
            return view;
        }

        /// <summary>Destroys the screen's view (and with it the view's mediators).</summary>
        public static void Destroy(AScreenVO vo)
        {
            ScreenView view = vo.View;
            vo.View = null;
            if (view != null)
            {
                Object.DestroyImmediate(view.gameObject);
            }
        }
    }
}
