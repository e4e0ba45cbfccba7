// Stand-in for the iTween animation library: MoveTo/MoveBy/RotateBy/LookTo tweens driven by a component's Update (so
// EngineHost.Tick advances them), path sampling helpers, and iTween's hash keys: "time", "delay", "easetype",
// "easefunction", "space", "oncomplete"/"oncompletetarget"/"oncompleteparams", "onupdate"/"onupdatetarget"/"onupdateparams".
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
    /// <summary>
    /// Only four of iTween's ease types exist in this stub; iTween itself offers many more curves.
    /// </summary>
    public enum EaseType { linear, easeInCubic, easeOutSine, custom }

    public delegate float EasingFunction(float start, float end, float value);

    private Hashtable args;
    private float duration, delay, elapsed;
    private EasingFunction ease;
    private Action begin;
    private Action<float> step;   // receives the eased progress 0..1
    private bool started, stopped;

    /// <summary>Builds the argument table from alternating key/value pairs.</summary>
    public static Hashtable Hash(params object[] args) {
        Hashtable table = new Hashtable(args.Length / 2);
        // With an odd number of arguments, this stub silently drops the last key; iTween's Hash
        // logs an error and returns null.
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    /// <summary>Moves to "position", or along "path" (starting from the current position).</summary>
    public static void MoveTo(GameObject target, Hashtable args) {
        if (target == null) return;
        iTween t = Launch(target, args);
        Transform tr = target.transform;
        Vector3 from = Vector3.zero;
        Vector3[] path = null;
        bool orient = Get(args, "orienttopath", false);
        bool yOnly = Get<string>(args, "axis", null) == "y";
        float lookAhead = Get(args, "lookahead", 0.05f);
        t.begin = () => {
            from = tr.position;
            if (Get<object>(args, "path", null) is Vector3[] points && points.Length > 0) {
                path = new Vector3[points.Length + 1];
                path[0] = from;
                Array.Copy(points, 0, path, 1, points.Length);
            } else {
                path = new[] { from, Get(args, "position", from) };
            }
        };
        t.step = p => {
            tr.position = path.Length == 2 ? Vector3.LerpUnclamped(path[0], path[1], p) : PointOnPath(path, p);
            if (orient) {
                Vector3 ahead = path.Length == 2 ? path[1] - path[0] : PointOnPath(path, Mathf.Min(1f, p + lookAhead)) - tr.position;
                Face(tr, ahead, yOnly);
            }
        };
    }

    /// <summary>Moves by "amount", in "space" (Space.Self by default).</summary>
    public static void MoveBy(GameObject target, Hashtable args) {
        if (target == null) return;
        iTween t = Launch(target, args);
        Transform tr = target.transform;
        Vector3 amount = Get(args, "amount", Vector3.zero);
        Space space = Get(args, "space", Space.Self);
        Vector3 start = Vector3.zero, delta = Vector3.zero;
        t.begin = () => { start = tr.position; delta = space == Space.World ? amount : tr.TransformDirection(amount); };
        t.step = p => tr.position = start + delta * p;
    }

    /// <summary>Rotates by "amount" given in full turns per axis (0.25 = 90 degrees), in "space" (Self by default).</summary>
    public static void RotateBy(GameObject target, Hashtable args) {
        if (target == null) return;
        iTween t = Launch(target, args);
        Transform tr = target.transform;
        Vector3 degrees = Get(args, "amount", Vector3.zero) * 360f;
        Space space = Get(args, "space", Space.Self);
        Quaternion start = Quaternion.identity;
        t.begin = () => start = tr.rotation;
        t.step = p => {
            Quaternion turn = Quaternion.Euler(degrees * p);
            tr.rotation = space == Space.World ? turn * start : start * turn;
        };
    }

    /// <summary>Turns to face "looktarget" (a Vector3 or Transform); "axis" = "y" limits it to a turn about y.</summary>
    public static void LookTo(GameObject target, Hashtable args) {
        if (target == null) return;
        iTween t = Launch(target, args);
        Transform tr = target.transform;
        bool yOnly = Get<string>(args, "axis", null) == "y";
        Quaternion start = Quaternion.identity, end = Quaternion.identity;
        t.begin = () => {
            object look = Get<object>(args, "looktarget", null);
            Vector3 point = look is Transform lt ? lt.position : look is Vector3 v ? v : tr.position + tr.forward;
            start = tr.rotation;
            Face(tr, point - tr.position, yOnly);
            end = tr.rotation;
            tr.rotation = start;
        };
        t.step = p => tr.rotation = Quaternion.Slerp(start, end, p);
    }

    /// <summary>Stops every tween on the object; their callbacks no longer fire.</summary>
    public static void Stop(GameObject target) {
        if (target == null) return;
        foreach (iTween t in target.GetComponents<iTween>()) { t.stopped = true; Destroy(t); }
    }

    /// <summary>Point at fraction percent (0..1) of a Catmull-Rom curve through the points; each segment takes an equal share.</summary>
    public static Vector3 PointOnPath(Vector3[] path, float percent) {
        if (path == null || path.Length == 0) return Vector3.zero;
        if (path.Length == 1) return path[0];
        int segments = path.Length - 1;
        float scaled = Mathf.Clamp01(percent) * segments;
        int i = Mathf.Min((int)Mathf.Floor(scaled), segments - 1);
        float u = scaled - i;
        Vector3 p0 = path[Mathf.Max(i - 1, 0)], p1 = path[i], p2 = path[i + 1], p3 = path[Mathf.Min(i + 2, path.Length - 1)];
        return 0.5f * ((2f * p1) + (p2 - p0) * u + (2f * p0 - 5f * p1 + 4f * p2 - p3) * (u * u) + (3f * p1 - p0 - 3f * p2 + p3) * (u * u * u));
    }

    /// <summary>The fraction (0..1) of the path, as PointOnPath measures it, whose point lies nearest to position.</summary>
    public static float PercentageOnPath(Vector3[] path, Vector3 position) {
        if (path == null || path.Length < 2) return 0f;
        int samples = (path.Length - 1) * 20;
        float best = 0f, bestDistance = float.MaxValue;
        for (int i = 0; i <= samples; i++) {
            float p = (float)i / samples;
            float d = (PointOnPath(path, p) - position).sqrMagnitude;
            if (d < bestDistance) { bestDistance = d; best = p; }
        }
        return best;
    }

    private static iTween Launch(GameObject target, Hashtable args) {
        iTween t = target.AddComponent<iTween>();
        t.args = args ?? new Hashtable();
        t.duration = Mathf.Max(0f, Get(t.args, "time", 1f));
        t.delay = Mathf.Max(0f, Get(t.args, "delay", 0f));
        // A missing "easetype" gives linear easing here, whereas iTween defaults to easeOutExpo.
        // iTween also accepts the ease type as a string name, but this stub only matches an
        // EaseType value, so a string falls back to linear.
        t.ease = EaseFor(Get(t.args, "easetype", EaseType.linear), t.args["easefunction"] as EasingFunction);
        return t;
    }

    private void Update() {
        if (stopped) return;
        elapsed += Time.deltaTime;
        if (!started) {
            if (elapsed < delay) return;
            elapsed -= delay;
            started = true;
            begin();
        }
        bool done = elapsed >= duration;
        step(ease(0f, 1f, done ? 1f : elapsed / duration));
        Callback("onupdate");
        if (stopped || !done) return;
        stopped = true;
        Destroy(this);
        Callback("oncomplete");
    }

    private void Callback(string key) {
        string method = args[key] as string;
        if (string.IsNullOrEmpty(method)) return;
        GameObject receiver = args[key + "target"] as GameObject ?? gameObject;
        if (receiver != null) receiver.SendMessage(method, args[key + "params"], SendMessageOptions.DontRequireReceiver);
    }

    private static EasingFunction EaseFor(EaseType type, EasingFunction custom) {
        switch (type) {
            case EaseType.easeInCubic: return (s, e, v) => s + (e - s) * v * v * v;
            case EaseType.easeOutSine: return (s, e, v) => s + (e - s) * Mathf.Sin(v * Mathf.PI / 2f);
            case EaseType.custom: if (custom != null) return custom; goto default;
            default: return (s, e, v) => s + (e - s) * v;
        }
    }

    private static void Face(Transform tr, Vector3 direction, bool yOnly) {
        if (yOnly) direction.y = 0f;
        if (direction.sqrMagnitude < 1e-8f) return;
        tr.rotation = Quaternion.LookRotation(direction.normalized);
    }

    private static T Get<T>(Hashtable args, string key, T fallback) {
        object value = args?[key];
        if (value is T typed) return typed;
        if (value != null && typeof(T) == typeof(float)) {
            try { return (T)(object)Convert.ToSingle(value); } catch (Exception) { }
        }
        return fallback;
    }
}
