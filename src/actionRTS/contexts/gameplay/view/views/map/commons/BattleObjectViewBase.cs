/*
 * Base view for map buildings and units that carries the server entity key and reports to
 * MapManager. MarkAsDestroyed flags that key as destroyed. OnDestroy removes the map object
 * registered under it. Both calls are skipped when no MapManager instance exists.
 */
using com.elroria.actionRTS.commons;
using com.elroria.actionRTS.contexts.gameplay.view.managers;
using com.elroria.actionRTS.contexts.main.model;

using UnityEngine;
using UnityEngine.EventSystems;

using strange.extensions.mediation.impl;

namespace com.elroria.actionRTS.contexts.gameplay.view.views.map.commons
{
    /// @ingroup Gameplay_View
    /// @brief Universal class for map view objects, buildings and units

    public class BattleObjectViewBase : View, IModelReference
    {
        public ServerEntityKey ModelUniqueId
        {
            get;
            set;
        }

        public GameObject Object
        {
            get { return gameObject; }
        }
        
        public void MarkAsDestroyed()
        {
            if (MonoSingleton<MapManager>.HasInstance)
            {
                MonoSingleton<MapManager>.Instance.MarkAsDestroyedObject(ModelUniqueId);
            }
        }

        protected override void OnDestroy()
        {
            // Base teardown runs before the map entry is removed.
            base.OnDestroy();

            if (MonoSingleton<MapManager>.HasInstance)
            {
                MonoSingleton<MapManager>.Instance.RemoveMapObjectByModelId(ModelUniqueId);
            }
        }
    }
}
