/*
 * Shows the result panel for a new duck: its star rating, a message, and whether it has a habit.
 * setData must be called before init: ResStar starts empty and int.Parse needs digits, and ResText
 * has no value until setData runs. init plays the intro tweens and blocks input. finish closes the
 * panel only after unlock_click has been called.
 */
using UnityEngine;
using System;

public class MainPageUseGotDuckShow : MonoBehaviour {

	private MainPageUseMainFlow gfc;
	public GameObject targetPanel;
	private bool canControl;
	private string ResStar, ResHabit, ResText;

	/*-----------------/
	 * Initialization */
	void Start ()
	{
		gfc = GetComponent<MainPageUseMainFlow>();
		targetPanel = gfc.GotDuckPanel;
		ResStar = ResHabit = string.Empty;
		targetPanel.transform.Find("TitleLabel").GetComponent<UILabel>().text = LanguageSetting.getString("main_page_got_duck_page_got_msg_title_text");
		targetPanel.transform.Find("BackButton/Label").GetComponent<UILabel>().text = LanguageSetting.getString("main_page_got_duck_page_got_back_btn_text");
		
	}
	
	public void init(string poolTitle)
	{
		canControl = false;
		resetAnim();
		targetPanel.SetActive(true);
		gfc.phm.fadePanel(gfc.phm.FadeMiddlePanel, "in");
		gfc.setBlockPanel(true);
		custom(poolTitle);
	}
	public void setData(string _ResStar, string _ResHabit, string _ResText = "")
	{
		ResStar = _ResStar;
		ResHabit = _ResHabit;
		ResText = _ResText;
	}
	/// <summary>
	/// Lights the first ResStar of the five stars. For example, "3" turns stars 0 to 2 on and stars
	/// 3 and 4 off. A non-empty ResText takes the place of the pool message.
	/// </summary>
	private void custom(string poolTitle)
	{
		for(int i=0; i < 5; i++)
		{
			if(i < int.Parse(ResStar))
			{
				targetPanel.transform.Find("StarPanel").GetChild(i).GetComponent<UISprite>().spriteName = "star_on";
			}
			else
			{
				targetPanel.transform.Find("StarPanel").GetChild(i).GetComponent<UISprite>().spriteName = "star_off";
			}
		}
		if(!ResText.Equals(string.Empty))
		{
			targetPanel.transform.Find("CurPageLabel").GetComponent<UILabel>().text = ResText;
		}
		else
		{
			targetPanel.transform.Find("CurPageLabel").GetComponent<UILabel>().text = LanguageSetting.getString("main_page_got_duck_page_got_msg_begin_text")+poolTitle+LanguageSetting.getString("main_page_got_duck_page_got_msg_end_text");
		}
		// A ResHabit of "0" selects the no-habit text; any other value selects the habit text.
		targetPanel.transform.Find("DescLabel").GetComponent<UILabel>().text = ResHabit.Equals("0") ? 
			LanguageSetting.getString("main_page_draw_page_duck_with_no_habit") : LanguageSetting.getString("main_page_draw_page_duck_with_habit");
	}
	private void resetAnim()
	{
		targetPanel.GetComponent<TweenScale>().ResetToBeginning();
		targetPanel.GetComponent<TweenScale>().PlayForward();
		targetPanel.GetComponent<TweenAlpha>().ResetToBeginning();
		targetPanel.GetComponent<TweenAlpha>().PlayForward();
		targetPanel.transform.Find("StarPanel").GetComponent<TweenScale>().ResetToBeginning();
		targetPanel.transform.Find("StarPanel").GetComponent<TweenScale>().PlayForward();
		targetPanel.transform.Find("StarPanel").GetComponent<TweenAlpha>().ResetToBeginning();
		targetPanel.transform.Find("StarPanel").GetComponent<TweenAlpha>().PlayForward();
	}
	
	/*---------------/
	 * Process */
	public void unlock_click()
	{
		canControl = true;
	}
	/// <summary>
	/// Only closes when unlock_click has been called and checkNoSituation passes; canControl is
	/// cleared at once so a second click does nothing. When true, finish_by_egg_panel also returns
	/// to the main page through bornFinish.
	/// </summary>
	public void finish(bool finish_by_egg_panel=false)
	{
		if(canControl && gfc.phm.checkNoSituation())
		{
			canControl = false;
			if(finish_by_egg_panel)
			{
				gfc.mpueggps.bornFinish();
			}
			gfc.phm.fadePanel(gfc.phm.FadeMiddlePanel, "out");
			targetPanel.SetActive(false);
			gfc.setBlockPanel(false);
		}
	}
	
	
}
