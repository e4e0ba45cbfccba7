/*
 * Links a view to its model through a settable server entity key and exposes the view's
 * GameObject.
 */
using com.elroria.actionRTS.contexts.main.model;
using UnityEngine;

namespace com.elroria.actionRTS.contexts.gameplay.view.views.map
{
    public interface IModelReference
    {
        ServerEntityKey ModelUniqueId { get; set; }
        GameObject Object { get; }
    }
}
