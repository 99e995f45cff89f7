// A plain stand-in for the iTween asset: ColorTo gives the object its colour at once, not over the time.
using UnityEngine;

public class iTween {
	public static void ColorTo (GameObject target, Color color, float time) {
		target.color = color;
	}
}
