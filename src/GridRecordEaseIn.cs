using UnityEngine;

/// <summary>
/// Entry effect of a generated list record: it starts pushed off towards fadeFromDir and slides
/// back to its place, each record a little after the one before, then removes itself.
/// </summary>
public class GridRecordEaseIn : MonoBehaviour {

	// Distance of the start position from the record's place, in pixels.
	private const float OFFSET = 100f;
	private const float DURATION = 0.25f;
	// Delay between one record and the next, shortened for long lists.
	private const float STEP_DELAY = 0.05f;
	private const float MAX_TOTAL_DELAY = 0.4f;

	private Vector3 originalPos;
	private Vector3 startPos;
	private float delay;
	private float passed;
	private bool running;

	public void Init(Vector3 originalLocalPosition, int orderIndex, int totalCount, string fadeFromDir) {
		originalPos = originalLocalPosition;
		startPos = originalLocalPosition + getDirection(fadeFromDir) * OFFSET;
		float step = STEP_DELAY;
		if (totalCount > 1 && step * (totalCount - 1) > MAX_TOTAL_DELAY) {
			step = MAX_TOTAL_DELAY / (totalCount - 1);
		}
		delay = (orderIndex < 0 ? 0 : orderIndex) * step;
		passed = 0f;
		running = true;
		transform.localPosition = startPos;
	}

	private Vector3 getDirection(string dir) {
		switch (dir) {
		case "top":
			return new Vector3(0, 1, 0);
		case "left":
			return new Vector3(-1, 0, 0);
		case "right":
			return new Vector3(1, 0, 0);
		default:
			// "bottom"
			return new Vector3(0, -1, 0);
		}
	}

	void Update() {
		if (!running) {
			return;
		}
		passed += Time.deltaTime;
		float t = (passed - delay) / DURATION;
		if (t >= 1f) {
			// Ends exactly on the record's place.
			running = false;
			transform.localPosition = originalPos;
			Destroy(this);
			return;
		}
		if (t > 0f) {
			// Ease out: fast at first, slow at the end.
			float eased = 1f - (1f - t) * (1f - t) * (1f - t);
			transform.localPosition = Vector3.Lerp(startPos, originalPos, eased);
		}
	}
}
