using UnityEngine;
using System.Collections;
using VRStandardAssets.Utils;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections.Generic;
using Oculus.Platform;
using Oculus.Platform.Models;

/// <summary>
/// Runs one race: aiming at collectibles and clicking raises the spline speed and packet count; a
/// timer decays both; the packet count picks one of four tiers for music, billboard and colour.
/// </summary>
public class GamePlay : MonoBehaviour
{
    //Used to fade-in
    public VRCameraFade m_CameraFade;
    //Sound clips for clicks, level-up and shutdown
    public List<AudioClip> m_Toggles;
    //Gamenode, where the whole Game will be spawned infront off
    public Transform m_GameNode;
    //Speedmeter class
    public SpeedMeter m_SpeedMeter;
    //Crosshairs
    public Sprite m_NormalCrosshair;
    public Sprite m_GoodCrosshair;
    public Sprite m_BadCrosshair;
    //Materials for the Billboarding System
    public Material m_GPRS, m_EDGE, m_UMTS, m_LTE;
    //Use this for GhostRacing
    public GameObject m_GhostObject;
    //Current count of Datapackets
    private int m_CurrentPackets = 0;
    //GameVariables to define state of game
    private bool m_GameStarted, m_GameEnded, m_PackageMode = false;
    //Spawner of Packets
    private CollectibleSpawner m_Spawner;
    //Active Crosshair
    private Image m_Crosshair;
    //Active Collectible
    private Collectible m_activeCollectible;
    //Current Speed
    private float m_Speed = .1f;
    //Bool to adjust speed after start
    private bool m_GamePreparation = false;
    //Used to highlight the active Datapacket and the Engines
    private GameObject m_BillboardPlane;
    //Used for havingn only one billboard
    private int m_OldBillboardValue;
    //The player's TextPanel
    private GameObject m_TextPanel;
    //The current Datapackage encountered
    private GameObject m_DataPackage;
    //The Datapackage we are using currently
    private GameObject m_UseDataPackage;
    //Position where the dissolver object gets moved for the end of the game
    private Transform m_EndGamePos;
    //The Dissolver-Effect
    private GameObject m_Dissolver;
    //Bool, if the ending effect has been done already
    private bool m_GameEndedDone = false;
    //Index of the current soundset used for playing and music
    private int m_SoundIndex = 0;
    //The different images for the End-Panel
    private Image m_EvaluationGood, m_EvaluationMedium, m_EvaluationBad;
    //Index-variable to see if we only play stuff once
    private int m_OldIndex = -1;
    //The audiosource used to play all the clicks and stuff
    private AudioSource m_Clicks, m_LevelUp;
    //The lowest speed allowed while playing
    private const float MINIMUMSPEED = 0.5f;
    //Our GhostWriter component
    private GhostWriter m_GhostWriter;
    //Our GhostPlayer component
    private GhostPlayer m_GhostPlayer;
    //For points
    private float m_LastPointsGivenAt;

    /// <summary>
    /// Keeps FixedUpdate from raycasting before the coroutine Start has assigned the crosshair and
    /// spawner.
    /// </summary>
    private bool m_InitDone = false;

    //Awake, definitely awake
    void Awake()
    {
        //Find the GameForground (still prefer the right word) and parent the Game to it
        this.transform.parent = m_GameNode;
        //Set position to the Node with Rotation 0
        this.transform.localPosition = new Vector3(0, .25f, 0);
        //Set Rotation to 270 or -90 degrees
        this.transform.localRotation = Quaternion.Euler(new Vector3(0, 270, 0));

        //Set both the "time" and "speed" of the spline to zero before the game starts
        ValueManager.Instance.GetCurrentAnimation().time = 0;
        // Zero speed and time keep the spline from moving during the fade-in that Start waits for.
        ValueManager.Instance.GetCurrentAnimation().speed = 0;
    }

