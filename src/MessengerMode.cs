using UnityEngine;

/// <summary>
/// whether a broadcast message requires a listener
/// </summary>
public enum MessengerMode
{
	/// <summary>
	/// Chooses whether broadcasting with no listener is allowed or counts as required.
	/// </summary>
	DONT_REQUIRE_LISTENER,
	REQUIRE_LISTENER,
}
