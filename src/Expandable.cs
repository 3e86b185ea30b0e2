using UnityEngine;

/// <summary>
/// Animates this object's localScale. Expand grows from whatever scale the caller set to full
/// size (1, 1, 1); ExpandAndShrink gives one pulse; the constant expand pulses until stopped.
/// The animation runs in Update, so it only moves while the object is active.
/// </summary>
public class Expandable : GameClass
{
    private const float expandTime = 0.2f;
    private const float pulseTime = 0.3f;
    private const float pulseScale = 1.2f;
    private const float constantPulseTime = 0.8f;
    private const float constantPulseScale = 1.1f;

    private bool expanding;
    private bool pulsing;
    private bool constantExpand;

    private Vector3 expandStartScale;
    private float timer;
    private float constantTimer;

    public void Expand()
    {
        pulsing = false;
        expandStartScale = transform.localScale;
        timer = 0;
        expanding = true;
    }

    public void ExpandAndShrink()
    {
        expanding = false;
        timer = 0;
        pulsing = true;
    }

    public void StartConstantExpand()
    {
        if (!constantExpand)
        {
            constantTimer = 0;
            constantExpand = true;
        }
    }

    public void StopConstantExpand()
    {
        if (constantExpand)
        {
            constantExpand = false;
            if (!expanding && !pulsing)
            {
                transform.localScale = Vector3.one;
            }
        }
    }

    void Update()
    {
        if (expanding)
        {
            timer += Time.deltaTime;
            float t = Mathf.Clamp01(timer / expandTime);
            transform.localScale = Vector3.Lerp(expandStartScale, Vector3.one, Mathf.SmoothStep(0, 1, t));
            if (t >= 1)
            {
                expanding = false;
            }
        }
        else if (pulsing)
        {
            timer += Time.deltaTime;
            float t = Mathf.Clamp01(timer / pulseTime);
            transform.localScale = Vector3.one * PulseSize(t, pulseScale);
            if (t >= 1)
            {
                pulsing = false;
            }
        }
        else if (constantExpand)
        {
            constantTimer += Time.deltaTime;
            if (constantTimer >= constantPulseTime)
            {
                constantTimer -= constantPulseTime;
            }
            transform.localScale = Vector3.one * PulseSize(constantTimer / constantPulseTime, constantPulseScale);
        }
    }

    /// <summary>
    /// Up to the peak over the first half of t (0 to 1), back to 1 over the second half.
    /// </summary>
    float PulseSize(float t, float peak)
    {
        if (t < 0.5f)
        {
            return Mathf.Lerp(1, peak, Mathf.SmoothStep(0, 1, t * 2));
        }
        return Mathf.Lerp(peak, 1, Mathf.SmoothStep(0, 1, (t - 0.5f) * 2));
    }

    /// <summary>
    /// A grow or pulse cut off by deactivation is finished at once, so the object is never left
    /// part way. A constant expand carries on when the object is active again.
    /// </summary>
    void OnDisable()
    {
        if (expanding || pulsing)
        {
            expanding = false;
            pulsing = false;
            transform.localScale = Vector3.one;
        }
    }
}
