// Stand-in for the Oculus VR runtime (OVRPlugin, OVRManager), which can't be had here: the system
// dialogs they would show are only logged.
using UnityEngine;

public static class OVRPlugin
{
    public enum PlatformUI { ConfirmQuit }

    public static void ShowUI(PlatformUI ui)
    {
        Debug.Log("OVRPlugin.ShowUI: " + ui);
    }
}

public static class OVRManager
{
    public static void PlatformUIConfirmQuit()
    {
        OVRPlugin.ShowUI(OVRPlugin.PlatformUI.ConfirmQuit);
    }
}
