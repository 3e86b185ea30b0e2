using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;

/// <summary>
/// Declares an empty GameClass subclass with no members of its own.
/// </summary>
public class InApp : GameClass {
	
}
