/*
 * Plays the send-off shown when a duck is sold. PlayUFO starts the UFO fly animation, loads the
 * duck's picture into two textures, fades in the last picture, plays a help line and raises the
 * UFOPlay flag. Update polls that flag each frame and, once the animator reaches its wait state,
 * stops the fly bool, picks one of ten farewell lines, marks "sell_finish" as the waiting alert
 * and shows the line in a panel. EndUFOPlay later frees both textures, returns to the main page,
 * credits the sale money and refreshes the basic panel.
 */
using UnityEngine;

public class MainPageUseAnimShow : MonoBehaviour {

    public Animator UFO;
    public GameObject UFODuck;
    public string DuckSkin;
    public string DuckName;
    MainPageUseMainFlow gfc;
    public GameObject DuckLastPic;
    public GameObject UFOObj;
    /// <summary>
    /// Set by PlayUFO and cleared by Update as soon as the farewell is shown, so the farewell runs
    /// once per UFO flight.
    /// </summary>
    bool UFOPlay;

    // Use this for initialization
    void Start () {
        gfc = this.GetComponent<MainPageUseMainFlow>();
    }

    // Update is called once per frame
    void Update () {
        if(UFOPlay)
        {
            if (UFO.GetCurrentAnimatorStateInfo(0).IsName("UFOWaitAnim"))
            {
                UFO.SetBool("UFOFly", false);
                // The int overload of Random.Range excludes the upper bound, so Rnd is 0 to 9; for
                // example 3 gives the key "Sell_Duck_LastWord_3".
                int Rnd = UnityEngine.Random.Range(0, 10);
                string DuckSelledWords = "Sell_Duck_LastWord_" + Rnd;
                gfc.phm.setWhichAlertActionIsWaiting("sell_finish");
                PlayDuckSay(DuckLastPic, DuckSelledWords);
                gfc.phm.showPanel(false, true, false, false, DuckName + ":\n" + LanguageSetting.getString(DuckSelledWords));
                UFOPlay = false;
            }
        }

	}

    public void EndUFOPlay()
    {
        // Both pictures were loaded by PlayUFO; each texture is destroyed before its reference is
        // cleared so it is released from memory and not just detached.
        Destroy(UFODuck.GetComponent<UITexture>().mainTexture);
        UFODuck.GetComponent<UITexture>().mainTexture = null;
        UFODuck.SetActive(false);
        Destroy(DuckLastPic.GetComponent<UITexture>().mainTexture);
        DuckLastPic.GetComponent<UITexture>().mainTexture = null;
        DuckLastPic.SetActive(false);

        gfc.phm.gotoPage(PageState.PAGE_MAIN, true);
        gfc.BaseButtonToggle(true);
        // sellMoney is a string parsed here; a non-numeric value makes int.Parse throw before the
        // basic panel is refreshed.
        DataMaster.PlayerData.changeMoney(int.Parse(gfc.mpusells.sellMoney));
        gfc.mpubds.BasicPanel();
    }

    public void PlayUFO()
    {
        UFO.SetBool("UFOFly", true);
        StartCoroutine(LoadWWWUtility.loadImg("duck/" + DuckSkin, DuckLastPic.GetComponent<UITexture>()));
        StartCoroutine(LoadWWWUtility.loadImg("duck/" + DuckSkin, UFODuck.GetComponent<UITexture>()));
        DuckLastPic.SetActive(true);

        PlayDuckSay(UFOObj, "Duck_Help");
        DuckLastPic.GetComponent<TweenAlpha>().ResetToBeginning();
        DuckLastPic.GetComponent<TweenAlpha>().PlayForward();
        UFOPlay = true;
    }

    public void PlayDuckSay(GameObject obj, string SayWhat)
    {
        genNguiSound(obj, DataMaster.DuckAudioData.getBackSound(SayWhat));
    }

    public void genNguiSound(GameObject obj, AudioClip Clip)
    {
        // With the NGUI volume at zero nothing is done, not even assigning the clip.
        if (NGUITools.soundVolume > 0f)
        {
            obj.GetComponent<UIPlaySound>().audioClip = Clip;
            obj.GetComponent<UIPlaySound>().Play();
        }
    }

}
