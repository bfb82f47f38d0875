using UnityEngine;

/// <summary>
/// Fades every widget under this node (itself included) together, from alpha "from" at the
/// start to "to" at the end over duration seconds, played like an NGUI tweener.
/// </summary>
public class TweenAlphas : MonoBehaviour
{
    public float from = 0f;
    public float to = 1f;
    public float duration = 0.3f;

    private float factor;       // 0 at the start, 1 at the end
    private float direction = 1f;
    private bool playing;

    public void PlayForward()
    {
        Play(1f);
    }

    public void PlayReverse()
    {
        Play(-1f);
    }

    /// <summary>From the start it plays forward; otherwise it turns the last direction round.</summary>
    public void Toggle()
    {
        Play(factor > 0f ? -direction : 1f);
    }

    /// <summary>Back to the start, then forward.</summary>
    public void Replay()
    {
        factor = 0f;
        Apply();
        Play(1f);
    }

    private void Play(float dir)
    {
        direction = dir;
        playing = true;
    }

    private void Update()
    {
        if (!playing) return;
        float step = duration > 0f ? Time.deltaTime / duration : 1f;
        factor = System.Math.Min(1f, System.Math.Max(0f, factor + direction * step));
        Apply();
        if ((direction > 0f && factor >= 1f) || (direction < 0f && factor <= 0f))
            playing = false;
    }

    private void Apply()
    {
        float alpha = from + (to - from) * factor;
        foreach (UIWidget w in GetComponentsInChildren<UIWidget>(true))
            w.alpha = alpha;
    }
}
