/*
 * Refreshes the main farm screen from the shared game data reached through the MainPageUseMainFlow
 * object found in Start, so Start must run before any update call. Each updateAfter method redraws
 * only the parts touched by one action, while updatePanel redraws them all. GenDuck and EggPanel
 * clear and refill the per-duck and per-egg timer lists on gfc.mpucp in list order, so index i
 * there matches record i and the child named with that index. HandleShit adds droppings by elapsed
 * time, GenShit rebuilds their objects, and both it and CleanShit save through gfc.SaveTmpData.
 */
using UnityEngine;
using System;

public class MainPageUseBaseDataShow : MonoBehaviour {

	/// <summary>
	/// Shared controller holding the data lists, panels and sibling components; assigned in Start.
	/// </summary>
	public MainPageUseMainFlow gfc;
	/// <summary>
	/// Template cloned once per duck under gfc.DuckPanel by GenDuck.
	/// </summary>
	public GameObject DuckSeed;
	/// <summary>
	/// Template cloned once per dropping record under gfc.DuckPanel by GenShit.
	/// </summary>
	public GameObject ShitSeed;


	public Boolean expShowPercentage;

	void Start() {
		gfc = GameObject.Find ("GameFlowControl").GetComponent<MainPageUseMainFlow> ();

		InitValues ();
	}

	private void InitValues() {
		
		expShowPercentage = true;
	}

	public void updatePanel() {
		BasicPanel ();
		FeedPanel ();
		ItemPanel ();
		EggPanel ();

		GenDuck ();

		HandleShit ();
	}

	public void updateAfterDraw() {
		BasicPanel ();
		EggPanel ();

		GenDuck ();

		HandleShit ();
	}

	public void updateAfterEgg() {
		BasicPanel ();
		EggPanel ();

		HandleShit ();
	}

	public void updateAfterIncubate() {
		BasicPanel ();
		EggPanel ();

		GenDuck ();

		HandleShit ();
	}

	public void updateAfterPurchaseItem() {
		BasicPanel ();
		ItemPanel ();
	}

	public void updateAfterFeed() {
		BasicPanel ();
		ItemPanel ();
	}

	public void updateAfterQrCancel() {
		GenDuck ();
	}

	public void updateAfterSell() {
		BasicPanel ();
		EggPanel ();

		GenDuck ();
	}

	public void updateAfterInGamePurchase() {
		BasicPanel ();

		// Shows the purchase result text stored in payRes by MainPageUseBuyCoinShow, with only the
		// second flag set.
		gfc.phm.showPanel (false, true, false, false, gfc.mpubcs.payRes);

		// payCoin is parsed with int.Parse, so it must hold a whole number here or this call
		// throws.
		gfc.mpubds.initMoneyChangeAnimation (int.Parse (gfc.mpubcs.payCoin), gfc.MainPanel.transform.Find ("MoneyChangeLabel"));
	}
		


	// ===================================================

	private void FeedPanel() {
		// The icons are matched to FoodBoard children by index, so a partial food list would
		// mislabel slots; instead the alert is shown and nothing is loaded.
		if (gfc.class_fdl.getRecordListLength () != DataMaster.FOOD_TOTAL_TYPE_COUNT) {
			gfc.phm.showPanel (true, false, false, false, LanguageSetting.getString ("main_page_feed_board_not_enough_food_info_alert_text"));
		} else {
			for (int i = 0; i < gfc.class_fdl.getRecordListLength (); i++) {
				StartCoroutine (LoadWWWUtility.loadImg ("icon_food/" + gfc.class_fdl.getRecordList (i).getFoodPic (), gfc.MainPanel.transform.Find ("FoodBoard").GetChild (i).GetChild (0).GetComponent<UITexture> ()));
			}
		}
	}

