using UnityEngine;

/// <summary>
/// Road attribute.
/// </summary>
public class RoadAttribute : MonoBehaviour
{
	/// <summary>
	/// Holds a Road reference on the object this is attached to.
	/// </summary>
	public Road RoadMain;
}