	// Use this for initialization
	IEnumerator Start ()
    {
        //Yield till our Fadein has finished
        yield return StartCoroutine(m_CameraFade.BeginFadeIn(true));

        //Don't try to init the platform API when running on Mac
        if(UnityEngine.Application.platform != RuntimePlatform.OSXEditor && UnityEngine.Application.platform != RuntimePlatform.OSXPlayer)
        {
            // Initialization is asynchronous; the entitlement callback only logs and never gates
            // gameplay.
            Core.AsyncInitialize();
            Entitlements.IsUserEntitledToApplication().OnComplete(UserLoginCallback);
        }
        
        //Create new GhostWriter instance
        this.m_GhostWriter = this.gameObject.AddComponent<GhostWriter>();
        //This is our reference to the object (currently the camera)
        this.m_GhostWriter.m_RefObject = Camera.main.gameObject;

        //Create new GhostPlayer instance
        this.m_GhostPlayer = this.gameObject.AddComponent<GhostPlayer>();
        //Ghost Prefab we want to use
        this.m_GhostPlayer.m_GhostObject = m_GhostObject;

        //Used to check when a second has been reached to give new Points
        this.m_LastPointsGivenAt = 0;

        //Clicks-AudioSource for playing...clicks...
        this.m_Clicks = this.gameObject.AddComponent<AudioSource>();
        //LevelUp-AudioSource for playing...LevelUp-Sounds...
        this.m_LevelUp = this.gameObject.AddComponent<AudioSource>();

        //oldIndex used for only playing some sounds once
        this.m_OldIndex = -1;

        //Find the dissolverObject and disable the animator and stop it
        this.m_Dissolver = GameObject.Find("datenpaket dissolves");
        // Both are needed: Stop halts a clip that may already be running, and playAutomatically
        // prevents it from restarting.
        this.m_Dissolver.GetComponent<Animation>().playAutomatically = false;
        this.m_Dissolver.GetComponent<Animation>().Stop();
        //Call FadeOut to make it transparent
        this.m_Dissolver.GetComponent<Dissolver>().FadeOut(0.25f);
        //Also disable all childrens
        foreach (Renderer r in m_Dissolver.GetComponentsInChildren<Renderer>())
            r.enabled = false;

        //Find Image for "Good Evaluation"
        m_EvaluationGood = GameObject.Find("AuswertungGUT").GetComponent<Image>();
        //Find Image for "Medium Evaluation"
        m_EvaluationMedium = GameObject.Find("AuswertungMittel").GetComponent<Image>();
        //Find Image for "Bad Evaluation"
        m_EvaluationBad = GameObject.Find("AuswertungSchlecht").GetComponent<Image>();
        //Disable all the images
        m_EvaluationGood.enabled = false;
        m_EvaluationMedium.enabled = false;
        m_EvaluationBad.enabled = false;

        //Set the endGamePosition to the one found in dissolveItems
        this.m_EndGamePos = GameObject.Find("datenpaket dissolves").transform;

        //counter for the amount of currently active receiveItems
        this.m_CurrentPackets = 0;

        //Find the player text-panel
        this.m_TextPanel = GameObject.Find("TPanel");
        //Reset animator (stop playback) and disable it
        this.m_TextPanel.GetComponent<Animator>().StopPlayback();
        // The animator stays off until EnterPackage enables it and plays "UI".
        this.m_TextPanel.GetComponent<Animator>().enabled = false;

        //to check if the billboard already changed anything to avoid duplicated changes
        this.m_OldBillboardValue = -1;
        //currently active Collectible for Raycasting
        this.m_activeCollectible = null;
        //current crosshair from the CrossHair-GameObject
        this.m_Crosshair = GameObject.Find("Crosshair").GetComponent<Image>();
        //create new MusicPlayer (Singleton)
        MusicPlayer MP = MusicPlayer.Instance;
        //Loop "Menu"-Music
        MP.ChangeMusic(MusicType.Intro);
        //find the Spawner, just to be sure
        m_Spawner = FindObjectOfType<CollectibleSpawner>();
        //disable the Spawner (we need it later)
        m_Spawner.enabled = false;

        //create a BillboardTrigger (just like the one you see on the highscores)
        this.m_BillboardPlane = GameObject.CreatePrimitive(PrimitiveType.Quad);
        //Set the position far outside of our scene, so it won't show up immedately
        this.m_BillboardPlane.transform.position = new Vector3(10000, 10000, 10000);
        //Destroy the meshCollider, since we won't need it
        Destroy(m_BillboardPlane.GetComponent<MeshCollider>());

        //Find the GameForground (still prefer the right word) and parent the Game to it AGAIN!!!
        this.transform.parent = m_GameNode;
        //Set position to the Node with Rotation 0
        this.transform.localPosition = new Vector3(0, .25f, 0);
        //Set Rotation to 270 or -90 degrees
        this.transform.localRotation = Quaternion.Euler(new Vector3(0, 270, 0));

        //Give the current speed to the current animation
        ValueManager.Instance.GetCurrentAnimation().speed = m_Speed;
        //We want to reduce the speed over time in this SpeedSlider, since it just looks cool
        InvokeRepeating("SpeedReducer", ValueManager.Instance.m_SpeedReduceTimer, ValueManager.Instance.m_SpeedReduceTimer);

        //game has Started yeah Bitch!
        m_GameStarted = true;

        //if we have a GhostWriter, start the GhostWriter
        if (m_GhostWriter != null)
            m_GhostWriter.StartGhostWriter();
        //if we have a GhostPlayer, start the GhostPlayer
        if (m_GhostPlayer != null)
            m_GhostPlayer.StartGhostPlayer();

        //Lock the Cursor. Cause we don't need it. And It's kind of the assumption for some people
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;

        //set the current DataPackage to null (just in case)
        m_DataPackage = null;

        //disable the TextPanel
        m_TextPanel.SetActive(false);

        //This is added for safety measures
        m_InitDone = true;
    }