	public void ItemPanel() {
		for (int i = 0; i < gfc.MainPanel.transform.Find ("ItemBoard").childCount; i++) {
			Transform targetObj = gfc.MainPanel.transform.Find ("ItemBoard").GetChild (i);
			// The slot id comes from the text after the first underscore of the child's name, so a
			// child named "Item_3" reads item slot 3.
			int value = DataMaster.PlayerData.getItemSlot (int.Parse (targetObj.name.SplitString ("_") [1]));

			// With a count above zero the item can be tapped and shows its count at full opacity;
			// at zero or below the collider is off, the label is blank and the icon drops to half
			// alpha.
			if (value > 0) {
				targetObj.GetChild (0).GetComponent<BoxCollider> ().enabled = true;
				targetObj.Find ("Label").GetComponent<UILabel> ().text = value.ToString ();
				targetObj.GetChild (0).GetComponent<UITexture> ().color = Color.white;
			} else {
				targetObj.GetChild (0).GetComponent<BoxCollider> ().enabled = false;
				targetObj.Find ("Label").GetComponent<UILabel> ().text = string.Empty;
				targetObj.GetChild (0).GetComponent<UITexture> ().color = new Color (1.0F, 1.0F, 1.0F, 0.5F);
			}
		}
	}


	private void GenDuck() {
		// Destroy takes effect at the end of the frame, so childCount does not shrink during this
		// loop and every old duck object is visited.
		for (int i = 0; i < gfc.DuckPanel.transform.childCount; i++) {
			if (gfc.DuckPanel.transform.GetChild (i).name.Contains ("Duck")) {
				Destroy (gfc.DuckPanel.transform.GetChild (i).gameObject);
			}
		}

		// Both timer lists are reset here so the add calls below refill them in duck order.
		gfc.mpucp.initFeedTimer ();
		gfc.mpucp.initDuckTimer ();

		if (gfc.class_duck.getDuckListLength () != 0) {
			for (int i = 0; i < gfc.class_duck.getDuckListLength (); i++) {
				GameObject tmp = NGUITools.AddChild (gfc.DuckPanel, DuckSeed);

				// The index in the name lines this object up with duck record i and with entry i
				// of each timer list.
				tmp.name = "Duck_" + i.ToString ();

				DateTime createDate = gfc.class_duck.getDuckList (i).getCreateDate ().getDateTime ("yyyy-MM-dd HH:mm:ss");
				gfc.mpucp.addCreateDate (createDate);

				DateTime supposeGrowTime;
				// Anti-grown is checked first, so a duck with both items gets the doubled time.
				// Example: an expected grow time of 10 hours becomes 20 with anti-grown, 5 with
				// hormone, and stays 10 with neither.
				if (gfc.class_duck.getDuckList (i).getBoolUsedItemAntiGrown ()) {
					supposeGrowTime = createDate.Add (TimeSpan.FromSeconds (gfc.class_duck.getDuckList (i).getBasic ().getDuckExpectGrowTime ().getTimeSpan ().TotalSeconds * 2));
				} else if (gfc.class_duck.getDuckList (i).getBoolUsedItemHormone ()) {
					supposeGrowTime = createDate.Add (TimeSpan.FromSeconds (gfc.class_duck.getDuckList (i).getBasic ().getDuckExpectGrowTime ().getTimeSpan ().TotalSeconds / 2));
				} else {
					supposeGrowTime = createDate.Add (gfc.class_duck.getDuckList (i).getBasic ().getDuckExpectGrowTime ().getTimeSpan ());
				}
				gfc.mpucp.addSupposeGrowTime (supposeGrowTime);

				DateTime supposeOldTime;
				// Anti-grown also doubles the old-age period, which starts counting from the grow
				// time worked out above.
				if (gfc.class_duck.getDuckList (i).getBoolUsedItemAntiGrown ()) {
					supposeOldTime = supposeGrowTime.Add (TimeSpan.FromSeconds (DataMaster.DUCK_OLD_TIME.getTimeSpan().TotalSeconds * 2));
				} else {
					supposeOldTime = supposeGrowTime.Add (DataMaster.DUCK_OLD_TIME.getTimeSpan());
				}
				gfc.mpucp.addSupposeOldTime (supposeOldTime);

				// Local time plus the stored SYS_TIME_DIFF offset gives the corrected current
				// time; this age is what the feed counter and status check work from.
				TimeSpan nowSubtractCreateDate = System.DateTime.Now.Add (DataMaster.SYS_TIME_DIFF).Subtract (createDate);

				gfc.mpucp.addNowSubtractCreateDate (nowSubtractCreateDate);

				gfc.mpucp.UpdateFeedCounter (i, true);

				tmp.SetActive (true);

				gfc.class_duck.getDuckList (i).checkStatusChange ();
			}
		}
	}

