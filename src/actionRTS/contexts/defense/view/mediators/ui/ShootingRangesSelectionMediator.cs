/*
 * Forwards the shooting-range selection from ShootingRangesSelectionView to DefenseStateManager.
 * The handler is attached before View.Init runs, so a selection change raised during Init also
 * reaches the manager.
 */
using com.elroria.actionRTS.commons;
using com.elroria.actionRTS.contexts.defense.view.views.map;
using com.elroria.actionRTS.contexts.defense.view.views.ui;
using com.elroria.actionRTS.contexts.defense.view.managers;
using strange.extensions.mediation.impl;

namespace com.elroria.actionRTS.contexts.defense.view.mediators.ui
{
    public class ShootingRangesSelectionMediator : Mediator
    {
        [Inject]
        public ShootingRangesSelectionView View { get; set; }

        public override void OnRegister()
        {
            base.OnRegister();
            View.SelectionChanged += OnSelectionChanged;
            View.Init();
        }

        public override void OnRemove()
        {
            View.SelectionChanged -= OnSelectionChanged;
            // The handler is detached before base cleanup, the reverse of the order in OnRegister.
            base.OnRemove();
        }

        private void OnSelectionChanged(ShootingRangeType shootingRangeSelection)
        {
            // Each change overwrites the manager's setting; the mediator keeps no copy of its own.
            DefenseStateManager.Instance.ShootingRangeOptions = shootingRangeSelection;
        }
    }
}
