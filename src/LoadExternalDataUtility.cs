/*
 * Restores the registration ID and KEY, and the DLC version, from the [data] section of the save
 * file, in the layout that SaveAndLoadUtility.SaveAll writes. With no save file, nothing changes.
 */
using UnityEngine;

public class LoadExternalDataUtility : MonoBehaviour
{
    public static void getID()
    {
        string savedData = SaveAndLoadUtility.Load();
        if (savedData != null)
        {
            string[] idList = SplitUtility.GetStringListFrom(SplitUtility.GetStringFrom(savedData.Trim(), "data"), "rg");
            // The values are set only when [rg] splits into exactly two parts.
            if (idList.Length == 2)
            {
                DataMaster.ID = idList[0];
                DataMaster.KEY = idList[1];
            }
            if (SplitUtility.isTagExist(SplitUtility.GetStringFrom(savedData.Trim(), "data"), "dlc"))
            {
                Master.DLC_VERSION = SplitUtility.GetStringFrom(SplitUtility.GetStringFrom(savedData.Trim(), "data"), "dlc");
            }
        }
    }
}
