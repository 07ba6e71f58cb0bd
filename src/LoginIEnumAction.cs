/*
 * Runs each login-screen server request (check login info, register, transfer data, login) as a
 * coroutine and turns its result into dialog changes on the page handler. Each coroutine first
 * shows only the load panel, then waits for the matching gfc.req_interface coroutine. Only if
 * getFinish() is true does it read ErrorControlManager's state string: "404" and "error" show the
 * error panel, "alert" shows the alert panel, and "ok" starts that step's follow-up. Start must
 * have found GameFlowControl before any coroutine runs, because gfc is used without checks.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class LoginIEnumAction : MonoBehaviour{

	
	/// <summary>
	/// Found in Start; its phm and req_interface members are used by every coroutine below.
	/// </summary>
	public LoginUseMainFlow gfc;

	void Start () {
			gfc = GameObject.Find("GameFlowControl").GetComponent<LoginUseMainFlow> ();
	}

	public IEnumerator WaitToCheckLoginInfo()
	{
		// The flags are error, alert, load and confirm, so only the load panel is requested while
		// the request runs.
		gfc.phm.showPanel (false, false, true, false);

		yield return StartCoroutine(gfc.req_interface.checkLoginInfo());

		// If the request did not finish, no branch runs and the load panel stays requested.
		if(gfc.req_interface.getFinish()){
			// For this check, a "success" state changes nothing, so the load panel stays up; an
			// unlisted state does the same.
			string errorState = ErrorControlManager.getErrorState();


			if(errorState.Equals("404")){
				gfc.phm.showPanel (true, false, false, false);
			}else if(errorState.Equals("error")){
				gfc.phm.showPanel (true, false, false, false);
			}else if (errorState.Equals("alert")){
				gfc.phm.showPanel (false, true, false, false);
			}else if (errorState.Equals("success")){

			}else if (errorState.Equals("pass")){
				gfc.phm.showPanel (false, false, false, false);
			}else if(errorState.Equals("ok")){
				gfc.phm.showPanel (false, false, false, false);
			}
		}
	}

	public IEnumerator WaitToGetReg(string name)
	{
		gfc.phm.showPanel (false, false, true, false);

		
		yield return StartCoroutine(gfc.req_interface.register(name));
		
		if(gfc.req_interface.getFinish()){
			string errorState = ErrorControlManager.getErrorState();
			
			
			if(errorState.Equals("404")){
				gfc.phm.showPanel (true, false, false, false);
			}else if(errorState.Equals("error")){
				gfc.phm.showPanel (true, false, false, false);
			}else if (errorState.Equals("alert")){
				gfc.phm.showPanel (false, true, false, false);
			}else if (errorState.Equals("success")){
				gfc.phm.showPanel (false, false, false, false);
			}else if (errorState.Equals("pass")){
				gfc.phm.showPanel (false, false, false, false);
			}else if(errorState.Equals("ok")){
				LoadExternalDataUtility.getID();
				
				// OnClickAlert runs AlertWaitingFunc only while this action name is non-empty, and
				// then clears it.
				gfc.phm.setWhichAlertActionIsWaiting ("login_reg_success_after_behavior");
				gfc.phm.showPanel (false, true, false, false, LanguageSetting.getString("login_reg_success"));
				
				// False keeps prePageState as it was, so the move back to the login page is not
				// recorded as a page change.
				gfc.phm.gotoPage ((int)LoginUseMainFlow.pageState.login, false);
			}


			
		}
	}



	public IEnumerator WaitToTransferData(string id, string code)
	{
		gfc.phm.showPanel (false, false, true, false);


		yield return StartCoroutine(gfc.req_interface.transfer(id, code));
		
		if(gfc.req_interface.getFinish()){
			string errorState = ErrorControlManager.getErrorState();
			
			
			if(errorState.Equals("404")){
				gfc.phm.showPanel (true, false, false, false);
			}else if(errorState.Equals("error")){
				gfc.phm.showPanel (true, false, false, false);
			}else if (errorState.Equals("alert")){
				gfc.phm.showPanel (false, true, false, false);
			}else if (errorState.Equals("success")){
				gfc.phm.showPanel (false, false, false, false);
			}else if (errorState.Equals("pass")){
				gfc.phm.showPanel (false, false, false, false);
			}else if(errorState.Equals("ok")){
				LoadExternalDataUtility.getID();

				gfc.phm.setWhichAlertActionIsWaiting ("login_reg_success_after_behavior");
				gfc.phm.showPanel (false, true, false, false, LanguageSetting.getString("login_transfer_success"));
				
				gfc.phm.gotoPage ((int)LoginUseMainFlow.pageState.login, false);
			}
		}

	}


	public IEnumerator WaitToGetLogin()
	{
		gfc.phm.showPanel (false, false, true, false);

		yield return StartCoroutine(gfc.req_interface.login());

		if(gfc.req_interface.getFinish()){
			string errorState = ErrorControlManager.getErrorState();
			
			if(errorState.Equals("404")){
				gfc.phm.showPanel (true, false, false, false);
				Debug.Log ("404");
			}else if(errorState.Equals("error")){
				gfc.phm.showPanel (true, false, false, false);
				Debug.Log ("ERROR");
			}else if (errorState.Equals("alert")){
				gfc.phm.showPanel (false, true, false, false);
				Debug.Log ("ALERT");
			}else if (errorState.Equals("success")){
				gfc.phm.showPanel (false, false, false, false);
				Debug.Log ("SUCCESS");
			}else if (errorState.Equals("pass")){
				gfc.phm.showPanel (false, false, false, false);
				Debug.Log ("PASS");
			}else if(errorState.Equals("ok")){
				// On login the load panel stays up while the request level is set and the next
				// scene is requested.
				gfc.phm.showPanel (false, false, true, false);
				Master.sfm.setRequestLevel(2);
				
				Master.sfm.gotoNextScene();
			}
		}
	}



}
