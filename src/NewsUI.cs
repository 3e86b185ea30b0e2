using UnityEngine;

public class NewsUI : UIMaster
{
    public Expandable expandable;
}
