/*
 * Caps the application's frame rate, defaulting to 60 frames per second.
 */
using UnityEngine;

public class FPSSetting {
	public static void initFPS(int targetRate = 60){
		Application.targetFrameRate = targetRate;
	}
}
