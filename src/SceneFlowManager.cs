using UnityEngine.SceneManagement;

/// <summary>
/// Remembers which scene to load next (0 logo, 1 login, 2 farm) and an optional extra detail for
/// the scene that is loaded.
/// </summary>
public class SceneFlowManager {

	private int requestLevel;
	private string extraDetail;
	// Set once the requested scene has been asked for, since the page handler calls
	// gotoNextScene on every frame until the scene changes.
	private bool sceneRequested;

	public SceneFlowManager() {
		clear();
	}

	public void setRequestLevel(int level, string extra = "") {
		requestLevel = level;
		extraDetail = extra;
		sceneRequested = false;
	}

	/// <summary>
	/// Loads the requested scene once per request; without a request it does nothing.
	/// </summary>
	public void gotoNextScene() {
		if (requestLevel < 0 || sceneRequested) {
			return;
		}
		sceneRequested = true;
		SceneManager.LoadScene(requestLevel);
	}

	// Never null: the farm scene compares it with string.Empty.
	public string getStageExtraDetail() {
		return extraDetail;
	}

	public void clear() {
		requestLevel = -1;
		extraDetail = string.Empty;
		sceneRequested = false;
	}
}
