/*
 * Works out paging for a list that shows a fixed number of records per page. pageRecordHandle
 * clamps the requested page and returns its numbers in a dictionary keyed by name.
 * RecordGeneratorInStaticGrid reads that dictionary, calls func once per record on the page and
 * updates the PageLabel, PrevButton and NextButton children of targetPanel. It then passes the
 * clamped page to updatePageFunc.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PageUtility
{	
	/* Calculate TotalPageCount */
	private static int calPossibleTotalPageCount(int totalLen, int targetLen)
	{
		// Ceiling division: 23 records at 10 per page gives 2 remainder 3, so 3 pages. 0 records
		// gives 0 pages, and a targetLen of 0 throws DivideByZeroException.
		int total = totalLen/targetLen;
        if(totalLen % targetLen != 0)
		{
            total+=1;
		}
		return total;
	}
    /* targetPanelName: 將校正完成的頁面掛在此Panel上 */
    /* func: 處理校正完成頁面，將目標資料放在此頁面物件上的回呼函數  */
    /* totalLen: 追蹤資料陣列長度 */
    /* targetLen: 每頁要顯示的追蹤資料單位數*/
    /* curPage: 當前頁碼 */

    /* PageRecordStart: 查找目標在追蹤資料陣列的索引位置 */

    /* RecordCount: 該頁現有資料數目  */
    /* (*表示有小於每頁預設單元數目，就做全部執行)  */

	public static IEnumerator RecordGeneratorInStaticGrid(GameObject targetPanel, 
														  System.Action<int, int> func, 
														  System.Action<int> updatePageFunc,
														  int totalLen, 
														  int targetLen, 
														  int curPage = 1)
	{
		Dictionary<string, int> dict = pageRecordHandle(totalLen, targetLen, curPage);
		curPage = dict["CurrentPage"];
		int loopTime = dict["RecordCountOnThisPage"]<dict["TargetRecordLength"]?dict["RecordCountOnThisPage"]:dict["TargetRecordLength"];
        // func gets the page start plus an offset i, so the record index is start plus i. For 23
        // records on page 3 the calls are (20,0), (20,1) and (20,2).
        for (int i = 0; i < loopTime; i++)        {            func(dict["CurrPageRecordStartWith"], i);        }
		// A single page, or no page at all, leaves the label empty.
		if(dict["TotalPageCount"]>1)
		{
			targetPanel.transform.Find("PageLabel").GetComponent<UILabel>().text = curPage+"/"+dict["TotalPageCount"];
		}
		else{
			targetPanel.transform.Find("PageLabel").GetComponent<UILabel>().text = string.Empty;
		}
		targetPanel.transform.Find("PrevButton").GetComponent<UIButton>().gameObject.SetActive(dict["CanGoPrev"]==1?true:false);
        targetPanel.transform.Find("NextButton").GetComponent<UIButton>().gameObject.SetActive(dict["CanGoNext"]==1?true:false);
		updatePageFunc(curPage);
		// All the work happens before this single yield.
		yield return 0;
	}
    public static Dictionary<string, int> pageRecordHandle(int totalLen, int targetLen, int curPage = 1)
    {
        int totalPage = calPossibleTotalPageCount(totalLen, targetLen);
        bool canGoNext = true;
        bool canGoPrev = true;
        // The upper clamp runs first. With no records totalPage is 0, so curPage drops to 0 and
        // the next check lifts it to 1.
        if (curPage >= totalPage)
        {
            curPage = totalPage;
            canGoNext = false;
        }
        if (curPage <= 1)
        {
            curPage = 1;
            canGoPrev = false;
        }
        if (totalLen == 0)
        {
            canGoNext = false; canGoPrev = false;
        }

        // Example: 23 records, 10 per page, page 5 requested. The page is clamped to 3 of 3, the
        // last page, so recordLength is 23 % 10 = 3 and the start index is 20.
        int recordLength = 0;
        if (totalLen == 0)
            /*[沒有資料] 不產生任何項目*/
            recordLength = 0;
        else if (curPage != totalPage && totalPage != 1)
        {
            /*[非最後一頁] 取得當頁資料項目陣列長度*/
            recordLength = targetLen;
        }
        else if (totalLen % targetLen == 0)
            /*[最後一頁但要顯示總長剛好整除的情況] 取得當頁資料項目陣列長度*/
            recordLength = targetLen;
        else
            /*[最後一頁但要顯示總長小於目標單位數] 取得當頁資料項目陣列長度*/
            recordLength = totalLen % targetLen;
        Dictionary<string, int> result = new Dictionary<string, int>();
        result.Add("TotalRecordLength", totalLen);
        result.Add("TargetRecordLength", targetLen);
        result.Add("CurrentPage", curPage);
        result.Add("TotalPageCount", totalPage);
        result.Add("CurrPageRecordStartWith", totalLen == 0 ? 0 : ((curPage - 1) * targetLen));
        result.Add("RecordCountOnThisPage", recordLength);
        // The flags are stored as ints, and RecordGeneratorInStaticGrid treats 1 as true.
        result.Add("CanGoPrev", int.Parse(StringUtility.BoolToString(canGoPrev)));
        result.Add("CanGoNext", int.Parse(StringUtility.BoolToString(canGoNext)));
        Debug.Log(
        "TotalRecordLength: " + totalLen +
        " TargetRecordLength: " + targetLen +
        " CurrentPage: " + curPage +
        " TotalPageCount: " + totalPage +
        " CurrPageRecordStartWith: " + ((curPage - 1) * targetLen) +
        " RecordCountOnThisPage: " + (totalLen % targetLen == 0 ? targetLen : totalLen % targetLen) +
        " CanGoPrev: " + canGoPrev +
        " CanGoNext: " + canGoNext);
        return result;
    }
}
