// Stand-in for SRDebugger (the in-game debug panel, global class SRDebug): there is no panel
// here; Init only says so.
using UnityEngine;

public static class SRDebug
{
    public static void Init()
    {
        Debug.Log("[SRDebugger] debug panel is a stand-in: nothing to show");
    }
}
