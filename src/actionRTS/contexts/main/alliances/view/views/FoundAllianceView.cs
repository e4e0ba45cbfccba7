/*
 * Runs the form for founding an alliance. The Found button stays interactable only while the name
 * field is not empty, editing either field clears that field's error text, and clicking the button
 * raises Found with the typed name and description. SetCost updates the button's cost display and
 * records whether the cost is zero or less, which is sent as CreateForFree. Callers set the error
 * texts through SetNameError and SetDescriptionError, using localization ids.
 */
#region

using System;
using com.elroria.actionRTS.commons.ui.view.views;
using com.elroria.actionRTS.contexts.main.alliances.view.signals.network.vos;
using com.elroria.actionRTS.localization.view.views;
using UnityEngine;
using UnityEngine.UI;

#endregion

namespace com.elroria.actionRTS.contexts.main.alliances.view.views
{
    public class FoundAllianceView : MonoBehaviour
    {
        [SerializeField]
        protected InputField Description;
        [SerializeField]
        protected TextLocalizer DescriptionError;
        [SerializeField]
        protected ButtonWithCostView FoundButton;
        [SerializeField]
        protected InputField Name;
        [SerializeField]
        protected TextLocalizer NameError;
        /// <summary>
        /// True when the last SetCost had a cost of zero or less, and false before any SetCost
        /// call. Example: SetCost(0, false) makes it true; SetCost(500, true) makes it false.
        /// </summary>
        private bool canFoundForFree;

        public event Action<FoundAllianceVo> Found;
        /// <summary>
        /// Only the name is checked; any description passes, including an empty one.
        /// </summary>
        private bool IsDataValid
        {
            get {
                return Name.text.Length > 0;
            }
        }

        public void SetCost(int cost, bool hasEnoughResources)
        {
            canFoundForFree = cost <= 0;
            FoundButton.SetCost(cost);
            FoundButton.UpdateHasEnoughResources(hasEnoughResources);
        }

        public void SetDescriptionError(string errorTextId)
        {
            DescriptionError.Text = errorTextId;
        }

        public void SetNameError(string errorTextId)
        {
            NameError.Text = errorTextId;
        }

        /// <summary>
        /// Both error texts start cleared, and the button state is set once here because
        /// onValueChanged only fires on later edits.
        /// </summary>
        protected void Awake()
        {
            FoundButton.Click += OnFoundButtonClicked;
            DescriptionError.Text = null;
            NameError.Text = null;

            Name.onValueChanged.AddListener(OnNameChanged);
            Description.onValueChanged.AddListener(OnDescriptionChanged);

            UpdateFoundButton();
        }

        protected void OnDestroy()
        {
            FoundButton.Click -= OnFoundButtonClicked;
            Name.onValueChanged.RemoveListener(OnNameChanged);
            Description.onValueChanged.RemoveListener(OnDescriptionChanged);
        }

        private void OnDescriptionChanged(string newDescription)
        {
            SetDescriptionError(null);
        }

        private void OnFound(FoundAllianceVo vo)
        {
            var eventHandler = Found;
            if (eventHandler != null)
            {
                eventHandler(vo);
            }
        }

        private void OnFoundButtonClicked()
        {
            FoundAllianceVo vo = new FoundAllianceVo()
                                 {
                                     Name = Name.text,
                                     Description = Description.text,
                                     CreateForFree = canFoundForFree
                                 };
            OnFound(vo);
        }

        /// <summary>
        /// Only name edits re-evaluate the button, because description edits cannot change
        /// IsDataValid.
        /// </summary>
        private void OnNameChanged(string newName)
        {
            UpdateFoundButton();
            SetNameError(null);
        }

        private void UpdateFoundButton()
        {
            FoundButton.SetInteractable(IsDataValid);
        }
    }
}