    /// <summary>
    /// Clicking the entered package runs this, so the timer, ghost writer and ghost player can be
    /// started again after Start has already started them.
    /// </summary>
    private void StartGame()
    {
        //Disable the UI-Texts
        GameObject.Find("Text1").GetComponent<Image>().enabled = false;
        GameObject.Find("Text2").GetComponent<Image>().enabled = false;
        //Disable the TextPanel
        m_TextPanel.SetActive(false);
        //we have passed the packetCollector
        m_PackageMode = false;
        //Give the current speed to the current animation
        ValueManager.Instance.GetCurrentAnimation().speed = m_Speed;
        //We want to reduce the speed over time in this SpeedSlider, since it just looks cool
        InvokeRepeating("SpeedReducer", ValueManager.Instance.m_SpeedReduceTimer, ValueManager.Instance.m_SpeedReduceTimer);
        //game has Started yeah Bitch!
        m_GameStarted = true;
        //if we have a GhostWriter, start the GhostWriter
        if (m_GhostWriter != null)
            m_GhostWriter.StartGhostWriter();
        //if we have a GhostPlayer, start the GhostPlayer
        if (m_GhostPlayer != null)
            m_GhostPlayer.StartGhostPlayer();

        //Take your time and look at them kids
        GetComponent<Animation>()["DataRacer"].time = 0.905f;
    }

    /// <summary>
    /// Only remembers the aimed package; Update then moves the game towards the spline point at
    /// 0.905.
    /// </summary>
    private void GamePreparations()
    {
        //Click-yeah
        this.m_Clicks.PlayOneShot(m_Toggles[2]);

        //transfer DataPackage as the one to go with
        this.m_UseDataPackage = m_DataPackage;

        //now we are traveling towards the DataPackage and preparing to enter it
        this.m_GamePreparation = true;
    }

    /// <summary>
    /// Called from Update once the lerp is within 0.01 of the holding position.
    /// </summary>
    private void EnterPackage()
    {
        //traveling towards DataPackage is done, we active the crosshair again
        this.m_GamePreparation = false;

        //Lock the Cursor. Cause we don't need it. And It's kind of the assumption for some people
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;

        //Activate PackageCollection
        this.m_PackageMode = true;

        //Child the DataPackage to the GameNode so it will be packetLauncher
        if (m_UseDataPackage != null)
            m_UseDataPackage.transform.parent = this.m_GameNode;

        //call FadeOut for the dataPackage class
        FindObjectOfType<DataPackage>().FadeOut();
        //disable the mod of currently playing the DataPackage
        m_DataPackage = null;

        //Enable the TextPanel animator and play it
        this.m_TextPanel.GetComponent<Animator>().enabled = true;
        // EnterPackage requires a DataPackage in the scene, because FadeOut is called without a
        // null check.
        this.m_TextPanel.GetComponent<Animator>().Play("UI");
    }