	/// <summary>
	/// Renames ducks into a gap. For each index whose "Duck_i" is missing, the object named with
	/// the next index takes that name and gets DuckNum i. Example: with Duck_0 and Duck_2 left and
	/// two records, i = 1 finds no Duck_1, so Duck_2 becomes Duck_1. Only the one object above each
	/// gap moves.
	/// </summary>
	public void ReNameDuck() {
		if (gfc.class_duck.getDuckListLength () > 0) {
			for (int i = 0; i < gfc.class_duck.getDuckListLength (); i++) {
				if (gfc.DuckPanel.transform.Find ("Duck_" + i.ToString ()) == null) {
					if (gfc.class_duck.getDuckListLength () > 1) {
						gfc.DuckPanel.transform.Find ("Duck_" + (i + 1).ToString ()).name = "Duck_" + i.ToString ();
						gfc.DuckPanel.transform.Find ("Duck_" + i.ToString ()).GetComponent<MainPageUseDuckAI> ().DuckNum = i;
					} else {
						gfc.DuckPanel.transform.Find ("Duck_" + (i + 1).ToString ()).name = "Duck_0";
						gfc.DuckPanel.transform.Find ("Duck_" + i.ToString ()).GetComponent<MainPageUseDuckAI> ().DuckNum = i;
					}
				}
			}
		}
	}


	public void BasicPanel() {
		gfc.MainPanel.transform.Find ("MoneyTypeLabel").GetComponent<UILabel> ().text = LanguageSetting.getString ("DUCK_MONEY_UNIT_TEXT") + ":";
		gfc.MainPanel.transform.Find ("MoneyQuanLabel").GetComponent<UILabel> ().text = DataMaster.PlayerData.getMoney ().ToString ();

		gfc.MainPanel.transform.Find ("OwnerNameLabel").GetComponent<UILabel> ().text = DataMaster.PlayerData.getName () + LanguageSetting.getString ("main_page_main_page_show_owner_text");

		// Resetting before playing makes the owner label fade in again on every refresh, even when
		// a tween is already running.
		gfc.MainPanel.transform.Find ("OwnerNameLabel").GetComponent<TweenAlpha> ().ResetToBeginning ();
		gfc.MainPanel.transform.Find ("OwnerNameLabel").GetComponent<TweenAlpha> ().PlayForward ();
	}


	private void HandleShit() {
		// The first visit only records the starting time; no droppings are made and GenShit is not
		// called.
		if (gfc.class_shit.haventRecordYet ()) {
			//first time here;
			gfc.class_shit.setLastShitActionTime ();
		} else {
			TimeSpan span = System.DateTime.Now.Add (DataMaster.SYS_TIME_DIFF).Subtract(gfc.class_shit.getLastShitActionTime().getDateTime("yyyy-MM-dd HH:mm:ss"));
			// Whole gaps only. If DUCK_SHIT_GEN_HOUR_GAP were 3, 7.5 hours gives 2 per duck, and 3
			// ducks give 6.
			int supposeShitQuan = (int)(span.TotalHours / DataMaster.DUCK_SHIT_GEN_HOUR_GAP);
			int totalShitQuan = supposeShitQuan * gfc.class_duck.getDuckListLength();
			//total shit quan;
			int currentTotal = gfc.class_shit.getRecordListLength ();
			Debug.Log ("SupposeShitQuan: " + totalShitQuan);
			if (totalShitQuan > 0) {
				// Caps the total at DUCK_SHIT_MAX_QUAN. Example with a cap of 20: 18 existing plus
				// 6 new gives 2; 25 existing gives -5, which is raised to 0.
				if (currentTotal + totalShitQuan > DataMaster.DUCK_SHIT_MAX_QUAN) {
					totalShitQuan = DataMaster.DUCK_SHIT_MAX_QUAN - currentTotal;
					if (totalShitQuan < 0) {
						totalShitQuan = 0;
					}
				}

				// The clock is reset only when at least one gap has passed, so time below one gap
				// carries over to the next call. When the cap cuts the count, time already counted
				// is still used up.
				gfc.class_shit.setLastShitActionTime ();
			}

			Debug.Log ("TotalShitQuan: " + totalShitQuan);

			for (int i = 0; i < totalShitQuan; i++) {
				// Random.Range with ints excludes its upper bound, so the offset runs from 0 to
				// one below the width. Subtracting it from the max puts each dropping between the
				// max and one step above the min.
				int xOffset = UnityEngine.Random.Range (0, (int)(gfc.H_MovementRangeMax - gfc.H_MovementRangeMin));
				int zOffset = UnityEngine.Random.Range (0, (int)(gfc.V_MovementRangeMax - gfc.V_MovementRangeMin));

				int positionX = (int)(gfc.H_MovementRangeMax - xOffset);
				int positionZ = (int)(gfc.V_MovementRangeMax - zOffset);

				gfc.class_shit.addRecordList (new Shit(positionX, positionZ, positionZ));
			}

			GenShit ();
		}

		// Runs on both branches, so the first-visit timestamp and any new records are saved.
		gfc.SaveTmpData ();
	}


