/*
 * Extends CatmullRomSpline with a search for the curve point nearest to a given position. Knots
 * are ranked by straight-line distance to the position, and the two closest become the ends of an
 * arc-length interval. That interval is halved with FindPositionFromDistance until its end points
 * lie within accuracy of each other.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.elroria.actionRTS.extensions
{
    public static class CSCatmullRomSpline
    {
        /// <summary>
        /// Per-knot record used for ranking. Clone copies every field, and knotPosition, a Vector3
        /// struct, is copied by value.
        /// </summary>
        private class IndexDistanceTuple : ICloneable
        {
            public Int32 index;
            public Single distanceToPosition;
            public Single distanceFromStart;
            public Vector3 knotPosition;


            #region Cloneable implementation
            public object Clone()
            {
                return new IndexDistanceTuple
                {
                    index = this.index,
                    distanceToPosition = this.distanceToPosition,
                    distanceFromStart = this.distanceFromStart,
                    knotPosition = this.knotPosition
                };
            }
            #endregion

        }

        /// <summary>
        /// Orders ascending by distanceToPosition, so after Sort the nearest knot is at index 0;
        /// equal distances return 0.
        /// </summary>
        static Int32 CompareIndexDistanceTuples(IndexDistanceTuple x, IndexDistanceTuple y)
        {
            if (y.distanceToPosition > x.distanceToPosition)
            {
                return -1;
            }

            else if (y.distanceToPosition < x.distanceToPosition)
            {
                return 1;
            }

            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Requires at least one knot. The first and last knots are always added, so the sorted
        /// list has two or more entries even for a single knot. accuracy serves both as the snap
        /// radius to a knot and as the stop gap for the bisection.
        /// </summary>
        public static Vector3 GetCloserPositionInsideCurve(this CatmullRomSpline spline, Vector3 position, Single accuracy)
        {
            List<IndexDistanceTuple> index_distance_tuples = new List<IndexDistanceTuple>();

            // Takes only interior knots whose distanceFromStart is above -1; the end knots get
            // explicit arc lengths below.
            for (Int32 i = 1; i < spline.knots.Count - 1; i++)
            {
                if (spline.knots[i].distanceFromStart > -1)
                {
                    index_distance_tuples.Add(new IndexDistanceTuple
                    {
                        index = i,
                        distanceToPosition = Vector3.Distance(spline.knots[i].position, position),
                        distanceFromStart = spline.knots[i].distanceFromStart,
                        knotPosition = spline.knots[i].position
                    });
                }
            }

            index_distance_tuples.Add(new IndexDistanceTuple
            {
                index = 0,
                distanceToPosition = Vector3.Distance(spline.knots[0].position, position),
                distanceFromStart = 0,
                knotPosition = spline.knots[0].position
            });

            // The last knot's arc length is taken as the whole spline length.
            index_distance_tuples.Add(new IndexDistanceTuple
            {
                index = spline.knots.Count - 1,
                distanceToPosition = Vector3.Distance(spline.knots[spline.knots.Count - 1].position, position),
                distanceFromStart = spline.Length(),
                knotPosition = spline.knots[spline.knots.Count - 1].position
            });

            List<IndexDistanceTuple> sorted_list = CSList.Clone(index_distance_tuples);

            sorted_list.Sort(CompareIndexDistanceTuples);

            IndexDistanceTuple closerKnot = sorted_list[0];
            IndexDistanceTuple closerOfTheClosest;

            closerOfTheClosest = sorted_list[1];

            // A knot already within accuracy of the position is returned as it is, skipping the
            // search.
            if (Vector3.Distance(closerKnot.knotPosition, position) < accuracy)
            {
                return closerKnot.knotPosition;
            }

            Single s0 = closerKnot.distanceFromStart;
            Single s1 = closerOfTheClosest.distanceFromStart;

            Vector3 nearestPosition = closerKnot.knotPosition;
            Vector3 closerNeighborPosition = closerOfTheClosest.knotPosition;

            Single globalDistance = Vector3.Distance(nearestPosition, closerNeighborPosition);

            // Each pass keeps the closer endpoint as nearestPosition/s0 and moves the other end to
            // the arc-length midpoint, halving the gap. With s0 = 10 and s1 = 30, the middle is
            // 20; if the point at 30 is closer, s0 becomes 30 and the new far end sits at 20,
            // leaving a gap of 10.
            while (globalDistance > accuracy)
            {
                Single middlePoint = (s0 + s1) / 2;
                Single distance = Vector3.Distance(nearestPosition, position);
                Single distance2 = Vector3.Distance(closerNeighborPosition, position);

                if (distance2 < distance)
                {
                    nearestPosition = closerNeighborPosition;
                    s0 = s1;
                }

                s1 = middlePoint;
                closerNeighborPosition = spline.FindPositionFromDistance(middlePoint);
                globalDistance = Vector3.Distance(nearestPosition, closerNeighborPosition);
            }

            // The loop compares the endpoints before moving one, so the final pair is compared
            // once more here.
            if (Vector3.Distance(nearestPosition, position) < Vector3.Distance(closerNeighborPosition, position))
            {
                return nearestPosition;
            }
            else
            {
                return closerNeighborPosition;
            }
        }
    }
}
