/*
 * Types tutorial text onto a label one character per step after sliding its board to a requested
 * position. Start must run before init, as it finds the board, label and alert sprite used later.
 * Each step is scheduled through a countdown component on the label. Once all characters are
 * revealed, the alert sprite shows and Touch can run the stored callback.
 */
using UnityEngine;

public class MainPageUseTutorialTextShow : MonoBehaviour {
	public MainPageUseMainFlow gfc;
	public GameObject targetPanel;
	int loopCounter;
	bool finish;

	void Start () {
		gfc = GameObject.Find("GameFlowControl").GetComponent<MainPageUseMainFlow>();
		targetPanel = gfc.TutorialPanel;
		Board = targetPanel.transform.Find("Button/Background").gameObject;
		NextAlertSprite = Board.transform.Find("NextAlertSprite").gameObject;
		Label = Board.transform.Find("Label").gameObject;
	}

	public void init(Vector3 pos,string _content,bool _NeedClickFrontBtn,System.Action _func = null){
		loopCounter = 0;
		finish = false;
		// A reveal still running is stopped and its prefix dropped, so only the new text is shown.
		TimeCountDownUtility pending = Label.GetComponent<TimeCountDownUtility>();
		if (pending != null) {
			pending.enabled = false;
			Destroy(pending);
		}
		finalFixContent = string.Empty;
		NextAlertSprite.gameObject.SetActive(false);
		Label.GetComponent<UILabel>().text = string.Empty;
		Board.GetComponent<TweenPosition>().from = Board.transform.localPosition;
		Board.GetComponent<TweenPosition>().to = pos;
		Board.GetComponent<TweenPosition>().ResetToBeginning();
		Board.GetComponent<TweenPosition>().PlayForward();
		content = _content;
		func = _func;
		NeedClickFrontBtn = _NeedClickFrontBtn;
		addTimer();
	}
	public string content = string.Empty;
	public string finalFixContent =  string.Empty;
	public GameObject Board;
	public GameObject NextAlertSprite;
	public GameObject Label;
	public System.Action func ;
	string colorStrHide = "[FFFAF0]";
	string colorStrShow = "[0056FF]";
	string colorStrEnd = "[-]";
	/// <summary>
	/// Moves the end tag past one more character: for content "Hi", the first call turns an empty
	/// prefix into "H[-]" and the second into "Hi[-]"; once past the end it returns an empty
	/// string.
	/// </summary>
	string colorFillString(){
		string result = string.Empty;
		if(loopCounter < content.Length){
			result = finalFixContent.Replace(colorStrEnd,string.Empty);
			result = result + content[loopCounter] + colorStrEnd;
			finalFixContent = result;
			loopCounter++;
		}
		return result;
	}
	string contentLeft(){
		string result = string.Empty;
		for (int i = loopCounter; i < content.Length; i++) {
			result = result + (content[i]);
		}
		return result;
	}
	void addTimer(){
		if (loopCounter < content.Length) {
			Label.AddComponent<TimeCountDownUtility> ().init (0.020f, AnimString);
		} else {
			finish = true;
			NextAlertSprite.gameObject.SetActive(true);
			finalFixContent = string.Empty;
		}
	}

	public bool NeedClickFrontBtn;
	public void AnimString(){
		// The revealed prefix takes the second color, and its closing tag falls back to the first
		// color for the rest; for "Hi" after one step the text is [FFFAF0][0056FF]H[-]i[-].
		Label.GetComponent<UILabel>().text = colorStrHide + colorStrShow + colorFillString() + contentLeft() + colorStrEnd;
		addTimer();
	}
	public void Touch(bool isFrontBtn){
		if (finish) {
			if(func != null){
				// With NeedClickFrontBtn set, only a front-button touch runs the callback;
				// otherwise any touch does, but either way only after the reveal has finished.
				if(NeedClickFrontBtn && isFrontBtn){
					func();
				}else if (!NeedClickFrontBtn){
					func();
				}
			}
		}
	}
}
