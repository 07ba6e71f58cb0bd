using UnityEngine;

/// <summary>
/// Dims the screen around a hole during a tutorial step. The hole is given in top-left pixels of
/// the 966 x 1280 screen; the mask is four dark strips (top, bottom, left, right) placed around it
/// on this object, whose origin is the screen centre.
/// </summary>
public class TutorialMaskCreator : MonoBehaviour {

	private const int SCREEN_WIDTH = 966;
	private const int SCREEN_HEIGHT = 1280;

	private Color maskColor = new Color(0f, 0f, 0f, 0.6f);

	private UITexture[] strips;

	/// <summary>
	/// show false hides the mask. A hole of zero size dims the whole screen.
	/// </summary>
	public void init(bool show, int left, int top, int width, int height) {
		createStrips();
		if (!show) {
			for (int i = 0; i < strips.Length; i++) {
				strips[i].gameObject.SetActive(false);
			}
			return;
		}
		placeStrip(strips[0], 0, 0, SCREEN_WIDTH, top);
		placeStrip(strips[1], 0, top + height, SCREEN_WIDTH, SCREEN_HEIGHT - top - height);
		placeStrip(strips[2], 0, top, left, height);
		placeStrip(strips[3], left + width, top, SCREEN_WIDTH - left - width, height);
	}

	private void createStrips() {
		if (strips != null) {
			return;
		}
		string[] names = { "MaskTop", "MaskBottom", "MaskLeft", "MaskRight" };
		// The colour tints the texture, so a blank texture gives the mask colour.
		Texture2D blank = new Texture2D(2, 2);
		strips = new UITexture[names.Length];
		for (int i = 0; i < names.Length; i++) {
			GameObject strip = new GameObject(names[i]);
			strip.transform.SetParent(transform, false);
			strip.transform.localScale = new Vector3(1, 1, 1);
			strips[i] = strip.AddComponent<UITexture>();
			strips[i].mainTexture = blank;
			strips[i].color = maskColor;
		}
	}

	// Rectangle in top-left pixels; a strip with no area is hidden.
	private void placeStrip(UITexture strip, int x, int y, int w, int h) {
		if (w <= 0 || h <= 0) {
			strip.gameObject.SetActive(false);
			return;
		}
		strip.gameObject.SetActive(true);
		strip.width = w;
		strip.height = h;
		strip.transform.localPosition = new Vector3(x + w / 2f - SCREEN_WIDTH / 2f, SCREEN_HEIGHT / 2f - y - h / 2f, 0);
	}
}
