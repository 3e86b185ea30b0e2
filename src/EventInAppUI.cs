using UnityEngine;

public class EventInAppUI : UITab
{
}
