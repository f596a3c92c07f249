// Stand-in for the TalkingData analytics wrapper: each event is written to the log.
using UnityEngine;

public static class TalkingDataControl
{
    public static void onCompleted(string level)
    {
        Debug.Log("TalkingData onCompleted: " + level);
    }

    public static void onFailed(string level, string reason)
    {
        Debug.Log("TalkingData onFailed: " + level + " (" + reason + ")");
    }

    public static void onReborn(string info)
    {
        Debug.Log("TalkingData onReborn: " + info);
    }
}
