using System.Collections.Generic;
using UnityEngine;

namespace com.elroria.actionRTS.contexts.gameplay.view.utils
{
    public static class AnimationUtils
    {
        /// <summary>
        /// Returns a copy of the path in which each interior point is averaged with the points
        /// after it. The first and last points are never moved.
        /// </summary>
        public static List<Vector3> SmoothPath(List<Vector3> path, float factor)
        {
            // smooth factor relative to number of path segments
            float f = factor / 25f * 2 + 1; 
            // A factor of 0 or less returns the same list instance, not a copy.
            if (f <= 1)
            {
                return path;
            }

            // The count of points in the averaging window. When f is fractional, the last point of
            // the window gets only partial weight.
            float lastHalfPoint = Mathf.Ceil(f);
            List<Vector3> smoothPath = new List<Vector3>(path);
            for (int i = 1; i < smoothPath.Count - 1; ++i)
            {

                Vector3 position = smoothPath[i];
                int independentPointsCount = 1;
                // Forward points are read from the original path. Each smoothed point therefore
                // depends only on unsmoothed input, not on points already moved in this pass.
                for (int j = i + 1; j < i + lastHalfPoint && j < path.Count; ++j)
                {
                    independentPointsCount++;
                    if(independentPointsCount < lastHalfPoint || f == lastHalfPoint)
                    {
                        position += path[j];
                    }
                    else // in case we are at the middle point and no need to take the full weight of it.
                    {
                        // Example: f = 1.5 and lastHalfPoint = 2 give a weight of 0.5. The added
                        // point is then the midpoint between path[j-1] and path[j].
                        float weightFactor = f + 1 - lastHalfPoint; // for the half segment weight factor will be (0.5..1.0]
                        // smoothPath[j] and smoothPath[j-1] have not been written yet at this
                        // point, because j-1 >= i. They still hold the original values.
                        Vector3 surroundingSegmentVector = smoothPath[j] - smoothPath[j - 1];
                        surroundingSegmentVector *= weightFactor; // in case of 1 it will be exactly half vector
                        position += path[j - 1] + surroundingSegmentVector;
                    }
                }

                // make average
                position /= independentPointsCount;
                // The result is written only after the window is summed, so later reads of
                // smoothPath[i] in the same pass see the new value.
                smoothPath[i] = position;

            }

            return smoothPath;
        }
    }
}
