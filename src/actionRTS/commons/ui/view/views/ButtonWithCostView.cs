/*
 * Wraps the Button on the same GameObject: Awake hooks the button's click to OnClick, which raises
 * Click. The cost methods change only the shown text and its colour. Nothing here checks payment,
 * so Click fires even when HasEnoughResources is false, and callers decide what to do.
 */
using System;
using Core.Localization;
using UnityEngine;
using UnityEngine.UI;

namespace com.elroria.actionRTS.commons.ui.view.views
{
    /// <summary>
    /// A button that shows a price. The price text turns to the missing colour when the player
    /// cannot pay it; Click is raised on every tap.
    /// </summary>
    [RequireComponent(typeof(Button))]
    public class ButtonWithCostView : MonoBehaviour
    {
        public Text CostText;
        public Color EnoughResourcesColor = Color.white;
        public Color MissingResourcesColor = Color.red;

        private Button button;

        public event Action Click;

        public long Cost { get; private set; }

        /// <summary>
        /// Stays true until UpdateHasEnoughResources is first called, so the cost text keeps its
        /// prefab colour until then.
        /// </summary>
        public bool HasEnoughResources { get; private set; } = true;

        protected void Awake()
        {
            button = GetComponent<Button>();
            button.onClick.AddListener(OnClick);
        }

        public void SetCost(long cost)
        {
            Cost = cost;
            if (CostText != null)
            {
                CostText.text = Localize.Number(cost);
            }
        }

        public void UpdateHasEnoughResources(bool hasEnoughResources)
        {
            HasEnoughResources = hasEnoughResources;
            if (CostText != null)
            {
                CostText.color = hasEnoughResources ? EnoughResourcesColor : MissingResourcesColor;
            }
        }

        /// <summary>
        /// Also works before Awake, because it fetches the Button directly when none is cached yet.
        /// </summary>
        public void SetInteractable(bool interactable)
        {
            (button ?? GetComponent<Button>()).interactable = interactable;
        }

        public void OnClick()
        {
            Action handler = Click;
            if (handler != null)
            {
                handler();
            }
        }
    }
}
