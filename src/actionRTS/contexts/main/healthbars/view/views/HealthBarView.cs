using com.elroria.actionRTS.commons.ui.view.views;
using com.elroria.actionRTS.localization.view.views;
using UnityEngine;
using UnityEngine.UI;

namespace com.elroria.actionRTS.contexts.main.healthbars.view.views
{
    /// <summary>
    /// Health bar over a map object: fill for the remaining health, level, a name shown on demand
    /// and a bold outline for marked targets. The panel switches it on and off by visibility.
    /// </summary>
    public class HealthBarView : WorldObjectTrackerView
    {
        [SerializeField] protected Image HealthFill;
        [SerializeField] protected Text LevelText;
        [SerializeField] protected TextLocalizer NameText;
        [SerializeField] protected GameObject NameContainer;
        [SerializeField] protected GameObject BoldOutline;

        private float maxHealth;
        private float health;

        /// <summary>
        /// A bar that is not visible stays hidden whatever the camera sees.
        /// </summary>
        public bool IsVisible
        {
            get { return isVisible; }
            set
            {
                isVisible = value;
                if (!value)
                    gameObject.SetActive(false);
            }
        }

        private bool isVisible = true;

        public void SetMaxHealth(long value)
        {
            maxHealth = value;
            UpdateFill();
        }

        public void SetHealth(long value)
        {
            health = value;
            UpdateFill();
        }

        /// <summary>
        /// Health does not go below zero.
        /// </summary>
        public void RemoveHealth(float damage)
        {
            health = Mathf.Max(0f, health - damage);
            UpdateFill();
        }

        public void SetUnitLevel(int level)
        {
            if (LevelText != null)
                LevelText.text = level.ToString();
        }

        public void SetUnitNameTextId(string textId)
        {
            if (NameText != null)
                NameText.Text = textId;
        }

        public void ShowName(bool visible)
        {
            if (NameContainer != null)
                NameContainer.SetActive(visible);
        }

        public void SetBoldOutline(bool bold)
        {
            if (BoldOutline != null)
                BoldOutline.SetActive(bold);
        }

        private void UpdateFill()
        {
            if (HealthFill != null)
                HealthFill.fillAmount = maxHealth > 0f ? health / maxHealth : 0f;
        }
    }
}
