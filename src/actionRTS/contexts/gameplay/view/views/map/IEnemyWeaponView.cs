/*
 * Enemy weapon view that adds a boss tower flag and a hit effect shown on a target's destructible
 * view.
 */
using com.elroria.actionRTS.contexts.main.model;
using UnityEngine;

namespace com.elroria.actionRTS.contexts.gameplay.view.views.map
{
    public interface IEnemyWeaponView : IDestructibleView, IModelReference, IWeaponView
    {
        bool IsBossTower { get; }
        void DisplayHitEffectOnTarget(IDestructibleView targetView);
    }
}
