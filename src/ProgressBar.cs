using UnityEngine;
using UnityEngine.UI;

public class ProgressBar : GameClass
{
    public RectTransform progressBar;
    public float barlength;

    public void UpdateProgressBar(double currentProgress, double maxProgress)
    {
        progressBar.sizeDelta = new Vector2(GetBarWidth(currentProgress, maxProgress), progressBar.sizeDelta.y);
    }

    /// <summary>
    /// Returns a width from 0 to barlength. Zero max gives an empty bar and
    /// overflow gives a full one; the ratio is rounded to two places, so 0.456 of a 200 bar gives
    /// 92.
    /// </summary>
    private float GetBarWidth(double currentProgress, double maxProgress)
    {
        if (maxProgress==0)
        {
            return 0;
        }

        if (currentProgress / maxProgress >= 1)
        {
            return barlength;
        }

        return (float)System.Math.Round(currentProgress / maxProgress,2) * barlength;
    }
}
