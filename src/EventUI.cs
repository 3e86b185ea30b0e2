using UnityEngine;

public class EventUI : UITab
{
}
