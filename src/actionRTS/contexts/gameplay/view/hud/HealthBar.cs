/*
 * Draws a health gauge by scaling and shifting a bar in proportion to current over maximum points,
 * and hides the bar and its background at zero. SetInitialHealth must come first so that MaxPoints
 * is set.
 */
using com.elroria.actionRTS.commons;
using UnityEngine;

namespace com.elroria.actionRTS.contexts.gameplay.view.hud
{
    public class HealthBar : MonoBehaviourBase
    {
        public Transform background;
        public Transform bar;

        public float MaxPoints
        {
            get;
            private set;
        }

        public float CurrentPoints
        {
            get;
            private set;
        }

        private Vector3 startBarPosition;
        private Vector3 startBarScale;

        public void SetInitialHealth(float points)
        {
            MaxPoints = points;
            SetHealth(points);
        }

        public void SetHealth(float points)
        {
            // Stored as given; only the drawn value is clamped to 0..MaxPoints.
            CurrentPoints = points;

            points = Mathf.Clamp(points, 0, MaxPoints);

            float factor = points / MaxPoints;

            // Shifting by half the lost fraction keeps the +x end fixed. At factor 0.25 the bar
            // moves 0.375 and scales to 0.25, so a unit-wide bar centred at 0 spans 0.25 to 0.5.
            bar.localPosition = new Vector3(startBarPosition.x + (1 - factor) * 0.5f, startBarPosition.y, startBarPosition.z);
            bar.localScale = new Vector3(startBarScale.x * factor, startBarScale.y, startBarScale.z);

            bool activeGaugeVisibility = factor > 0f;
            bar.gameObject.SetActive(activeGaugeVisibility);
            background.gameObject.SetActive(activeGaugeVisibility);
        }

        public void RemoveHealth(float pointsTaken)
        {
            SetHealth(Mathf.Clamp(CurrentPoints - pointsTaken, 0, MaxPoints));
        }

        public override void Awake()
        {
            base.Awake();
            // Fixed base values, not read from the bar's transform.
            startBarPosition = Vector3.zero;
            startBarScale = Vector3.one;
        }
    }
}
