/*
 * Drives the client side of each server action. Every public coroutine raises the third showPanel
 * flag, runs one request coroutine on gfc.req_interface, and then reads ErrorControlManager's
 * state to choose the panel to show. The states 404 and error set the first flag and alert sets
 * the second. Success and pass clear all flags, except in WaitToPayCoin, where they set the second
 * flag. Each of these states ends the coroutine; only ok goes on to the action's follow-up work,
 * such as refreshing display data, changing page or starting an animation. The request methods
 * store response data on shared components before these coroutines resume, so that follow-up work
 * reads data already written there.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MainPageIEnumAction : MonoBehaviour
{
    public MainPageUseMainFlow gfc;

    void Start()
    {
        // Start overwrites any value set in the Inspector. GameObject.Find returns null when no
        // active object has that name, and GetComponent would then throw. Every coroutine here
        // reaches the request component and all display components through gfc, so none may run
        // before Start.
        gfc = GameObject.Find("GameFlowControl").GetComponent<MainPageUseMainFlow>();
    }

    /// <summary>
    /// Plain login with no extras. Any data from the reply has already been stored by login's
    /// shared parsing, so the ok path only resets the panel.
    /// </summary>
    public IEnumerator WaitToGetLogin()
    {
        gfc.phm.showPanel(false, false, true, false, string.Empty);
        // Yielding on StartCoroutine resumes this coroutine only after the request coroutine,
        // including its reply parsing, has reached its end.
        yield return StartCoroutine(gfc.req_interface.login());

        // The finish flag is shared by every request on req_interface and is set true only on the
        // request's last line, so an exception during parsing leaves it false and this block is
        // skipped.
        if (gfc.req_interface.getFinish())
        {
            switch (ErrorControlManager.getErrorState())
            {
                case "404":
                    {
                        gfc.phm.showPanel(true, false, false, false, string.Empty);
                        Debug.Log("404");
                        yield break;
                    }
                case "error":
                    {
                        gfc.phm.showPanel(true, false, false, false, string.Empty);
                        Debug.Log("ERROR");
                        yield break;
                    }
                case "alert":
                    {
                        gfc.phm.showPanel(false, true, false, false, string.Empty);
                        Debug.Log("ALERT");
                        yield break;
                    }
                case "success":
                    {
                        gfc.phm.showPanel(false, false, false, false, string.Empty);
                        Debug.Log("SUCCESS");
                        yield break;
                    }
                case "pass":
                    {
                        gfc.phm.showPanel(false, false, false, false, string.Empty);
                        Debug.Log("PASS");
                        yield break;
                    }
                case "ok":
                    break;
                // An unrecognised state ends the coroutine without calling showPanel, so the third
                // flag raised at the start stays up.
                default:
                    yield break;
            }
            // On ok the same flags as before the request are shown again; nothing else is
            // refreshed here.
            gfc.phm.showPanel(false, false, true, false, string.Empty);
        }
    }

    /// <summary>
    /// Calls transfer rather than login, so the reply is saved raw instead of being parsed into
    /// shared state. On ok it shows a localized message with the second flag and goes to the main
    /// page.
    /// </summary>
    public IEnumerator WaitToTransferData(string id, string code)
    {
        gfc.phm.showPanel(false, false, true, false, string.Empty);
        yield return StartCoroutine(gfc.req_interface.transfer(id, code));

        if (gfc.req_interface.getFinish())
        {
            switch (ErrorControlManager.getErrorState())
            {
                case "404":
                    {
                        gfc.phm.showPanel(true, false, false, false, string.Empty);
                        yield break;
                    }
                case "error":
                    {
                        gfc.phm.showPanel(true, false, false, false, string.Empty);
                        yield break;
                    }
                case "alert":
                    {
                        gfc.phm.showPanel(false, true, false, false, string.Empty);
                        yield break;
                    }
                case "success":
                    {
                        gfc.phm.showPanel(false, false, false, false, string.Empty);
                        yield break;
                    }
                case "pass":
                    {
                        gfc.phm.showPanel(false, false, false, false, string.Empty);
                        yield break;
                    }
                case "ok":
                    break;
                default:
                    yield break;
            }
            // The message is looked up by the key login_transfer_success, and it is shown before
            // gotoPage switches to PageState.PAGE_MAIN.
            gfc.phm.showPanel(false, true, false, false, LanguageSetting.getString("login_transfer_success"));
            gfc.phm.gotoPage(PageState.PAGE_MAIN, false);
        }
    }

    /// <summary>
    /// Sends the draw action through login with the pool id as extra1. login's draw branch has
    /// already handed the drawn result to mpugus before this resumes, so the ok path works on that
    /// fresh result.
    /// </summary>
    public IEnumerator WaitToDrawDuck(string id, string cost, string poolTitle)
    {
        gfc.phm.showPanel(false, false, true, false, string.Empty);
        yield return StartCoroutine(gfc.req_interface.login("draw", id));

        if (gfc.req_interface.getFinish())
        {
            switch (ErrorControlManager.getErrorState())
            {
                case "404":
                    {
                        gfc.phm.showPanel(true, false, false, false, string.Empty);
                        yield break;
                    }
                case "error":
                    {
                        gfc.phm.showPanel(true, false, false, false, string.Empty);
                        yield break;
                    }
                case "alert":
                    {
                        gfc.phm.showPanel(false, true, false, false, string.Empty);
                        yield break;
                    }
                case "success":
                    {
                        gfc.phm.showPanel(false, false, false, false, string.Empty);
                        yield break;
                    }
                case "pass":
                    {
                        gfc.phm.showPanel(false, false, false, false, string.Empty);
                        yield break;
                    }
                case "ok":
                    break;
                default:
                    yield break;
            }
            gfc.phm.showPanel(false, false, true, false, string.Empty);

            gfc.mpubds.updateAfterDraw();
            gfc.mpuds.drawSuccess(cost, poolTitle);
            // cost must parse as an int; for a cost of "300" the money change is -300. A
            // non-numeric cost throws FormatException here, after updateAfterDraw and drawSuccess
            // have already run, and the remaining lines are skipped.
            gfc.mpubds.initMoneyChangeAnimation(-int.Parse(cost), gfc.DrawPanel.transform.Find("MoneyBgSprite/MoneyChangeLabel"));

            // This flag is cleared only on the ok path; every other state leaves it as it was.
            if (gfc.mpututs.need_wait_for_server)
            {
                gfc.mpututs.need_wait_for_server = false;
            }
        }
    }

    /// <summary>
    /// login's sell branch stores the sale amount in mpusells.sellMoney before this resumes, so
    /// SoldFinish below has it available.
    /// </summary>
    public IEnumerator WaitToSellDuck(string id)
    {
        gfc.phm.showPanel(false, false, true, false, string.Empty);
        yield return StartCoroutine(gfc.req_interface.login("sell", id));

        if (gfc.req_interface.getFinish())
        {
            switch (ErrorControlManager.getErrorState())
            {
                case "404":
                    {
                        Debug.Log("404");
                        gfc.phm.showPanel(true, false, false, false, string.Empty);
                        yield break;
                    }
                case "error":
                    {
                        Debug.Log("error");
                        gfc.phm.showPanel(true, false, false, false, string.Empty);
                        yield break;
                    }
                case "alert":
                    {
                        Debug.Log("alert");
                        gfc.phm.showPanel(false, true, false, false, string.Empty);
                        yield break;
                    }
                case "success":
                    {
                        Debug.Log("success");
                        gfc.phm.showPanel(false, false, false, false, string.Empty);
                        yield break;
                    }
                case "pass":
                    {
                        gfc.phm.showPanel(false, false, false, false, string.Empty);
                        Debug.Log("pass");
                        yield break;
                    }
                case "ok":
                    break;
                default:
                    yield break;
            }

            // Base buttons are turned off and the page changes before SoldFinish is awaited, so
            // updateAfterSell runs only after that coroutine has ended.
            gfc.BaseButtonToggle(false);
            gfc.phm.showPanel(false, false, true, false, string.Empty);
            // The page is given as an int cast of MainPageUseMainFlow.pageState.ufoanimshow with
            // true as the second argument, whereas the other page changes here use
            // PageState.PAGE_MAIN with false.
            gfc.phm.gotoPage((int)MainPageUseMainFlow.pageState.ufoanimshow, true);

            yield return StartCoroutine(gfc.mpusells.SoldFinish());
            gfc.mpubds.updateAfterSell();
        }
    }

    /// <summary>
    /// The three ids go to login as extra1 to extra3 in this order. login's incubate_create branch
    /// passes the new egg data to mpuges before this resumes.
    /// </summary>
    public IEnumerator WaitToCreateIncubate(string self_duck_uuid, string other_show_id, string other_duck_uuid)
    {
        gfc.phm.showPanel(false, false, true, false, string.Empty);
        yield return StartCoroutine(gfc.req_interface.login("incubate_create", self_duck_uuid, other_show_id, other_duck_uuid));

        if (gfc.req_interface.getFinish())
        {
            switch (ErrorControlManager.getErrorState())
            {
                case "404":
                    {
                        Debug.Log("404");
                        gfc.phm.showPanel(true, false, false, false, string.Empty);
                        yield break;
                    }
                case "error":
                    {
                        Debug.Log("error");
                        gfc.phm.showPanel(true, false, false, false, string.Empty);
                        yield break;
                    }
                case "alert":
                    {
                        Debug.Log("alert");
                        gfc.phm.showPanel(false, true, false, false, string.Empty);
                        yield break;
                    }
                case "success":
                    {
                        Debug.Log("success");
                        gfc.phm.showPanel(false, false, false, false, string.Empty);
                        yield break;
                    }
                case "pass":
                    {
                        Debug.Log("pass");
                        gfc.phm.showPanel(false, false, false, false, string.Empty);
                        yield break;
                    }
                case "ok":
                    break;
                default:
                    yield break;
            }

            // Master.QrCodeUsed chooses which component handles success. The same flag chooses the
            // return target in login's incubate_reply branch.
            if (Master.QrCodeUsed)
            {
                gfc.qrscan.HandleIncubateSuccess();
            }
            else
            {
                gfc.mpuireceives.HandleIncubateSuccess();
            }
        }
    }

    /// <summary>
    /// login's incubate_reply branch already acts on the reply inside the request, before the state
    /// below is read. On a spawn value of fail it returns to the previous page; otherwise it stores
    /// egg data, refreshes, goes to the main page and re-enables the base buttons.
    /// </summary>
    public IEnumerator WaitToReplyIncubate(string self_duck_uuid)
    {
        gfc.phm.showPanel(false, false, true, false, string.Empty);
        yield return StartCoroutine(gfc.req_interface.login("incubate_reply", self_duck_uuid));

        if (gfc.req_interface.getFinish())
        {
            switch (ErrorControlManager.getErrorState())
            {
                case "404":
                    {
                        Debug.Log("404");
                        gfc.phm.showPanel(true, false, false, false, string.Empty);
                        yield break;
                    }
                case "error":
                    {
                        Debug.Log("error");
                        gfc.phm.showPanel(true, false, false, false, string.Empty);
                        yield break;
                    }
                case "alert":
                    {
                        Debug.Log("alert");
                        gfc.phm.showPanel(false, true, false, false, string.Empty);
                        yield break;
                    }
                case "success":
                    {
                        Debug.Log("success");
                        gfc.phm.showPanel(false, false, false, false, string.Empty);
                        yield break;
                    }
                case "pass":
                    {
                        Debug.Log("pass");
                        gfc.phm.showPanel(false, false, false, false, string.Empty);
                        yield break;
                    }
                case "ok":
                    break;
                default:
                    yield break;
            }

            // On ok all panel flags are cleared and updateAfterQrCancel runs, whichever path
            // login's branch took.
            gfc.phm.showPanel(false, false, false, false, string.Empty);
            gfc.mpubds.updateAfterQrCancel();
        }
    }

    /// <summary>
    /// login's egg_born branch passes the born record to mpugus, as fields 0, 2 and 1 in that
    /// order, before this resumes.
    /// </summary>
    public IEnumerator WaitToEggBorn(string egg_uuid, string clearance)
    {
        gfc.phm.showPanel(false, false, true, false, string.Empty);
        yield return StartCoroutine(gfc.req_interface.login("egg_born", egg_uuid, clearance));

        if (gfc.req_interface.getFinish())
        {
            switch (ErrorControlManager.getErrorState())
            {
                case "404":
                    {
                        Debug.Log("404");
                        gfc.phm.showPanel(true, false, false, false, string.Empty);
                        yield break;
                    }
                case "error":
                    {
                        Debug.Log("error");
                        gfc.phm.showPanel(true, false, false, false, string.Empty);
                        yield break;
                    }
                case "alert":
                    {
                        Debug.Log("alert");
                        gfc.phm.showPanel(false, true, false, false, string.Empty);
                        yield break;
                    }
                case "success":
                    {
                        Debug.Log("success");
                        gfc.phm.showPanel(false, false, false, false, string.Empty);
                        yield break;
                    }
                case "pass":
                    {
                        Debug.Log("pass");
                        gfc.phm.showPanel(false, false, false, false, string.Empty);
                        yield break;
                    }
                case "ok":
                    break;
                default:
                    yield break;
            }
            gfc.phm.showPanel(false, false, true, false, string.Empty);

            // This is started without a yield, so the coroutine ends at once while the animation
            // runs on. The third flag raised just above stays up until something else changes it.
            StartCoroutine(gfc.mpueggps.InitBornAnimation());
        }
    }

    /// <summary>
    /// Sends text as login's extra1. login's pay_coin branch stores payRes and payCoin on mpubcs
    /// and calls SaveTmpData before this resumes.
    /// </summary>
    public IEnumerator WaitToPayCoin(string text)
    {
        gfc.phm.showPanel(false, false, true, false, string.Empty);
        yield return StartCoroutine(gfc.req_interface.login("pay_coin", text));

        if (gfc.req_interface.getFinish())
        {
            switch (ErrorControlManager.getErrorState())
            {
                case "404":
                    {
                        Debug.Log("404");
                        gfc.phm.showPanel(true, false, false, false, string.Empty);
                        yield break;
                    }
                case "error":
                    {
                        Debug.Log("error");
                        gfc.phm.showPanel(true, false, false, false, string.Empty);
                        yield break;
                    }
                case "alert":
                    {
                        Debug.Log("alert");
                        gfc.phm.showPanel(false, true, false, false, string.Empty);
                        yield break;
                    }
                // Here success and pass raise the second flag, rather than clearing all flags as
                // the other coroutines do.
                case "success":
                    {
                        Debug.Log("success");
                        gfc.phm.showPanel(false, true, false, false, string.Empty);
                        yield break;
                    }
                case "pass":
                    {
                        Debug.Log("pass");
                        gfc.phm.showPanel(false, true, false, false, string.Empty);
                        yield break;
                    }
                case "ok":
                    break;
                default:
                    yield break;
            }

            Debug.Log("ok");
            // Only the ok state refreshes the purchase display. The ok path calls no showPanel, so
            // the third flag raised at the start stays up.
            gfc.mpubds.updateAfterInGamePurchase();
        }
    }
}
