// Stand-in for the "Spline Trail Renderer" asset (SplineTrailRenderer, CatmullRomSpline, Knot): the Catmull-Rom spline
// with arc-length parametrisation is real; the renderer draws nothing (no meshes here).
using System.Collections.Generic;
using UnityEngine;

public class Knot {
    public Vector3 position;
    /// <summary>Arc length from the curve start; -1 for the two outer control knots or before Parametrize.</summary>
    public float distanceFromStart = -1f;

    public Knot(Vector3 position) { this.position = position; }
}

/// <summary>
/// The curve passes through knots[1] .. knots[Count - 2]; the first and last knots only steer its ends, so callers
/// repeat the end points to get a curve that starts and ends on them.
/// </summary>
public class CatmullRomSpline {
    private const int SamplesPerSegment = 16;
    public List<Knot> knots = new List<Knot>();

    public void Clear() { knots.Clear(); }

    /// <summary>Fills distanceFromStart of the curve knots with their arc length from knots[1].</summary>
    public void Parametrize() {
        foreach (Knot k in knots) k.distanceFromStart = -1f;
        if (knots.Count < 4) return;
        knots[1].distanceFromStart = 0f;
        for (int i = 1; i < knots.Count - 2; i++) {
            float length = 0f;
            Vector3 previous = knots[i].position;
            for (int s = 1; s <= SamplesPerSegment; s++) {
                Vector3 point = Segment(i, (float)s / SamplesPerSegment);
                length += Vector3.Distance(previous, point);
                previous = point;
            }
            knots[i + 1].distanceFromStart = knots[i].distanceFromStart + length;
        }
    }

    public float Length() { return knots.Count < 4 ? 0f : Mathf.Max(0f, knots[knots.Count - 2].distanceFromStart); }

    /// <summary>Point at the given arc length from the start (clamped to the curve); needs Parametrize first.</summary>
    public Vector3 FindPositionFromDistance(float distance) {
        if (knots.Count == 0) return Vector3.zero;
        if (knots.Count < 4) return knots[0].position;
        distance = Mathf.Clamp(distance, 0f, Length());
        for (int i = 1; i < knots.Count - 2; i++) {
            float a = knots[i].distanceFromStart, b = knots[i + 1].distanceFromStart;
            if (distance <= b || i == knots.Count - 3) return Segment(i, b > a ? Mathf.Clamp01((distance - a) / (b - a)) : 0f);
        }
        return knots[knots.Count - 2].position;
    }

    // Curve between knots[i] and knots[i + 1] at u in 0..1.
    private Vector3 Segment(int i, float u) {
        Vector3 p0 = knots[i - 1].position, p1 = knots[i].position, p2 = knots[i + 1].position, p3 = knots[i + 2].position;
        return 0.5f * ((2f * p1) + (p2 - p0) * u + (2f * p0 - 5f * p1 + 4f * p2 - p3) * (u * u) + (3f * p1 - p0 - 3f * p2 + p3) * (u * u * u));
    }
}

public class SplineTrailRenderer : MonoBehaviour {
    public CatmullRomSpline spline = new CatmullRomSpline();
    public Color vertexColor = Color.white;

    /// <summary>Drops the drawn trail; the spline's knots are kept (callers clear those separately).</summary>
    public void Clear() { }
}
