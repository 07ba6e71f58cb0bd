/*
 * Handles the button clicks of the login scene's accept, registration and transfer pages. Every
 * handler acts only when phm.checkNoSituation() holds and phm is on the page that owns the button.
 * Validated input is handed to LoginIEnumAction coroutines. For a transfer, it goes first to a
 * confirm dialog whose answer LoginUseMainFlow.waitResponse handles.
 */
using UnityEngine;

public class LoginUseButtonAction : MonoBehaviour
{
    public LoginUseMainFlow gfc;

    void Start()
    {
        gfc = GameObject.Find("GameFlowControl").GetComponent<LoginUseMainFlow>();
    }

    public void AcceptButtonOnClick()
    {
        if (gfc.phm.checkNoSituation() && gfc.phm.checkIsTargetPage((int)LoginUseMainFlow.pageState.accept))
        {
            gfc.phm.gotoPage((int)LoginUseMainFlow.pageState.reg, true);
        }
    }

    public void DeclineButtonOnClick()
    {
        if (gfc.phm.checkNoSituation() && gfc.phm.checkIsTargetPage((int)LoginUseMainFlow.pageState.accept))
        {
            Application.Quit();
        }
    }

    public void InputPanelButtonConfirmClick()
    {
        if (gfc.phm.checkNoSituation() && gfc.phm.checkIsTargetPage((int)LoginUseMainFlow.pageState.reg))
        {
            // showPanel is called with the third flag before validation. A missing name then leads
            // to a second call with the second flag and the login_reg_input_null message.
            gfc.phm.showPanel(false, false, true, false, string.Empty);
            // A name counts as missing when it is blank after trimming or still equals the
            // localized placeholder that LoginUseMainFlow.applyLang writes into the label.
            if(gfc.InputPanel.transform.Find("Input/Label").GetComponent<UILabel>().text.Trim().Equals(string.Empty) ||
               gfc.InputPanel.transform.Find("Input/Label").GetComponent<UILabel>().text.Trim().Equals(LanguageSetting.getString("login_reg_default_input_name") ) )
            {
                gfc.phm.showPanel(false, true, false, false, LanguageSetting.getString("login_reg_input_null"));
            }else
            {
                StartCoroutine(gfc.ienum_action.WaitToGetReg(gfc.InputPanel.transform.Find("Input/Label").GetComponent<UILabel>().text.Trim()));
            }
        }
    }

    public void InputPanelButtonTransferClick()
    {
        if (gfc.phm.checkNoSituation() && gfc.phm.checkIsTargetPage((int)LoginUseMainFlow.pageState.reg))
        {
            gfc.phm.gotoPage((int)LoginUseMainFlow.pageState.transfer, true);
        }
    }

    public void InheritanceBackButtonOnClick()
    {
        if (gfc.phm.checkNoSituation() && gfc.phm.checkIsTargetPage((int)LoginUseMainFlow.pageState.transfer))
        {
            // Returns to whichever page was open before, as recorded in prePageState.
            gfc.phm.gotoPage(gfc.phm.prePageState, true);
        }
    }

    public void InheritanceSubmitButtonOnClick()
    {
        if (gfc.phm.checkNoSituation() && gfc.phm.checkIsTargetPage((int)LoginUseMainFlow.pageState.transfer))
        {
            gfc.phm.showPanel(false, false, true, false, string.Empty);
            // Both the ID and the code must be non-blank and must differ from their placeholder
            // texts.
            if (gfc.TransferPanel.transform.Find("IdInput/Label").GetComponent<UILabel>().text.Trim().Equals(string.Empty) ||
                gfc.TransferPanel.transform.Find("PwInput/Label").GetComponent<UILabel>().text.Trim().Equals(string.Empty) ||
                gfc.TransferPanel.transform.Find("IdInput/Label").GetComponent<UILabel>().text.Trim().Equals(LanguageSetting.getString("login_transfer_default_input_id")) ||
                gfc.TransferPanel.transform.Find("PwInput/Label").GetComponent<UILabel>().text.Trim().Equals(LanguageSetting.getString("login_transfer_default_input_code")) )
            {
                gfc.phm.showPanel(false, true, false, false, LanguageSetting.getString("login_transfer_input_null"));
            }
            else
            {
                // The transfer is not sent here: this key tells LoginUseMainFlow.waitResponse to
                // start WaitToTransferData when the confirm panel is answered yes.
                gfc.phm.setWhichConfirmActionIsWaiting("login_asking_transfer_confirm");
                gfc.phm.showPanel(false, false, false, true, LanguageSetting.getString("login_transfer_submit_confirm_text"));
            }
        }
    }
}
