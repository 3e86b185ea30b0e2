/*
 * Eases a UI element toward the anchored position that MovePanel sets, and Awake makes the current
 * position the starting target.
 */
using UnityEngine;

public class MoveablePanel : GameClass
{
    RectTransform rect;
    public Vector3 targetDestination = new Vector3(0, 0, 0);
    public float speed = 5f;

    void Awake()
    {
        if (GetComponent<RectTransform>() != null)
        {
            rect = GetComponent<RectTransform>();
        }

        targetDestination = rect.anchoredPosition;
    }

    public void MovePanel(Vector3 newPosition)
    {
        targetDestination = newPosition;
    }
    // Update is called once per frame
    void Update()
    {
        // Each frame closes a deltaTime*speed share of the remaining gap, about 8% at 60 fps with
        // speed 5, so the motion slows as it arrives.
        rect.anchoredPosition = Vector3.Lerp(rect.anchoredPosition, targetDestination, Time.deltaTime * speed);
    }
}
