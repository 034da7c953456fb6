// Stand-in for DOTween: linear move and rotate tweens, run by the engine as behaviours on the
// tweened object, so a new scene starts with none.
using System;
using UnityEngine;

namespace DG.Tweening;

public enum RotateMode { Fast }

public class Tween : MonoBehaviour
{
    float duration, elapsed;
    Action<float> apply;
    Action onComplete;

    internal static Tween Run(Transform target, float duration, Action<float> apply) {
        var tween = target.gameObject.AddComponent<Tween>();
        tween.duration = duration;
        tween.apply = apply;
        return tween;
    }

    public Tween OnComplete(Action callback) {
        onComplete = callback;
        return this;
    }

    void Update() {
        elapsed += Time.deltaTime;
        if (elapsed < duration) {
            apply(elapsed / duration);
            return;
        }
        apply(1);
        Destroy(this);
        onComplete?.Invoke();
    }
}

public static class ShortcutExtensions
{
    public static Tween DOMove(this Transform t, Vector3 to, float duration) {
        Vector3 from = t.position;
        return Tween.Run(t, duration, k => t.position = k < 1 ? from + (to - from) * k : to);
    }

    /// <summary>Each angle goes the short way round.</summary>
    public static Tween DORotate(this Transform t, Vector3 to, float duration, RotateMode mode) {
        Vector3 from = t.eulerAngles, turn = to - from;
        turn = new Vector3(Short(turn.x), Short(turn.y), Short(turn.z));
        return Tween.Run(t, duration, k => t.eulerAngles = k < 1 ? from + turn * k : to);
    }

    static float Short(float angle) => angle - 360 * MathF.Round(angle / 360);
}
