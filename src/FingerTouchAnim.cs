using UnityEngine;

/// <summary>
/// The tap hint: a finger that presses down and lifts again, over and over.
/// </summary>
public class FingerTouchAnim : GameClass
{
    private Vector3 startPosition;
    private float timer;

    const float pressTime = 0.5f;
    const float pressDepth = 0.2f;

    void Start()
    {
        startPosition = transform.localPosition;
    }

    void Update()
    {
        timer += Time.deltaTime;
        if (timer >= pressTime * 2)
        {
            timer -= pressTime * 2;
        }
        float depth = timer / pressTime;
        if (depth > 1)
        {
            depth = 2 - depth;
        }
        transform.localPosition = startPosition - new Vector3(0, depth * pressDepth, 0);
    }
}
