/*
 * Runs the intro screen. Start fades in from black, starts Oculus platform setup and an
 * entitlement check outside Windows, touches PointManager.Instance so scores get loaded, and
 * refreshes both highscore tables every 10 seconds after a 3 second delay. Each frame Update
 * raycasts the UI from the screen or eye-texture centre, shows the highlighted crosshair while the
 * play button is under it, and on a left click fades out and loads scene 1. UpdateHighscore fills
 * the online table and moves a highlight panel to the current user's row; UpdateLocalHighscore
 * fills the local top ten.
 */
using UnityEngine;
using System.Collections;
using VRStandardAssets.Utils;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.VR;

public class IntroScene : MonoBehaviour
{

    public VRCameraFade m_CameraFade;
    public Text m_HighscoreNames;
    public Text m_HighscorePoints;
    public Text m_HighscoreRank;
    public Text m_HighligthedRank;
    public Text m_HighligthedName;
    public Text m_HighligthedPoints;
    public GameObject m_HighlightedPanel;

    public Text m_LocalHighscoreNames;
    public Text m_LocalHighscorePoints;
    public Text m_LocalHighscoreRank;
    public Text m_LocalHighligthedRank;
    public Text m_LocalHighligthedName;
    public Text m_LocalHighligthedPoints;
    public GameObject m_PlayButton;

    public RawImage m_Crosshair;
    public Texture2D m_CrosshairGFX;
    public Texture2D m_CrosshiarGFXHiglighted;
    private float m_HighlightedPanelPos;
    void Awake()
    {
        //This scene starts with a black screen and will fade to the start screen
        m_HighlightedPanel.SetActive(false);
        m_HighscoreNames.text = "Loading...";
        m_HighscorePoints.text = string.Empty;
        m_HighscoreRank.text = string.Empty;
        m_LocalHighscoreNames.text = string.Empty;
        m_LocalHighscorePoints.text = string.Empty;
        m_LocalHighligthedName.text = "Loading...";
        m_LocalHighligthedPoints.text = string.Empty;
        m_LocalHighscoreRank.text = string.Empty;
    }
    IEnumerator Start()
    {                
        yield return StartCoroutine(m_CameraFade.BeginFadeIn(true));
        // Read after the fade so row offsets for the highlight panel are measured from its
        // starting height.
        m_HighlightedPanelPos = m_HighlightedPanel.transform.position.y;
        //Bail out in Editor
        if (!(Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer))
        {
            Oculus.Platform.Core.AsyncInitialize();
            Oculus.Platform.Entitlements.IsUserEntitledToApplication().OnComplete(UserLoginCallback);
        }
        //Load Scores.
        PointManager PM = PointManager.Instance;
        //Invoke Update.
        InvokeRepeating("UpdateHighscore", 3.0f, 10.0f);
    }

    // Update is called once per frame
    void Update()
    {
        // Create and Set the raycast Parameters
        PointerEventData cursor = new PointerEventData(EventSystem.current);
        // In a headset build the gaze point is the middle of the eye texture; a 1024 by 1024
        // texture gives (512, 512), and integer division drops the half pixel of odd sizes.
        Vector2 v2 = new Vector2(VRSettings.eyeTextureWidth / 2, VRSettings.eyeTextureHeight / 2);
        if (Application.isEditor)
        {
            cursor.position = new Vector2((Screen.width * 0.5f), (Screen.height * 0.5f));
        }
        else
        {
            cursor.position = v2;
        }
        List<RaycastResult> raycastResults = new List<RaycastResult>();
        EventSystem.current.RaycastAll(cursor, raycastResults);

        bool IsOnPlayButton = false;
        foreach (var raycastResult in raycastResults)
        {
            if (raycastResult.gameObject.Equals(this.m_PlayButton))
            {
                this.m_Crosshair.texture = this.m_CrosshiarGFXHiglighted;
                IsOnPlayButton = true;     
                break;
            }
        }
        if (!IsOnPlayButton)
        {
            this.m_Crosshair.texture = this.m_CrosshairGFX;
        }
        // The click test reads the texture set just above, so it fires only when this frame's
        // raycast hit the play button.
        if (Input.GetMouseButtonDown(0) && this.m_Crosshair.texture.Equals(this.m_CrosshiarGFXHiglighted))
        {
            StartCoroutine(OnPlayClick());
        }
    }
    private void UpdateHighscore()
    {
        UpdateLocalHighscore();
        // Text fields are cleared first so each refresh rebuilds the table instead of appending to
        // it.
        m_HighscoreNames.text = string.Empty;
        m_HighscorePoints.text = string.Empty;
        m_HighscoreRank.text = string.Empty;
        int i = 1;
        foreach (KeyValuePair<int, string> kvp in PointManager.Instance.m_Highscores)
        {
            m_HighscoreNames.text += kvp.Value + "\n";
            m_HighscorePoints.text += kvp.Key.ToString()+"\n";
            // Ranks follow enumeration order of m_Highscores and are padded to two digits, e.g. 3
            // becomes "03".
            m_HighscoreRank.text += i.ToString("00") + "\n";
            if (kvp.Value == PointManager.Instance.m_CurrentOculusID)
            {
                m_HighligthedRank.text = i.ToString("00");
                m_HighligthedName.text = kvp.Value;
                m_HighligthedPoints.text = kvp.Key.ToString();
                Vector3 v3 = m_HighlightedPanel.transform.position;
                // Each row is treated as 23 units tall; if the user is in row 3 the panel sits 46
                // units below its starting height.
                v3.y = m_HighlightedPanelPos - (i-1) * 23;
                m_HighlightedPanel.transform.position = v3;
                m_HighlightedPanel.SetActive(true);
            }
            i++;
        }
    }
    private void UpdateLocalHighscore()
    {
        m_LocalHighscoreNames.text = string.Empty;
        m_LocalHighscorePoints.text = string.Empty;
        m_LocalHighscoreRank.text = string.Empty;
        m_LocalHighligthedRank.text = string.Empty;
        m_LocalHighligthedName.text = string.Empty;
        m_LocalHighligthedPoints.text = string.Empty;
        int i = 1;
        foreach (KeyValuePair<int, string> kvp in PointManager.Instance.m_LocalHighscores)
        {
            m_LocalHighscoreNames.text += kvp.Value + "\n";
            m_LocalHighscorePoints.text += kvp.Key.ToString() + "\n";
            m_LocalHighscoreRank.text += i.ToString("00") + "\n";
            // The local table iterates highest score first, so the first entry fills the
            // highlighted best-local-score fields.
            if (i == 1)
            {
                m_LocalHighligthedRank.text = i.ToString("00");
                m_LocalHighligthedName.text = kvp.Value;
                m_LocalHighligthedPoints.text = kvp.Key.ToString();
            }
            i++;
            // i reaches 11 after the tenth entry, so at most ten rows are shown.
            if (i > 10)
                break;
        }
    }
    private void UserLoginCallback(Oculus.Platform.Message msg)
    {
        if (!msg.IsError)
        {
            Debug.Log("Login Successful!");
        }
        else
        {
            var error = msg.GetError();
            Debug.LogError("Login failed! " + error.Message);
            // An error from the entitlement request quits the application; success only logs.
            Application.Quit();
        }
    }
    public IEnumerator OnPlayClick()
    {
        yield return StartCoroutine(m_CameraFade.BeginFadeOut(true));
        // Waits one more fade duration after the fade coroutine finishes before the scene change.
        yield return new WaitForSeconds(m_CameraFade.FadeDuration);

        // Load main scene
        SceneManager.LoadScene(1);
    }
}
