using UnityEngine;

/// <summary>
/// One-shot timer: after the given seconds of game time it calls back once and removes itself.
/// Removing it before then cancels the call.
/// </summary>
public class TimeCountDownUtility : MonoBehaviour {

	private float seconds;
	private float passed;
	private System.Action callback;
	private bool running;

	public void init(float _seconds, System.Action _callback) {
		seconds = _seconds;
		passed = 0f;
		callback = _callback;
		running = true;
	}

	void Update() {
		if (!running) {
			return;
		}
		passed += Time.deltaTime;
		// A small margin keeps summed frame steps from missing the frame they reach the time.
		if (passed + 0.0001f >= seconds) {
			running = false;
			Destroy(this);
			if (callback != null) {
				callback();
			}
		}
	}
}
