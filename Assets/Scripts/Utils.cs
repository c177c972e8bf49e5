using UnityEngine;

/// <summary>
/// Screens are laid out for 960 x 640; these scale a design value to the real screen.
/// </summary>
public class Utils {
	public static float getX(float x){
		return x * Screen.width / 960f;
	}

	public static float getY(float y){
		return y * Screen.height / 640f;
	}
}
