using UnityEngine;

/// <summary>
/// Entry effect of a generated list record: it starts pushed off towards fadeFromDir ("bottom" from
/// every caller, else from the top) and slides back to its place, each record a little after the
/// one before, then removes itself.
/// </summary>
public class GridRecordEaseIn : MonoBehaviour {

	// Distance of the start position from the record's place, in pixels.
	private const float OFFSET = 100f;
	private const float DURATION = 0.25f;
	// Delay between one record and the next.
	private const float STEP_DELAY = 0.05f;

	private Vector3 originalPos;
	private Vector3 startPos;
	private float delay;
	private float passed;

	public void Init(Vector3 originalLocalPosition, int orderIndex, int totalCount, string fadeFromDir) {
		originalPos = originalLocalPosition;
		startPos = originalLocalPosition + new Vector3(0, fadeFromDir == "bottom" ? -OFFSET : OFFSET, 0);
		delay = orderIndex * STEP_DELAY;
		passed = 0f;
		transform.localPosition = startPos;
	}

	void Update() {
		passed += Time.deltaTime;
		float t = (passed - delay) / DURATION;
		if (t >= 1f) {
			// Ends exactly on the record's place.
			transform.localPosition = originalPos;
			Destroy(this);
		} else if (t > 0f) {
			// Ease out: fast at first, slow at the end.
			float eased = 1f - (1f - t) * (1f - t) * (1f - t);
			transform.localPosition = Vector3.Lerp(startPos, originalPos, eased);
		}
	}
}