    // Update is called once per frame
    void Update ()
    {
        //if we hit the Space key or the left mouse button
        if (Input.GetKeyUp(KeyCode.Space) || Input.GetMouseButtonUp(0))
        {
            //when the datapackage has already been entered, we start the new Datapackage

            if (!m_GameStarted && !m_GamePreparation && m_DataPackage != null)
            {
                //lets do the movement to the holder
                GamePreparations();
            }

            //The Datapackage has been entered
            if(m_PackageMode && m_activeCollectible)
            {
                //Start the game already
                StartGame();

                //destroy the package
                Destroy(this.m_activeCollectible.gameObject);
                // Clearing it here stops the m_GameStarted block below, in the same click, from
                // also scoring this package.
                this.m_activeCollectible = null;
            }

            //Standard-gameplay

            if (m_GameStarted)
            {
                //if we have an object in front of us
                if (this.m_activeCollectible)
                {
                    //Give some point for succesfully receiving data
                    PointManager.Instance.AddPoints(25);

                    //Raise speed of the spline
                    m_Speed += ValueManager.Instance.MaximumSpeed / ValueManager.Instance.MaximumDataPackets;
                    //to check so that it wont fall below a minimal value again
                    if (m_Speed < MINIMUMSPEED)
                        m_Speed = MINIMUMSPEED;
                    //for not going over the maxValue
                    if(m_Speed > ValueManager.Instance.MaximumSpeed)
                        m_Speed = ValueManager.Instance.MaximumSpeed;
                    //apply our calculated speedvalue to the DataSplineAnimator object
                    ValueManager.Instance.GetCurrentAnimation().speed = m_Speed;

                    //increase package-Count if it is under the MaximumCap
                    if (m_CurrentPackets < ValueManager.Instance.MaximumDataPackets)
                        m_CurrentPackets++;
                    //change the value in the Speedometer to the new current packets
                    m_SpeedMeter.ChangeValue(Mathf.Clamp(m_CurrentPackets, 0, ValueManager.Instance.MaximumDataPackets));

                    //evaluate if we have changed tiers
                    if(m_OldIndex != GetIndex())
                    {
                        // GetIndex also overwrites m_OldIndex, so the tier-change check compares
                        // against the tier from the most recent GetIndex call anywhere.
                        m_LevelUp.clip = m_Toggles[4];
                        m_LevelUp.Play();
                    }
                    
                    //explode the package
                    m_activeCollectible.Explode();
                    // The reference is cleared so a second click before the next FixedUpdate
                    // raycast does not score again.
                    m_activeCollectible = null;

                    //colorize the objects for the current tier
                    if (FindObjectOfType<ObjectColorizer>() != null)
                        FindObjectOfType<ObjectColorizer>().ColorizeObjects(GetIndex());

                    //Also change the Music if new datatier has been reached/left
                    MusicPlayer.Instance.ChangeMusic((MusicType)GetIndex());

                    //And click
                    m_Clicks.PlayOneShot(m_Toggles[0]);
                }
                else
                    m_Clicks.PlayOneShot(m_Toggles[1]);
            }
        }

        //we currently move to the holding position/datapackage
        if(m_GamePreparation)
        {
            //are we close to enough
            Vector3 destination = m_Spawner.GetPos(0.905f);
            // Time.deltaTime used as the lerp factor covers a fixed share of the remaining gap
            // each frame, so the approach slows down as it nears the target.
            this.transform.position = Vector3.Lerp(this.transform.position, destination, Time.deltaTime);
            if (Vector3.Distance(this.transform.position, destination) < 0.01f)
                EnterPackage();
        }

        //Lerp the DataPackage to its final position
        if (m_GameEnded)
        {
            // The whole end sequence runs once, inside this branch, and only if a package was
            // entered earlier.
            Vector3 destination = m_EndGamePos.transform.position;
            if (m_UseDataPackage != null)
            {
                m_UseDataPackage.transform.position = Vector3.Lerp(m_UseDataPackage.transform.position, destination, Time.deltaTime);
                if (Vector3.Distance(m_UseDataPackage.transform.position, destination) < 0.01f && !m_GameEndedDone)
                {
                    //Enable all the Childs
                    foreach (Renderer r in m_Dissolver.GetComponentsInChildren<Renderer>())
                        r.enabled = true;

                    //fade the package out
                    FindObjectOfType<DataPackage>().FadeOut(0.25f);
                    //Fade the Dissolver in
                    m_Dissolver.GetComponent<Dissolver>().FadeIn(0.25f);
                    //Set clip for Shutdown
                    m_Clicks.clip = m_Toggles[3];
                    // A delay of 1.25 s lets the shutdown sound start after the 0.25 s fades.
                    m_Clicks.PlayDelayed(1.25f);
                    //Play the dissolveAnimation
                    m_Dissolver.GetComponent<Animation>().Play();
                    //done so far...
                    m_GameEndedDone = true;
                    //stop the ghostWriter
                    m_GhostWriter.Stop(true);
                }
            }
        }

        //Speed reducer part when our speed goes too slow
        if(m_GameStarted && m_Speed < MINIMUMSPEED)
        {
            //Increase slightly, because our car has an engine, you know...
            m_Speed += (MINIMUMSPEED * Time.deltaTime);
            // Climbs at MINIMUMSPEED per second until it reaches the floor; for example from 0.1
            // it takes about 0.8 s to reach 0.5.
            ValueManager.Instance.GetCurrentAnimation().speed = m_Speed;
        }
    }

