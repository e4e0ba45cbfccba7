/*
 * View side of a destructible: sounds for damage and destruction, an aim point transform, and
 * calls that show damage taken, play the destroy animation and report its duration.
 */
using com.elroria.actionRTS.audio.enums;
using com.elroria.actionRTS.contexts.main.model;
using UnityEngine;

namespace com.elroria.actionRTS.contexts.gameplay.view.views.map
{
    public interface IDestructibleView : IModelReference
    {
        AudioClipEnum DamagedSound { get; }
        AudioClipEnum DestroyedSound { get; }
        Transform AimPoint { get; }

        void TakeDamage(float healthTaken);
        void DestroyAnimation();
        float DestroyDuration();
    }
}
