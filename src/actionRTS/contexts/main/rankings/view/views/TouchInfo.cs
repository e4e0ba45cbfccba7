/*
 * Swipe-tracking state for one touch: the directions to detect, where and when the touch began,
 * the direction still being tested, the completed direction and the detection status. The
 * constructor starts the state as Horizontal. ResetWithTouch restarts tracking from a new pointer
 * event, taking its position and Time.time and resetting the state to the directions to detect.
 */
using UnityEngine;

namespace com.elroria.actionRTS.contexts.main.rankings.view.views
{
    public class TouchInfo 
    {
        public SwipeDirection   SwipesToDetect;
        public Vector2          StartPoint;
        public float            StartTime;
        public SwipeDirection   SwipeDetectionState;
        public SwipeDirection   CompletedSwipeDirection;
        public SwipeDetectionStatus SwipeDetectionStatus;

        public TouchInfo(SwipeDirection swipesToDetect)
        {
            this.SwipesToDetect = swipesToDetect;
            this.StartPoint = Vector2.zero;
            this.StartTime = 0;
            this.SwipeDetectionState = SwipeDirection.Horizontal;
            this.CompletedSwipeDirection = default(SwipeDirection);
            SwipeDetectionStatus = SwipeDetectionStatus.Waiting;
        }

        public void ResetWithTouch(UnityEngine.EventSystems.PointerEventData touch)
        {
            this.SwipeDetectionState = this.SwipesToDetect;
            this.StartPoint = touch.position;
            this.StartTime = Time.time;
            SwipeDetectionStatus = SwipeDetectionStatus.Waiting;
        }
    }
}
