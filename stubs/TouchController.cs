// Stand-in for the on-screen touch stick (a device): the host's touch sets the deflection on each axis.
using UnityEngine;

public class TouchController : MonoBehaviour
{
	public float horizontal, vertical;

	/// <summary>The stick's deflection on "Horizontal" or "Vertical", -1..1.</summary>
	public float GetAxis (string axis) { return System.Math.Clamp (axis == "Horizontal" ? horizontal : axis == "Vertical" ? vertical : 0, -1f, 1f); }
}
