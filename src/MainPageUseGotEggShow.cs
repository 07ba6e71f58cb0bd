/*
 * Shows the panel for a received egg, with the sender's name and the egg image loaded from
 * "icon_egg/". Like the duck panel, setData comes before init, and finish works only after
 * unlock_click. On closing, finish frees the image, unblocks input, refreshes the egg data and may
 * start the egg tutorial.
 */
using UnityEngine;

public class MainPageUseGotEggShow : MonoBehaviour {

	private MainPageUseMainFlow gfc;
	public GameObject targetPanel;
	private bool canControl;
	public string ResFdName, ResEggTexture;

	/*-----------------/
	 * Initialization */
	void Start ()
	{
		gfc = GetComponent<MainPageUseMainFlow>();
		targetPanel = gfc.GotEggPanel;
		targetPanel.transform.Find("TitleLabel").GetComponent<UILabel>().text = LanguageSetting.getString("main_page_got_egg_page_title_text");
		targetPanel.transform.Find("BackButton/Label").GetComponent<UILabel>().text = LanguageSetting.getString("main_page_got_egg_page_back_btn_text");

	}
	
	public void init()
	{
		canControl = false;
		resetAnim();
		targetPanel.SetActive(true);
		gfc.phm.fadePanel(gfc.phm.FadeMiddlePanel, "in");
		gfc.setBlockPanel(true);
		custom();
	}
	public void setData(string _ResFdName, string _ResEggTexture)
	{
		ResFdName = _ResFdName;
		ResEggTexture = _ResEggTexture;
	}
	private void custom()
	{
		// The image loads in the background and is not awaited, so the labels are set before it
		// appears.
		StartCoroutine(LoadWWWUtility.loadImg("icon_egg/"+ResEggTexture, targetPanel.transform.Find("EggTexture").GetComponent<UITexture>()));
		
		targetPanel.transform.Find("CurPageLabel").GetComponent<UILabel>().text = LanguageSetting.getString("main_page_got_egg_page_desc_begin_text")+
			ResFdName+LanguageSetting.getString("main_page_got_egg_page_desc_end_text");
		targetPanel.transform.Find("DescLabel").GetComponent<UILabel>().text = LanguageSetting.getString("main_page_got_egg_page_tips_text");
	}
	
	private void resetAnim()
	{
		targetPanel.GetComponent<TweenScale>().ResetToBeginning();
		targetPanel.GetComponent<TweenScale>().PlayForward();
		targetPanel.GetComponent<TweenAlpha>().ResetToBeginning();
		targetPanel.GetComponent<TweenAlpha>().PlayForward();
	}
	
	/*---------------/
	 * Process */
	public void unlock_click()
	{
		canControl = true;
	}
	/// <summary>
	/// Ignores clicks until unlock_click has run and checkNoSituation passes. It clears canControl
	/// first so the teardown runs once.
	/// </summary>
	public void finish()
	{
		if(canControl && gfc.phm.checkNoSituation())
		{
			canControl = false;
			
			// Frees the loaded egg image, so reopening the panel does not keep the old texture.
			Destroy(targetPanel.transform.Find("EggTexture").GetComponent<UITexture>().mainTexture);
			targetPanel.transform.Find("EggTexture").GetComponent<UITexture>().mainTexture = null;
			
			gfc.phm.fadePanel(gfc.phm.FadeMiddlePanel, "out");
			targetPanel.SetActive(false);
			gfc.setBlockPanel(false);
			
			gfc.phm.showPanel(false, false, true, false, string.Empty);
			gfc.mpubds.updateAfterEgg();
			// A tutorial egg value below 1 means the egg tutorial, set 4, has not been shown yet.
			if(DataMaster.PlayerData.getTutorialEgg() < 1)
			{
				gfc.mpututs.init(4);
			}
			gfc.phm.showPanel(false, false, false, false, string.Empty);
		}
	}
}