	private void GenShit() {
		for (int i = 0; i < gfc.DuckPanel.transform.childCount; i++) {
			if (gfc.DuckPanel.transform.GetChild (i).name.Contains ("Shit")) {
				Destroy (gfc.DuckPanel.transform.GetChild (i).gameObject);
			}
		}

		for (int i = 0; i < gfc.class_shit.getRecordListLength (); i++) {
			GameObject tmp = NGUITools.AddChild (gfc.DuckPanel, ShitSeed);
			// Every dropping gets the same rotation and scale; only the position comes from its
			// record.
			tmp.transform.localRotation = Quaternion.Euler (90, 0, 0);
			tmp.transform.localScale = new Vector3 (10, 1, 6);
			tmp.transform.localPosition = new Vector3 (gfc.class_shit.getRecordList(i).getPosX(), gfc.class_shit.getRecordList(i).getPosY(), gfc.class_shit.getRecordList(i).getPosZ());
			tmp.name = "Shit_" + StringUtility.intPadZeroToString (i, gfc.class_shit.getRecordListLength ().ToString ().Length);
			// The delegate names CleanShit, whose one GameObject parameter is filled next with
			// this object, so a click passes the dropping that was tapped.
			EventDelegate dh = new EventDelegate(this, "CleanShit");

			tmp.GetComponent<UIEventTrigger> ().onClick.Add(dh);
			dh.parameters [0].obj = tmp;
		}
	}

	public void CleanShit(GameObject record) {
		
		// The record is found by the object's local position, which GenShit copied from the
		// record, so the two must stay equal.
		gfc.class_shit.removeRecord (record.transform.localPosition);

		Destroy (record);

		 gfc.SaveTmpData ();
	}

	private void EggPanel() {
		Debug.Log ("BaseData(getEggListLength): " + gfc.class_egg.getEggListLength());
		// Reset before the add calls below, as GenDuck does, so the lists line up with the egg list.
		gfc.mpucp.initEggTimer ();
		for (int i = 0; i < gfc.class_egg.getEggListLength (); i++) {
			DateTime createDate = gfc.class_egg.getEggList (i).getCreateDate ().getDateTime ("yyyy-MM-dd HH:mm:ss");
			gfc.mpucp.addEggCreateDate (createDate);

			DateTime supposeIncubateDate = createDate.AddMinutes (DataMaster.EGG_INCUBATE_REQUIRE_MINUTE);
			gfc.mpucp.addEggSupposeIncubateDate (supposeIncubateDate);

			// This is measured from the due incubation time, not from the creation time, so it is
			// negative until the egg is ready. Example: with a 60 minute requirement, an egg made
			// at 10:00 gives -40 minutes at 10:20.
			TimeSpan nowSubtractCreateDate = System.DateTime.Now.Add (DataMaster.SYS_TIME_DIFF).Subtract (supposeIncubateDate);
			gfc.mpucp.addEggNowSubtractCreateDate (nowSubtractCreateDate);
		}

		Transform grid_t = gfc.MainPanel.transform.Find ("EggBoard/Grid");
		for (int i = 0; i < grid_t.childCount; i++) {
			// The old texture is destroyed before a new one is loaded, so refreshes do not keep
			// stray textures.
			if (grid_t.GetChild (i).Find ("Background").GetComponent<UITexture> ().mainTexture) {
				Destroy (grid_t.GetChild (i).Find ("Background").GetComponent<UITexture> ().mainTexture);
				grid_t.GetChild (i).Find ("Background").GetComponent<UITexture> ().mainTexture = null;
			}

			if (i < gfc.class_egg.getEggListLength ()) {//only egg oned info;
				StartCoroutine (LoadWWWUtility.loadImg ("icon_egg/" + gfc.class_egg.getEggList (i).getEggTexture (), grid_t.GetChild (i).Find ("Background").GetComponent<UITexture> ()));

				grid_t.GetChild (i).GetComponent<UIButton> ().defaultColor = Color.white;
				grid_t.GetChild (i).GetComponent<UIButton> ().enabled = true;

				grid_t.GetChild (i).GetComponent<TweenRotation> ().enabled = true;

			} else {
				//empty;
				StartCoroutine (LoadWWWUtility.loadImg ("icon_egg/00000", grid_t.GetChild (i).Find ("Background").GetComponent<UITexture> ()));

				// Empty slots get the placeholder icon, a faded colour, a disabled button and no
				// rotation.
				grid_t.GetChild (i).GetComponent<UIButton> ().defaultColor = new Color (1.0F, 1.0F, 1.0F, 0.3F);
				grid_t.GetChild (i).GetComponent<UIButton> ().enabled = false;

				grid_t.GetChild (i).GetComponent<TweenRotation> ().enabled = false;

			}


		}
	}

