/*
 * Subclasses Expandable and adds no behaviour; its Start does nothing.
 */
using UnityEngine;

public class ShrinkableButton : Expandable
{
  void Start()
  {
  }
}
