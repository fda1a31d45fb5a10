// Stand-in for iTween, the tween library: RotateBy about the vertical axis, eased in and out by a sine,
// once, as a behaviour on the target that removes itself when done.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { easeInOutSine }
    public enum LoopType { none }

    float degrees, duration, elapsed;

    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            hash[args[i]] = args[i + 1];
        }
        return hash;
    }

    /// <summary>"y" is in full turns; "time" in seconds, 1 when not given.</summary>
    public static void RotateBy(GameObject target, Hashtable args)
    {
        var tween = target.AddComponent<iTween>();
        tween.degrees = Convert.ToSingle(args["y"]) * 360;
        tween.duration = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1;
    }

    void Update()
    {
        float before = Ease(elapsed / duration);
        elapsed = Mathf.Min(elapsed + Time.deltaTime, duration);
        transform.Rotate(Vector3.up, degrees * (Ease(elapsed / duration) - before));
        if (elapsed >= duration)
        {
            gameObject.components.Remove(this);
        }
    }

    static float Ease(float t) => (float)(1 - Math.Cos(Math.PI * t)) / 2;
}
