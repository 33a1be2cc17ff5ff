using UnityEngine;

/// <summary>
/// Maps design coordinates of the 800x480 layout to the device's pixels.
/// </summary>
public class Utils {

	public static float getX (float x) {
		return x * Screen.width / 800f;
	}

	public static float getY (float y) {
		return y * Screen.height / 480f;
	}
}
