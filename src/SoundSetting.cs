/*
 * Holds the sound on/off flags and volumes for the app and applies them. The SE settings drive
 * NGUITools.soundVolume through handleNGUISound, and BGM plays through one looping AudioSource
 * added to the GameFlowControl object. The set methods change only the stored values. Callers must
 * call handleNGUISound or handleBgm for a change to take effect, and SaveAndLoadUtility.SaveAll to
 * keep it.
 */
using UnityEngine;

public static class SoundSetting
{
    private static float SEVolume;
    private static bool SEEnable;
    private static float BGMVolume;
    private static bool BGMEnable;
    public static AudioSource bgm;
	
	public static void getSoundSetting() {
		string savedData = SaveAndLoadUtility.Load();
        if (savedData != null)
		{
            string sub = SplitUtility.GetStringFrom(savedData.Trim(), "data");
            string[] soundTypeList = SplitUtility.GetStringListFrom(sub, "se");
            // Indexes 0 and 1 follow the SaveAll order, BGM flag first, then SE flag. The saved
            // volumes are not read back, and both reset to 1.0.
            BGMEnable = StringUtility.StringToBool(soundTypeList[0]);
            SEEnable = StringUtility.StringToBool(soundTypeList[1]);
            BGMVolume = 1.0f;
            SEVolume = 1.0f;
        }
        else
        {
            SEVolume = 1.0f;
            BGMVolume = 1.0f;
            SEEnable = true;
            BGMEnable = true;
        }
        handleNGUISound();
	}
	public static void handleNGUISound() {
		if (SEEnable)
        {
			NGUITools.soundVolume = SEVolume;
		}
		else
        {		
			NGUITools.soundVolume = 0;
		}				
	}
    public static void setSEVolume(float vbar)
    {
        SEVolume = vbar;
    }
    public static void setSEEnable(bool on)
    {
        SEEnable = on;
    }
    public static void setBGMVolume(float vbar)
    {
        BGMVolume = vbar;
    }
    public static void setBGMEnable(bool on)
    {
        BGMEnable = on;
    }
    public static float getSEVolume()
    {
        return SEVolume;
    }
    public static float getBGMVolume()
    {
        return BGMVolume;
    }
    public static bool getSEEnable()
    {
        return SEEnable;
    }
    public static bool getBGMEnable()
    {
        return BGMEnable;
    }
    public static void setupBGM(string file = "bgm_main", bool random = false, float speed = 0.8f)
    {
        // Runs only when GameFlowControl has no AudioSource yet. Otherwise nothing changes, and
        // bgm keeps its earlier value.
        if (GameObject.Find("GameFlowControl").GetComponent<AudioSource>() == null)
        {
            bgm = GameObject.Find("GameFlowControl").AddComponent<AudioSource>();
            bgm.clip = Resources.Load("Bgm/" + file) as AudioClip;
            bgm.loop = true;
			if (random == true)
			{
                // The random pitch lies between 0.8 and 1.0; when random is false, speed is used
                // as the pitch.
                bgm.pitch = UnityEngine.Random.Range(0.8f, 1.0f);
			}
			else
			{
				bgm.pitch = speed;
			}
            bgm.playOnAwake = false;

            handleBgm();
        }
    }
    public static void BgmStop()
	{
        if(bgm != null)
        {
            // Disabling the component stops playback, and BgmPlay enables it again before calling
            // Play.
            bgm.enabled = false;
		}
		else
        {
			Debug.Log("BGM Component is null.");
		}
    }
    public static void BgmPlay()
	{
        if (bgm != null)
		{
			bgm.enabled = true;
			bgm.Play();
		}
		else
		{
			Debug.Log("BGM Component is null.");
		}
    }	
	
	public static void handleBgm()
	{
		if (getBGMEnable())
		{
			BgmPlay();
		}
		else
		{
			BgmStop();
		}
	}
	
}
