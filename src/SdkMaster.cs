/*
 * Clones the assigned SDK prefab when initSDK is called, keeps its name and preserves it across
 * scene loads.
 */
using UnityEngine;

public class SdkMaster : MonoBehaviour {

	public GameObject SDK_Soomla;

	public void initSDK()
	{
		initSdkObj (SDK_Soomla, true);
	}

	void initSdkObj(GameObject _obj, bool DontDestory = false){
		GameObject go = (GameObject) Object.Instantiate(_obj);
		go.name = _obj.name;
		if(DontDestory){
			DontDestroyOnLoad(go);
		}
	}

}
