/*
 * Unity's Awake builds the TransitionContext for this view, and Unity's Start then starts it,
 * which begins the scene transition.
 */
using com.elroria.actionRTS.contexts.transition;
using strange.extensions.context.impl;
using UnityEngine;

namespace com.elroria.actionRTS.contexts.transition.startup
{
    public class TransitionContextEntryPoint: ContextView
    {
        public void Awake()
        {
            context = new TransitionContext(this, true);
        }

        public void Start()
        {
            context.Start();
        }
    }
}