	// ===================================================

	public void initMoneyChangeAnimation(int value, Transform tmp) {
		// The colour shows the sign: green for a gain, blue for zero, red for a loss.
		if (value > 0) {
			tmp.GetComponent<UILabel> ().color = Color.green;
		} else if (value == 0) {
			tmp.GetComponent<UILabel> ().color = Color.blue;
		} else {
			tmp.GetComponent<UILabel> ().color = Color.red;
		}

		tmp.GetComponent<UILabel> ().text = value.ToString ();

		// Both tweens are reset and played again so the label restarts its float even if called in
		// quick succession.
		tmp.GetComponent<TweenAlpha> ().ResetToBeginning ();
		tmp.GetComponent<TweenPosition> ().ResetToBeginning ();
		tmp.GetComponent<TweenAlpha> ().PlayForward ();
		tmp.GetComponent<TweenPosition> ().PlayForward ();
	}

	public void initTextAnimation(string text) {
		Transform tmp = gfc.MainPanel.transform.Find ("MoneyChangeLabel");
		tmp.GetComponent<UILabel> ().color = Color.green;

		tmp.GetComponent<UILabel> ().text = text;

		tmp.GetComponent<TweenAlpha> ().ResetToBeginning ();
		tmp.GetComponent<TweenPosition> ().ResetToBeginning ();
		tmp.GetComponent<TweenAlpha> ().PlayForward ();
		tmp.GetComponent<TweenPosition> ().PlayForward ();

	}

	public void HoldingObjTips(Transform tran) {
		// A null transform clears both labels.
		if (tran == null) {
			ApplyHoldingObjTipsToLabel (string.Empty, string.Empty);

			return;
		}
		Debug.Log ("Name: " + tran.gameObject.name);
		if (tran.gameObject.name.Contains ("Item_")) {
			string[] value = tran.gameObject.name.SplitString ("_");

			// The index after the underscore picks a record from the first shop record list,
			// giving its name and description.
			ApplyHoldingObjTipsToLabel(gfc.class_shoprl.getRecordList(0).getRecordList(int.Parse(value[1])).getName(), gfc.class_shoprl.getRecordList(0).getRecordList(int.Parse(value[1])).getDesc());
		} else if (tran.gameObject.name.Contains ("Food_")) {
			string[] value = tran.gameObject.name.SplitString ("_");

			// Food shows its name and its cost after the money unit text.
			ApplyHoldingObjTipsToLabel(gfc.class_fdl.getRecordList(int.Parse(value[1])).getFoodName(), LanguageSetting.getString ("DUCK_MONEY_UNIT") + gfc.class_fdl.getRecordList(int.Parse(value[1])).getFoodCost());
		} else {
			ApplyHoldingObjTipsToLabel (string.Empty, string.Empty);
		}
	}

	private void ApplyHoldingObjTipsToLabel(string name, string desc) {
		gfc.MainPanel.transform.Find ("HoldingObjNameLabel").GetComponent<UILabel> ().text = name;
		gfc.MainPanel.transform.Find ("HoldingObjNameLabel/HoldingObjDescLabel").GetComponent<UILabel> ().text = desc;
	}

}
