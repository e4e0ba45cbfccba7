/*
 * Turns Unity UI drag events into at most one swipe event per drag. Each pointer id has a
 * TouchInfo record kept in a dictionary. OnBeginDrag hands the event to that record's
 * ResetWithTouch. Each OnDrag then narrows the record's set of candidate directions, which starts
 * from SwipesToDetect. A direction is struck out when a drag step moves against it, or when drift
 * on the other axis reaches AllowedVariance. The swipe completes once the distance from the start
 * point passes MinimumDistance while a matching candidate remains. The detector then raises
 * SwipeDetected and marks the record Done.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace com.elroria.actionRTS.contexts.main.rankings.view.views
{
    public class SwipeDetector : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler
    {
        /// <summary>
        /// Listeners receive the detector itself and the single direction that completed.
        /// </summary>
        public delegate void UISwipeDetectorDetectedSwipe(SwipeDetector sender, SwipeDirection direction);
        /// <summary>
        /// Cross-axis drift must stay strictly below this, in the units of
        /// PointerEventData.position.
        /// </summary>
        public float AllowedVariance = 35;
        /// <summary>
        /// Travel along the swipe axis must be strictly greater than this.
        /// </summary>
        public float MinimumDistance = 40;
        /// <summary>
        /// Overwritten on each detection as distance divided by TimeToSwipe, not by the real
        /// elapsed time. For example, 80 units with TimeToSwipe 0.5 gives 160.
        /// </summary>
        public float SwipeVelocity;
        public SwipeDirection SwipesToDetect = SwipeDirection.All;
        /// <summary>
        /// Keyed by pointerId. Entries are created on first use and never removed, so a record
        /// lives on between drags.
        /// </summary>
        private readonly Dictionary<int, TouchInfo> touchInfos = new Dictionary<int, TouchInfo>();
        /// <summary>
        /// Seconds allowed after StartTime. A value of zero or below turns the time limit off.
        /// </summary>
        public float TimeToSwipe = 0.5f;

        public event UISwipeDetectorDetectedSwipe SwipeDetected;

        #region IBeginDragHandler implementation

        public void OnBeginDrag(PointerEventData eventData)
        {
            TouchInfo touchInfo = GetTouchInfo(eventData.pointerId);
            touchInfo.ResetWithTouch(eventData);
        }

        #endregion

        #region IDragHandler implementation

        public void OnDrag(PointerEventData eventData)
        {
            TouchInfo touchInfo = GetTouchInfo(eventData.pointerId);

            // On success the status is set to Done, so later OnDrag calls in the same drag fail
            // the Waiting check and cannot fire again.
            if (ProcessTouchInfoWithTouch(touchInfo, eventData) == true)
            {
                OnSwipeDetected(touchInfo.CompletedSwipeDirection);
                touchInfo.SwipeDetectionStatus = SwipeDetectionStatus.Done;
            }
        }

        #endregion

        #region IEndDragHandler implementation

        public void OnEndDrag(PointerEventData eventData)
        {
            // Implementation can safely be empty for our purposes
        }

        #endregion

        /// <summary>
        /// Looks up the record for a pointer, creating one with the current SwipesToDetect when
        /// none exists yet.
        /// </summary>
        private TouchInfo GetTouchInfo(int pointerId)
        {
            TouchInfo touchInfo;

            if (touchInfos.TryGetValue(pointerId, out touchInfo) == false)
            {
                touchInfo = new TouchInfo(SwipesToDetect);
                touchInfos[pointerId] = touchInfo;
            }

            return touchInfo;
        }

        private void OnSwipeDetected(SwipeDirection direction)
        {
            if (SwipeDetected != null)
            {
                SwipeDetected(this, direction);
            }
        }

        /// <summary>
        /// Returns true only when a direction completes, and stores it in CompletedSwipeDirection.
        /// Candidates are checked in the order Left, Right, Up, Down, and the first to qualify
        /// wins.
        /// </summary>
        private bool ProcessTouchInfoWithTouch(TouchInfo touchInfo, PointerEventData eventData)
        {
            if (touchInfo.SwipeDetectionStatus != SwipeDetectionStatus.Waiting)
            {
                return false;
            }

            // For example, with a start at 10.0 s, a check at 10.6 s and a limit of 0.5, the drag
            // is marked Failed and ignored until the next reset.
            if (TimeToSwipe > 0 && Time.time - touchInfo.StartTime > TimeToSwipe)
            {
                touchInfo.SwipeDetectionStatus = SwipeDetectionStatus.Failed;
                return false;
            }

            // Only this step's delta counts. A step of (3, -1) removes Left and Up, while a zero
            // component removes nothing.
            if (eventData.delta.x > 0) // right
            {
                // remove left direction
                touchInfo.SwipeDetectionState = touchInfo.SwipeDetectionState & (~SwipeDirection.Left);
            }
            if (eventData.delta.x < 0) // left
            {
                // remove Right direction
                touchInfo.SwipeDetectionState = touchInfo.SwipeDetectionState & (~SwipeDirection.Right);
            }
            if (eventData.delta.y < 0) // down
            {
                // remove Up direction
                touchInfo.SwipeDetectionState = touchInfo.SwipeDetectionState & (~SwipeDirection.Up);
            }
            if (eventData.delta.y > 0) // up
            {
                // remove Down direction
                touchInfo.SwipeDetectionState = touchInfo.SwipeDetectionState & (~SwipeDirection.Down);
            }

            // Distances are measured from the recorded start point, not summed from deltas.
            float deltaX = Math.Abs(touchInfo.StartPoint.x - eventData.position.x);
            float deltaY = Math.Abs(touchInfo.StartPoint.y - eventData.position.y);

            // For example, a start at (100,100) and a position of (40,110) give deltaX 60 > 40 and
            // deltaY 10 < 35, so Left completes. With deltaY 40, Left is struck out for the rest
            // of this drag.
            if ((touchInfo.SwipeDetectionState & SwipeDirection.Left) > 0 && deltaX > MinimumDistance)
            {
                if (deltaY < AllowedVariance)
                {
                    touchInfo.CompletedSwipeDirection = SwipeDirection.Left;
                    SwipeVelocity = deltaX / TimeToSwipe;
                    return true;
                }
                // remove left if variance is surpassed
                touchInfo.SwipeDetectionState = touchInfo.SwipeDetectionState & (~SwipeDirection.Left);
            }

            if ((touchInfo.SwipeDetectionState & SwipeDirection.Right) > 0 && deltaX > MinimumDistance)
            {
                if (deltaY < AllowedVariance)
                {
                    touchInfo.CompletedSwipeDirection = SwipeDirection.Right;
                    SwipeVelocity = deltaX / TimeToSwipe;
                    return true;
                }
                // remove right if variance is surpassed
                touchInfo.SwipeDetectionState = touchInfo.SwipeDetectionState & (~SwipeDirection.Right);
            }

            // Vertical checks run only after no horizontal direction completed in this call.
            if ((touchInfo.SwipeDetectionState & SwipeDirection.Up) > 0 && deltaY > MinimumDistance)
            {
                if (deltaX < AllowedVariance)
                {
                    touchInfo.CompletedSwipeDirection = SwipeDirection.Up;
                    SwipeVelocity = deltaY / TimeToSwipe;
                    return true;
                }
                // remove up if variance is surpassed
                touchInfo.SwipeDetectionState = touchInfo.SwipeDetectionState & (~SwipeDirection.Up);
            }

            if ((touchInfo.SwipeDetectionState & SwipeDirection.Down) > 0 && deltaY > MinimumDistance)
            {
                if (deltaX < AllowedVariance)
                {
                    touchInfo.CompletedSwipeDirection = SwipeDirection.Down;
                    SwipeVelocity = deltaY / TimeToSwipe;
                    return true;
                }
                // remove down if variance is surpassed
                touchInfo.SwipeDetectionState = touchInfo.SwipeDetectionState & (~SwipeDirection.Down);
            }

            return false;
        }
    }
}
