/*
 * Keeps per-duck timing lists (creation, growth, old age, feeding) and per-egg timing lists,
 * filled and read by index by other components. The duck lists and the feed lists share one index
 * per duck. Start looks up the shared MainPageUseMainFlow and replaces every list with an empty
 * one. UpdateFeedCounter builds a duck's feed times from its stored date strings and then appends
 * or overwrites them. Each physics step, FixedUpdate moves the elapsed and remaining timers
 * forward and recomputes the egg timers from the clock.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class MainPageUseCentralProcess : MonoBehaviour {
	public MainPageUseMainFlow gfc;

	/// <summary>
	/// Position i in each duck list and each feed list refers to the same duck, which is why
	/// removeDuckTimerByIndex removes that position from all seven lists together.
	/// </summary>
	public List<DateTime> create_date;
	public List<DateTime> suppose_grow_time;
	public List<DateTime> suppose_old_time;
	/// <summary>
	/// Time since creation. It is not re-read from the clock: EachTimerReduce adds each physics
	/// step to it.
	/// </summary>
	public List<TimeSpan> now_subtract_create_date;

	public List<DateTime> prev_feed_date;
	public List<DateTime> next_feed_date;
	/// <summary>
	/// Time left until the next feed: positive while waiting, negative once overdue, and reduced by
	/// each physics step.
	/// </summary>
	public List<TimeSpan> now_subtract_feed_date;

	public List<DateTime> egg_create_date;
	public List<DateTime> egg_suppose_incubate_date;
	/// <summary>
	/// Unlike the duck timers, these are recomputed from the clock every step as now minus the
	/// incubation date, so they stay negative until incubation is due.
	/// </summary>
	public List<TimeSpan> egg_now_subtract_create_date;

	// Use this for initialization
	void Start () {
		gfc = GameObject.Find ("GameFlowControl").GetComponent<MainPageUseMainFlow> ();
		// The lists are replaced with new empty ones here, so anything added before Start runs is
		// discarded.
		initAllTimer ();
	}

	//init
	public void initDuckTimer(){
		create_date = new List<DateTime>();
		suppose_grow_time = new List<DateTime> ();
		suppose_old_time = new List<DateTime> ();
		now_subtract_create_date = new List<TimeSpan> ();
	}

	public void initEggTimer(){
		egg_create_date = new List<DateTime>();
		egg_suppose_incubate_date = new List<DateTime>();
		egg_now_subtract_create_date = new List<TimeSpan> ();		
	}

	public void initFeedTimer(){
		prev_feed_date = new List<DateTime> ();
		next_feed_date = new List<DateTime> ();
		now_subtract_feed_date = new List<TimeSpan> ();
	}

	public void initAllTimer(){
		initDuckTimer ();
		initFeedTimer ();
		initEggTimer ();
	}

	// add item
	public void addCreateDate(DateTime _create_date){ create_date.Add (_create_date); }
	public void addSupposeGrowTime(DateTime _suppose_grow_time){ suppose_grow_time.Add (_suppose_grow_time); }
	public void addSupposeOldTime(DateTime _suppose_old_time){ suppose_old_time.Add (_suppose_old_time); }
	public void addNowSubtractCreateDate(TimeSpan _now_subtract_create_date){ now_subtract_create_date.Add (_now_subtract_create_date); }
	public void addNowSubtractFeedDate(TimeSpan _now_subtract_feed_date){ now_subtract_feed_date.Add (_now_subtract_feed_date); }
	public void addPrevFeedDate(DateTime _prev_feed_date){ prev_feed_date.Add (_prev_feed_date); }
	public void addNextFeedDate(DateTime _next_feed_date){ next_feed_date.Add (_next_feed_date); }

	public DateTime getCreateDate(int index){ return create_date[index]; }
	public DateTime getSupposeGrowTime(int index){ return suppose_grow_time [index]; }
	public DateTime getSupposeOldTime(int index){ return suppose_old_time[index]; }
	public TimeSpan getNowSubtractCreateDate(int index){ return now_subtract_create_date[index]; }
	public DateTime getPrevFeedDate(int index){ return prev_feed_date [index]; }
	public DateTime getNextFeedDate(int index){ return next_feed_date [index]; }
	public TimeSpan getNowSubtractFeedDate(int index){ return now_subtract_feed_date [index]; }

	public void setNextFeedDate(DateTime dateTime, int index){ next_feed_date[index] = dateTime; }
	public void setNowSubtractFeedDate(TimeSpan timeSpan, int index){ now_subtract_feed_date[index] = timeSpan; }
	public void setPrevFeedDate(DateTime dateTime, int index){ prev_feed_date[index] = dateTime; }

	public void addEggCreateDate(DateTime _create_date){ egg_create_date.Add (_create_date); }
	public DateTime getEggCreateDate(int index){ return egg_create_date [index]; }
	public void addEggSupposeIncubateDate(DateTime _egg_suppose_incubate_date){ egg_suppose_incubate_date.Add (_egg_suppose_incubate_date); }
	public DateTime getEggSupposeIncubateDate(int index){ return egg_suppose_incubate_date [index]; }
	public void addEggNowSubtractCreateDate(TimeSpan _egg_now_subtract_create_date){ egg_now_subtract_create_date.Add (_egg_now_subtract_create_date); }
	public TimeSpan getEggNowSubtractCreateDate(int index){ return egg_now_subtract_create_date [index]; }

	public void UpdateFeedCounter(int index, bool AddNew = false){
		Duck duck = gfc.class_duck.getDuckList (index);
		// With no recorded feed (the zero date string), the previous feed is set two gaps before
		// creation, so the next feed is already one gap in the past. For example, with a gap of 4
		// h and creation at 12:00, PrevFeed is 04:00 and NextFeed is 08:00. Both strings must
		// match "yyyy-MM-dd HH:mm:ss".
		DateTime PrevFeed = duck.getLastFeedDate().Equals("0000-00-00 00:00:00") ? ConverterUtility.getDateTime(duck.getCreateDate(), "yyyy-MM-dd HH:mm:ss").AddHours(-(DataMaster.FEED_TIME_HOUR_GAP * 2)) : ConverterUtility.getDateTime(duck.getLastFeedDate(), "yyyy-MM-dd HH:mm:ss");
		DateTime NextFeed = PrevFeed.AddHours(DataMaster.FEED_TIME_HOUR_GAP);
		// Measured against DateTime.Now shifted by SYS_TIME_DIFF, like every clock read in this
		// class. The result is positive while the duck can still wait.
		TimeSpan SubtractFeed = NextFeed.Subtract(DateTime.Now.Add(DataMaster.SYS_TIME_DIFF));
		// AddNew appends for a duck not yet listed. Otherwise all three feed lists must already
		// hold an entry at index.
		if (AddNew){
			addPrevFeedDate (PrevFeed);
			addNextFeedDate (NextFeed);
			addNowSubtractFeedDate (SubtractFeed);
		} else {
			setPrevFeedDate (PrevFeed, index);
			setNextFeedDate (NextFeed, index);
			setNowSubtractFeedDate (SubtractFeed, index);
		}
	}

	/// <summary>
	/// Only the duck and feed lists shrink. Egg lists keep their indexes.
	/// </summary>
	public void removeDuckTimerByIndex(int index){
		create_date.RemoveAt (index);
		suppose_grow_time.RemoveAt (index);
		suppose_old_time.RemoveAt (index);
		now_subtract_create_date.RemoveAt (index);
		prev_feed_date.RemoveAt (index);
		next_feed_date.RemoveAt (index);
		now_subtract_feed_date.RemoveAt (index);
	}

	void FixedUpdate () {	
		EachTimerReduce ();
	}

	/// <summary>
	/// Computing the each part timer
	/// </summary>
	void EachTimerReduce(){
		// Inside FixedUpdate, Time.deltaTime is the fixed physics step, so each call moves every
		// timer by exactly one step.
		for (int i = 0;i < now_subtract_create_date.Count;i++) {
			now_subtract_create_date[i] =  TimeSpan.FromSeconds(now_subtract_create_date[i].TotalSeconds + Time.deltaTime);
		}
		for(int i = 0;i < now_subtract_feed_date.Count;i++) {
			now_subtract_feed_date[i] =  TimeSpan.FromSeconds(now_subtract_feed_date[i].TotalSeconds - Time.deltaTime);
		}
		for(int i = 0;i < egg_now_subtract_create_date.Count;i++) {
			// Reads the incubation list by the same index, so egg_suppose_incubate_date must hold
			// at least as many entries as this list.
			egg_now_subtract_create_date [i] = DateTime.Now.Add (DataMaster.SYS_TIME_DIFF).Subtract (getEggSupposeIncubateDate (i));
		}
	}
}
