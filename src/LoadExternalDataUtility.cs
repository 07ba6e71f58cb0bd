using UnityEngine;

public class LoadExternalDataUtility : MonoBehaviour
{
    public static void getID()
    {
        string tmp = SaveAndLoadUtility.Load();
        if (tmp != null)
        {
            string[] idList = SplitUtility.GetStringListFrom(SplitUtility.GetStringFrom(tmp.Trim(), "data"), "rg");
            if (idList.Length == 2)
            {
                DataMaster.ID = idList[0];
                DataMaster.KEY = idList[1];
            }
            if (SplitUtility.isTagExist(SplitUtility.GetStringFrom(tmp.Trim(), "data"), "dlc"))
            {
                string dlcVersion = SplitUtility.GetStringFrom(SplitUtility.GetStringFrom(tmp.Trim(), "data"), "dlc");
                Master.DLC_VERSION = dlcVersion;
            }
        }
    }
}
