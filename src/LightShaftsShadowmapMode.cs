using UnityEngine;

/// <summary>
/// Shadowmap mode.
/// </summary>
public enum LightShaftsShadowmapMode
{

	/// <summary>
	/// Creates and updates the shadow each discrete frame.
	/// </summary>
	Dynamic,

	/// <summary>
	/// Creates shadow maps once (at awake or on modification).
	/// </summary>
	Static,

}
