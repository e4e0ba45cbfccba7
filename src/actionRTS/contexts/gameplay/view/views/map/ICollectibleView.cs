/*
 * Model-linked view for a collectible, with a single Collect call.
 */
using UnityEngine;
using com.elroria.actionRTS.contexts.main.model;

namespace com.elroria.actionRTS.contexts.gameplay.view.views.map
{
    public interface ICollectibleView : IModelReference
    {
        void Collect();
    }
}
