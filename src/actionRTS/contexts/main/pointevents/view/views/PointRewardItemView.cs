/*
 * Draws one point reward's requirement and lock state. SetRequiredPoints shows the number only
 * when it is positive, SetLockState toggles the lock and the checkmark, and Init combines the two
 * by comparing available with required points.
 */
using System;
using com.elroria.actionRTS.localization.view.views;
using UnityEngine;

namespace com.elroria.actionRTS.contexts.main.pointevents.view.views
{
    public class PointRewardItemView : MonoBehaviour
    {
        public enum LockState
        {
            None,
            Locked,
            Unlocked,
        }

        [SerializeField, Tooltip("Lock to show when required points not reached")]
        protected GameObject Lock;
        [SerializeField]
        protected GameObject Checkmark;
        [SerializeField]
        protected NumberLocalizer RequiredPoints;
        [SerializeField]
        protected GameObject RequiredPointsContainer;

        /// <summary>
        /// A positive requirement is Locked while availablePoints is below it and Unlocked once it
        /// is equal or above; for example, 300 of 500 is Locked and 500 of 500 is Unlocked. A
        /// requirement of 0 or less gets None.
        /// </summary>
        public void Init(long requiredPoints, long availablePoints)
        {
            SetRequiredPoints(requiredPoints);
            if (requiredPoints > 0L)
            {
                SetLockState(availablePoints < requiredPoints ? LockState.Locked : LockState.Unlocked);
            }
            else
            {
                SetLockState(LockState.None);
            }
        }

        public void SetLockState(LockState lockState)
        {
            switch (lockState)
            {
                case LockState.None:
                    Checkmark.SetActive(false);
                    Lock.SetActive(false);
                    break;
                case LockState.Locked:
                    Checkmark.SetActive(false);
                    Lock.SetActive(true);
                    break;
                case LockState.Unlocked:
                    Checkmark.SetActive(true);
                    Lock.SetActive(false);
                    break;
                // Reached only by values cast into LockState that lie outside its three members.
                default:
                    throw new ArgumentOutOfRangeException("lockState", lockState, null);
            }
        }

        /// <summary>
        /// Zero or a negative value hides the whole container instead of showing the number.
        /// </summary>
        public void SetRequiredPoints(long requiredPoints)
        {
            if (requiredPoints > 0L)
            {
                RequiredPointsContainer.SetActive(true);
                RequiredPoints.Value = requiredPoints;
            }
            else
            {
                RequiredPointsContainer.SetActive(false);
            }
        }
    }
}
