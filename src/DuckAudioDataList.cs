using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Duck voice clips from the content folder "sound", one per text key (the file name, with or
/// without its extension).
/// </summary>
public class DuckAudioDataList {

	private Dictionary<string, AudioClip> SoundList;

	public DuckAudioDataList() {
		SoundList = new Dictionary<string, AudioClip>();
	}

	/// <summary>
	/// Loads every file of the sound folder. The loads run as coroutines on the DataMaster object,
	/// so each clip arrives a little later; a file that fails to load is left out.
	/// </summary>
	public void LoadSound() {
		SoundList.Clear();
		string folder = SaveAndLoadUtility.pathForFileSteamUse("sound");
		if (!Directory.Exists(folder)) {
			Debug.Log("[Sound] no sound folder: " + folder);
			return;
		}
		GameObject dataMasterObject = GameObject.Find("DataMaster");
		DataMaster runner = dataMasterObject != null ? dataMasterObject.GetComponent<DataMaster>() : null;
		if (runner == null) {
			Debug.Log("[Sound] no DataMaster to load the sounds");
			return;
		}
		string[] files = Directory.GetFiles(folder);
		for (int i = 0; i < files.Length; i++) {
			string fileName = Path.GetFileName(files[i]);
			runner.StartCoroutine(LoadWWWUtility.loadSound(fileName, "sound/" + fileName, clip => addSound(fileName, clip)));
		}
	}

	private void addSound(string fileName, AudioClip clip) {
		if (clip == null) {
			return;
		}
		SoundList[fileName] = clip;
		string key = Path.GetFileNameWithoutExtension(fileName);
		if (!key.Equals(fileName) && !SoundList.ContainsKey(key)) {
			SoundList[key] = clip;
		}
	}

	// Null when no clip has that key.
	public AudioClip getBackSound(string key) {
		AudioClip clip;
		if (key != null && SoundList.TryGetValue(key, out clip)) {
			return clip;
		}
		return null;
	}
}
