using UnityEngine;

/// <summary>
/// The round's time scale: overlays and menus set 0 to freeze the round and 1 to resume it.
/// </summary>
public static class TimeManager {
	public static float scale {
		get { return Time.timeScale; }
		set { Time.timeScale = value; }
	}
}
