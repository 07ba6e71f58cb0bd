/*
 * Holds one static integer setting shared by all code.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ConfigSetting {
    /// <summary>
    /// Not const or readonly, so any code can reassign it at runtime.
    /// </summary>
    public static int MINUTES_DETERMINE_ONLINE = 3;
}
