using UnityEngine;

public class VideoUI : UIMaster
{
    public Expandable expandable;

    private bool watched;

    public void SetWatched(bool newWatched)
    {
        watched = newWatched;
    }
}
