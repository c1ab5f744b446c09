/*
 * Releasing Escape in any scene with build index above 0 loads scene 0; in scene 0 it asks the
 * Oculus platform to show its confirm-quit dialog.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class InputManager : MonoBehaviour
{
    static int Num = 1;
    private float m_HoldTime;
    void Update()
    {
        if(Input.GetKeyUp(KeyCode.Escape))
        {
            if(SceneManager.GetActiveScene().buildIndex>0)
            {
                SceneManager.LoadScene(0);
            }
            else
            {
                OVRPlugin.ShowUI(OVRPlugin.PlatformUI.ConfirmQuit);
            }
        }
    }
    void LateUpdate()
    {
    }

    void ShowConfirmQuitMenu()
    {
        Debug.Log("[PlatformUI-ConfirmQuit] Showing @ " + Time.time);
        OVRManager.PlatformUIConfirmQuit();
    }
}