    /// <summary>
    /// Pressing S saves the score even after the game has ended, because that check runs before the
    /// early return.
    /// </summary>
    private void FixedUpdate()
    {
        //Just a trigger to submit current gamescore to database
        if(Input.GetKeyUp(KeyCode.S))
            PointManager.Instance.SaveScore();

        //obvious, don't need anything when game has ended
        if (m_GameEnded || !m_InitDone)
            return;

        // A sphere of radius 0.5 along the camera's forward makes aiming forgiving.
        Ray ray = new Ray(Camera.main.transform.position, Camera.main.transform.forward);
        RaycastHit rayhit;
        if(Physics.SphereCast(ray, 0.5f, out rayhit))
        {
            //check if this spherecast hit an collectible
            m_activeCollectible = rayhit.collider.gameObject.GetComponent<Collectible>();
            // Good and bad collectibles are told apart only by "Bad" in the object name.
            if(m_activeCollectible != null)
            {
                //Bad Collectibles will have a special crosshair, so we can identify them
                if (m_activeCollectible.name.Contains("Bad"))
                    this.m_Crosshair.overrideSprite = m_BadCrosshair;
                else
                    this.m_Crosshair.overrideSprite = m_GoodCrosshair;
            }
            else if(!m_GamePreparation && !m_GameStarted && rayhit.collider.gameObject.tag.Equals("DataPackage"))
            {
                //These are used for the moving-affair to move towards the package
                m_DataPackage = rayhit.collider.gameObject;
                //And normal crosshair again
                this.m_Crosshair.overrideSprite = m_GoodCrosshair;
            }
            else
            {
                this.m_Crosshair.overrideSprite = m_NormalCrosshair;
                this.m_activeCollectible = null;
                this.m_DataPackage = null;
            }
        }
        else
        {
            //no hit, no good
            this.m_Crosshair.overrideSprite = m_NormalCrosshair;
            this.m_activeCollectible = null;
            this.m_DataPackage = null;
        }

        //for engines animations
        CreateSpeedPlanes();

        // Points accrue only during play, on physics steps.
        if(m_GameStarted)
            PointDistributor();
    }

    /// <summary>
    /// Runs every m_SpeedReduceTimer seconds and mirrors one click in reverse: minus one speed
    /// step, minus one packet, floored at MINIMUMSPEED and 0.
    /// </summary>
    public void SpeedReducer()
    {
        //apply speedChange to Animator
        m_Speed -= ValueManager.Instance.MaximumSpeed / ValueManager.Instance.MaximumDataPackets;
        //check for Minimum value
        if (m_Speed < MINIMUMSPEED)
            m_Speed = MINIMUMSPEED;

        //decrease dataPackets (if we can)
        m_CurrentPackets = Mathf.Clamp(m_CurrentPackets-=1, 0, ValueManager.Instance.MaximumDataPackets);
        //set speed of splineAnimator to the new value
        ValueManager.Instance.GetCurrentAnimation().speed = m_Speed;

        //Change the value in the Speedometer to the new current packets
        m_SpeedMeter.ChangeValue(Mathf.Clamp(m_CurrentPackets, 0, ValueManager.Instance.MaximumDataPackets));

        //little check if we have changed the music and change it so
        MusicPlayer.Instance.ChangeMusic((MusicType)GetIndex());
    }

