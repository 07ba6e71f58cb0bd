/*
 * Runs the opening logo sequence on a fixed-step counter, playing logo sounds at set steps and
 * moving to the next scene at step 250 or on an earlier touch.
 */
using UnityEngine;

public class StartUseMainFlow : MonoBehaviour {
	public AudioSource SELogo1;
	public AudioSource SELogo2;
	int RELEASE_CLICK_AT = 20;
	int fixedStepCount;
	public SdkMaster sdkm;
	// Use this for initialization
	void Start () {
		initFunction();
		fixedStepCount = 0;
	}

	void initFunction(){
		FPSSetting.initFPS();
		SoundSetting.getSoundSetting ();
		if (Master.sfm != null) {
			Master.sfm.clear();
		}
		sdkm = GameObject.Find("SdkMaster").GetComponent<SdkMaster>();
		sdkm.initSDK();
	}
	void FixedUpdate () {
		playLogoAnimation();
		checkSkip();
	}
	void autoClickInEditor(){
		if (fixedStepCount > RELEASE_CLICK_AT) {
			GoToNextPage();
		}

	}
	void playLogoAnimation(){
		fixedStepCount++;
		// Steps 1, 15, 35, 45 and 75 play the first sound and step 140 the second; the count only
		// climbs, so each case fires once.
		switch(fixedStepCount){
		case 1:
			playSE(SELogo1);
			break;
		case 15:
			playSE(SELogo1);
			break;
		case 35:
			playSE(SELogo1);
			break;
		case 45:
			playSE(SELogo1);
			break;
		case 75:
			playSE(SELogo1);
			break;
		case 140:
			playSE(SELogo2);
			break;
		case 250:
			GoToNextPage();
			break;
		}
	}
	void playSE(AudioSource targetSE){
		if (SoundSetting.getSEEnable()) {
			targetSE.volume = SoundSetting.getSEVolume ();
		} else {
			// The sound still plays, at zero volume, when sound effects are disabled.
			targetSE.volume = 0;
		}
		targetSE.Play ();
	}
	void checkSkip(){
		// Touches count only once the counter passes RELEASE_CLICK_AT, so from step 21 on.
		if (fixedStepCount > RELEASE_CLICK_AT) {
			PhoneInput();
		}
	}
	void EditorInput(){
		if (Input.GetMouseButtonDown (0)) {
			GoToNextPage();
		}
	}
	void PhoneInput(){
		if (Input.touchCount >= 1){
			var touch = Input.touches[0];
			if(touch.phase == TouchPhase.Began){
				GoToNextPage();
			}
		}	
	}
	void GoToNextPage(){
		if (GameObject.Find ("CompanyLogo") != null) {
			GameObject.Find ("CompanyLogo").SetActive (false);
		}
		Master.sfm.setRequestLevel(1, string.Empty);
		Master.sfm.gotoNextScene();
	}
}