    //Highlighting the GPRS, EDGE, UMTS and LTE/LTEA things...duh
    private void CreateSpeedPlanes()
    {
        //get the current index of our data
        int index = GetIndex();

        //only place a new billboard when the index has changed
        if (index != m_OldBillboardValue)
        {
            //get a position infront of the player
            Vector3 billboardPos = m_Spawner.GetPos(1.5f);
            // The billboard jumps ahead only when the tier changes; between changes it stays where
            // it was placed.
            m_BillboardPlane.transform.position = billboardPos;

            //now check index for the current material we have to use
            switch (index)
            {
                //GPRS
                case 0:
                    // GetIndex clamps to 0..3, so these four cases cover every value.
                    m_BillboardPlane.GetComponent<Renderer>().material = m_GPRS;
                    break;
                //EDGE
                case 1:
                    m_BillboardPlane.GetComponent<Renderer>().material = m_EDGE;
                    break;
                //UMTS
                case 2:
                    m_BillboardPlane.GetComponent<Renderer>().material = m_UMTS;
                    break;
                //LTE
                case 3:
                    m_BillboardPlane.GetComponent<Renderer>().material = m_LTE;
                    break;
                default:
                    break;
            }
            // This is set even on the default case, so the same index never reassigns the
            // material.
            m_OldBillboardValue = index;
        }
        // The facing is recomputed every step to follow the game's rotation.
        m_BillboardPlane.transform.LookAt(m_BillboardPlane.transform.position + this.transform.rotation * Vector3.forward, this.transform.rotation * Vector3.up);
    }

    /// <summary>
    /// Maps the packet count through LevelCurve, then floors and clamps the result to a tier 0..3;
    /// for example, a curve value of 2.7 gives tier 2.
    /// </summary>
    private int GetIndex()
    {
        //Standard index
        int index = 0;

        //Calculating the index
        index = Mathf.Clamp(Mathf.FloorToInt(ValueManager.Instance.LevelCurve.Evaluate(m_CurrentPackets)), 0, 3);

        // A side effect: every call updates m_OldIndex, which the level-up check in Update relies
        // on.
        m_OldIndex = index;
        return index;
    }

    //Ending the game
    public string EndGame()
    {
        //solo-desync and endgame sequenze
        StartCoroutine(RestartGame());

        //Child the DataPackage to nothing
        if (m_UseDataPackage != null)
            m_UseDataPackage.transform.parent = null;

        //game has been finished
        m_GameEnded = true;

        //stop the spawning to avoid weird behaviour
        m_Spawner.Stop();
        //stop the ghostWriter and save the ghost for the next race
        m_GhostWriter.Stop(true);

        //all has been stopped, even the gameState
        MusicPlayer.Instance.ChangeMusic(MusicType.Outro);
        // Clearing m_GameStarted stops scoring clicks, the speed floor in Update and
        // PointDistributor.
        m_GameStarted = false;
        CancelInvoke("SpeedReducer");

        //upload the score
        PointManager.Instance.SaveScore();

        return PointManager.Instance.GetPoints().ToString();
    }

    IEnumerator RestartGame()
    {
        // The 10 seconds give the end animation and shutdown sound time to play before the scene
        // reloads.
        yield return new WaitForSeconds(10);
        //fade camera
        yield return StartCoroutine(m_CameraFade.BeginFadeOut(true));
        //reload SceneIndex 0
        SceneManager.LoadScene(0);
    }

    //Give Points periodically
    private void PointDistributor()
    {
        // A payout comes when the spline time passes the next 0.1 mark, at most one per physics
        // step; for example, speed 2 gives 10 points.
        if (ValueManager.Instance.GetCurrentAnimation().time > m_LastPointsGivenAt)
        {
            PointManager.Instance.AddPoints(Mathf.FloorToInt(m_Speed * 5f));
            // Because the mark steps by 0.1 each time, a large jump in animation time is paid out
            // over several steps, not at once.
            m_LastPointsGivenAt += 0.1f;
        }
    }

    /// <summary>
    /// Callback function for User Login.
    /// </summary>
    /// <param name="msg">Incoming message returned from Oculus user login network request.</param>
    void UserLoginCallback(Message msg) {
        // Success or failure is only logged.
        if (!msg.IsError) {
            Debug.Log("Login Successful!");
        }
        else {
            Debug.LogError("Login failed!");
        }
    }
}
