// The game's two scenes as the editor would hold them, built in code: 0 the intro, 1 the race.
// Art is blank placeholders; the race's path file is recorded from the track clip by
// PositionCalculator, as in the editor.
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using VRStandardAssets.Utils;

/// <summary>
/// Register must run before a scene is started. It fills Host.Scenes and s_Path, and Race reads
/// s_Path.
/// </summary>
public static class GameScenes
{
    // The track clip's length in seconds; the rig moves 10 units a second along z.
    private const float c_Length = 40f;
    // A gentle sway in x over the clip.
    private static readonly AnimationCurve s_Sway = new AnimationCurve(new Keyframe(0, 0), new Keyframe(10, 2), new Keyframe(20, -2), new Keyframe(30, 1), new Keyframe(c_Length, 0));
    // The recorded path (FileName.xml) the spawner reads.
    private static TextAsset s_Path;

    // Writes the zone's music file, records the path and registers both scene builders.
    public static void Register()
    {
        // The default is relative to where the run starts; keep the file beside the build instead.
        if (Host.StreamingAssetsPath == "StreamingAssets")
        {
            Host.StreamingAssetsPath = Path.Combine(System.AppContext.BaseDirectory, "StreamingAssets");
        }
        // CreateDirectory does nothing if the folder exists. The two-second silent WAV is
        // rewritten on every start.
        Directory.CreateDirectory(Host.StreamingAssetsPath);
        File.WriteAllBytes(Path.Combine(Host.StreamingAssetsPath, "ZoneTheme.wav"), Wav(2));
        // The path is recorded once here, before any scene builder runs, so every Race load reuses
        // the same TextAsset.
        s_Path = RecordPath();
        // Indices 0 and 1 are the scene numbers Program passes to Host.Start.
        Host.Scenes[0] = Intro;
        Host.Scenes[1] = Race;
    }

    // The intro: boards, the play button at the screen's centre, the gaze crosshair, the fade.
    private static void Intro()
    {
        // Prefabs runs first so the Prefabs/ assets exist before anything in the scene is built.
        Prefabs();
        Add<VRDeviceManager>("VRDeviceManager");
        Add<InputManager>("InputManager");
        Add<PointManager>("PointManager");
        Add<EventSystem>("EventSystem");
        Transform t_Ui = Canvas("Canvas");
        IntroScene t_Intro = Add<IntroScene>("IntroScene");
        // The intro camera sits at the root, one unit up, and its fade image goes on this canvas.
        t_Intro.m_CameraFade = Eye(null, new Vector3(0, 1, 0), t_Ui);
        t_Intro.m_CameraFade.gameObject.AddComponent<MouseMovement>();
        // A label for each board text, named after its field; the player's row sits on its panel.
        t_Intro.m_HighlightedPanel = Ui<Image>("HighlightedPanel", t_Ui, -550, 250, 450, 23).gameObject;
        // One row counter serves both columns, so labels go down 40 apart, at y 300, 260, 220 and
        // so on, in the order reflection returns the fields. Names starting with "Local" go at x
        // 550 and the rest at x -550.
        int t_Row = 0;
        foreach (FieldInfo t_Field in typeof(IntroScene).GetFields())
        {
            if (t_Field.FieldType == typeof(Text))
            {
                // The first two characters of the field name are dropped to make the label name.
                string t_Name = t_Field.Name.Substring(2);
                // Labels parented to the panel have positions relative to it, not to the canvas.
                Transform t_Parent = t_Name.StartsWith("Highligthed") ? t_Intro.m_HighlightedPanel.transform : t_Ui;
                t_Field.SetValue(t_Intro, Label(t_Name, t_Parent, t_Name.StartsWith("Local") ? 550 : -550, 300 - 40 * t_Row++));
            }
        }
        Image t_Play = Ui<Image>("PlayButton", t_Ui, 0, 0, 400, 200);
        // Ui turns raycastTarget off, so the play button turns it back on to be hit by raycasts.
        t_Play.raycastTarget = true;
        t_Intro.m_PlayButton = t_Play.gameObject;
        // The textures are named so that the show command, which prints a RawImage's texture name,
        // tells the two crosshair states apart.
        t_Intro.m_CrosshairGFX = new Texture2D(64, 64) { name = "Crosshair" };
        t_Intro.m_CrosshiarGFXHiglighted = new Texture2D(64, 64) { name = "CrosshairHighlighted" };
        t_Intro.m_Crosshair = Ui<RawImage>("Crosshair", t_Ui, 0, 0, 64, 64);
        t_Intro.m_Crosshair.texture = t_Intro.m_CrosshairGFX;
    }

    // The race: the track with the player's rig, the game, its HUD, the zones along the path and
    // the effects beside it.
    private static void Race()
    {
        // Prefabs come first. Each manager is then built again as a live object in this scene,
        // separate from the copy Asset registers.
        Prefabs();
        Values();
        Add<PointManager>("PointManager");
        Music();
        HitExplosions();
        Explosions();
        Add<VRDeviceManager>("VRDeviceManager");
        Add<InputManager>("InputManager");
        Transform t_Rig;
        // Track hands back the rig that the clip moves; the camera and GameNode below ride on it.
        GameObject t_Track = Track(out t_Rig);
        Transform t_Ui = Canvas("HUD");

        // The camera on the rig collects what it touches; the game hangs from the node before it.
        VRCameraFade t_Fade = Eye(t_Rig, new Vector3(0, 1.2f, 0), t_Ui);
        GameObject t_Camera = t_Fade.gameObject;
        // Unity sends trigger events only when one side has a Rigidbody. Kinematic keeps physics
        // from moving the camera that the animation carries.
        t_Camera.AddComponent<BoxCollider>().isTrigger = true;
        t_Camera.AddComponent<Rigidbody>().isKinematic = true;
        t_Camera.AddComponent<Collector>();
        t_Camera.AddComponent<CameraShake>();
        t_Camera.AddComponent<EnableCameraDepthInForward>();
        // The tachometer label hangs from the camera, 400 below centre.
        Label("Tachometer", t_Camera.transform, 0, -400).gameObject.AddComponent<Tachometer>();
        GamePlay t_Game = Add<GamePlay>("GamePlay");
        // GameNode is a child of the rig, 1 up and 2 ahead, so it travels with the player.
        t_Game.m_GameNode = Make("GameNode", t_Rig, new Vector3(0, 1, 2)).transform;
        t_Game.m_CameraFade = t_Fade;
        // Five generated tones, each with the length and pitch Clip gives it; Shutdown, for
        // example, is 1 s at 100 Hz.
        t_Game.m_Toggles = new List<AudioClip> { Clip("Click", .1f, 1200), Clip("Miss", .1f, 300), Clip("Prepare", .2f, 600), Clip("Shutdown", 1, 100), Clip("LevelUp", .5f, 900) };
        t_Game.m_NormalCrosshair = new Sprite { name = "CrosshairNormal" };
        t_Game.m_GoodCrosshair = new Sprite { name = "CrosshairGood" };
        t_Game.m_BadCrosshair = new Sprite { name = "CrosshairBad" };
        t_Game.m_GPRS = Mat("GPRS", Color.red);
        t_Game.m_EDGE = Mat("EDGE", Color.yellow);
        t_Game.m_UMTS = Mat("UMTS", new Color(0, 1, 0));
        t_Game.m_LTE = Mat("LTE", new Color(0, 0.5f, 1));
        // The ghost sits 5 units behind the origin, in white at 0.3 alpha.
        t_Game.m_GhostObject = Shape("Ghost", null, new Vector3(0, 2, -5), Mat("Ghost", new Color(1, 1, 1, 0.3f))).gameObject;
        // GamePlay gets the same clip object as the track, added under the name "DataRacer".
        t_Game.gameObject.AddComponent<Animation>().AddClip(t_Track.GetComponent<Animation>().clip, "DataRacer");

        // The HUD; the speed meter's slider flashes its highlight and shows its border.
        Image t_Crosshair = Ui<Image>("Crosshair", t_Ui, 0, 0, 64, 64);
        t_Crosshair.sprite = t_Game.m_NormalCrosshair;
        Label("PointsText", t_Ui, 0, 450, "0");
        string[] t_Names = { "AuswertungGUT", "AuswertungMittel", "AuswertungSchlecht", "Text1", "Text2" };
        // Five images stack 60 apart at y 200, 140, 80, 20 and -40, each with a sprite named after
        // it.
        for (int i = 0; i < t_Names.Length; i++)
        {
            Ui<Image>(t_Names[i], t_Ui, 0, 200 - 60 * i, 400, 50).sprite = new Sprite { name = t_Names[i] };
        }
        Ui<Image>("TPanel", t_Ui, 0, -150, 600, 200).gameObject.AddComponent<Animator>();
        t_Game.m_SpeedMeter = Add<SpeedMeter>("SpeedMeter", t_Ui);
        t_Game.m_SpeedMeter.m_SpeedMeter = Add<Slider>("Slider", t_Game.m_SpeedMeter.transform);
        // The highlight sits inside the 420-wide border, 15 right of its centre.
        t_Game.m_SpeedMeter.m_HighlightEffectImage = Ui<Image>("Highlight", t_Game.m_SpeedMeter.transform, 15, -300, 20, 40);
        Ui<Image>("Border", t_Game.m_SpeedMeter.transform, 0, -300, 420, 44);
        Text t_Fps = Label("FPSVR", t_Ui, -800, 450);
        // FPSVR is handed its own label to write into.
        t_Fps.gameObject.AddComponent<FPSVR>().m_UIText = t_Fps;
        Label("FPSCounter", t_Ui, -800, 400).gameObject.AddComponent<VRFPSCounter>();
        Add<FPSInfo>("FPSInfo");

        // The spawner reads the recorded path; zones set how it spawns.
        CollectibleSpawner t_Spawner = Add<CollectibleSpawner>("CollectibleSpawner");
        // The TextAsset recorded in Register.
        t_Spawner.FileName = s_Path;
        // Both spawn directions point at the spawner's own transform.
        t_Spawner.m_SpawnDirection = t_Spawner.m_SpawnDirection2 = t_Spawner.transform;
        // Through At, these zones sit at z 10 (clip time 1) and z 160 (clip time 16) along the
        // path.
        Spawns(1, SpawnUpdateMode.Both, DistributionMode.Good75Bad25, SpawnMode.SpawnOnXAxis, 0.75f, 1.5f);
        Spawns(16, SpawnUpdateMode.Separate, DistributionMode.Random, SpawnMode.SpawnOnYZAxis, 0.6f, 3);
        // A bad packet floating in the way before the first zone.
        Collectible("CollectibleBad", true, Mat("Bad", Color.red)).transform.position = At(0.8f) + new Vector3(0, 1.2f, 0);
        MusicTrigger t_Music = Zone("MusicZone", 6).AddComponent<MusicTrigger>();
        // Clip with no pitch is silence, two seconds long like the WAV written in Register.
        t_Music.m_ClipToPlay = Clip("ZoneTheme", 2);
        t_Music.m_NumberOfLoops = 1;
        // World colour zones at z 40, 200 and 280.
        foreach (float t_Time in new[] { 4f, 20f, 28f })
        {
            Zone("WorldColorZone", t_Time).AddComponent<WorldColorizer>();
        }
        // The windmill stands at z 90 and turns 30 degrees a second about z. Its two zones sit
        // either side of it, at z 80 and z 100.
        Animator t_Mill = Shape("Windmill", null, new Vector3(-8, 4, 90), Mat("Mill")).gameObject.AddComponent<Animator>();
        t_Mill.gameObject.AddComponent<ObjectRotator>().m_RotationSpeed = new Vector3(0, 0, 30);
        Zone("AnimationZone", 8).AddComponent<AnimationTrigger>().animator = t_Mill;
        Zone("PlayAnimationZone", 10).AddComponent<PlayAnimation>().animator = t_Mill;

        // The end: the zone near the path's end, the end canvas counting up, the dissolver.
        EndGame t_End = Zone("EndGame", 36).AddComponent<EndGame>();
        t_End.m_OldCanvas = t_Ui.gameObject;
        t_End.m_NewCanvas = Make("EndCanvas", t_Ui).AddComponent<Canvas>().gameObject;
        t_End.m_Text = Label("EndPoints", t_End.m_NewCanvas.transform, 0, 0);
        // The end canvas starts hidden.
        t_End.m_NewCanvas.SetActive(false);
        // At(38) is z 380; the object sits 2 above that.
        GameObject t_Dissolve = Make("datenpaket dissolves", null, At(38) + new Vector3(0, 2, 0));
        AnimationClip t_Rise = new AnimationClip { name = "Dissolve", legacy = true };
        // The Animation component plays only legacy clips. The path "Shell" names the child of
        // that name, raising it from 0 to 3 over 2 s.
        t_Rise.SetCurve("Shell", typeof(Transform), "localPosition.y", AnimationCurve.Linear(0, 0, 2, 3));
        Animation t_Animation = t_Dissolve.AddComponent<Animation>();
        t_Animation.clip = t_Rise;
        // Nothing moves until the clip is played.
        t_Animation.playAutomatically = false;
        t_Dissolve.AddComponent<Dissolver>();
        Material t_Shell = Mat("Dissolve", new Color(0.3f, 0.8f, 1, 0.8f));
        Shape("Shell", t_Dissolve.transform, Vector3.zero, t_Shell);
        // Shell and Core share one material instance, so a change to it shows on both.
        Shape("Core", t_Dissolve.transform, Vector3.zero, t_Shell);

        // Tier colours: rails with their own materials, gates sharing one.
        ObjectColorizer t_Colors = Add<ObjectColorizer>("ObjectColorizer");
        t_Colors.m_GPRSColor = Color.red;
        t_Colors.m_EDGEColor = Color.yellow;
        t_Colors.m_UMTSColor = new Color(0, 1, 0);
        t_Colors.m_LTEColor = new Color(0, 0.5f, 1);
        t_Colors.m_Materials = new List<Renderer>();
        foreach (float t_X in new[] { -3f, 3f })
        {
            Renderer t_Rail = Shape("Rail", null, new Vector3(t_X, 0, 200), Mat("Rail"));
            // Centred at z 200 and 400 long, each rail spans z 0 to 400, the whole path, at x -3
            // and 3.
            t_Rail.transform.localScale = new Vector3(0.2f, 0.2f, 400);
            t_Colors.m_Materials.Add(t_Rail);
        }
        Material t_Glow = Mat("TrackGlow");
        t_Colors.m_sharedMaterials = new List<Material> { t_Glow };
        // i runs 5, 10, … 35, giving seven gates from z 50 to z 350, 4 above the path's height of
        // 1. All of them share t_Glow.
        for (int i = 5; i < c_Length; i += 5)
        {
            Shape("Gate", null, At(i) + new Vector3(0, 4, 0), t_Glow).transform.localScale = new Vector3(8, 0.3f, 0.3f);
        }

        // A data package beside the start, three levels under the object holding its arrows.
        GameObject t_Package = Make("Package", null, new Vector3(-6, 2, 30));
        Renderer t_Arrows = Shape("Arrows", t_Package.transform, new Vector3(0, -1, 0), Mat("arrow"));
        Transform t_Core = Make("Core", Make("Frame", t_Package.transform).transform).transform;
        GameObject t_Data = Shape("DataPackage", t_Core, Vector3.zero, Mat("Package")).gameObject;
        t_Data.tag = "DataPackage";
        t_Data.AddComponent<SphereCollider>();
        t_Data.AddComponent<DataPackage>();
        // The spinner sits on Package but turns the Arrows child at 90 degrees a second about y.
        VariableObjectRotator t_Spin = t_Package.AddComponent<VariableObjectRotator>();
        t_Spin.theObject = t_Arrows.transform;
        t_Spin.m_RotationSpeed = new Vector3(0, 90, 0);

        // Beside the track: a drone to fly, sound analysis, a lamp, and the demo effects.
        GameObject t_Drone = Make("Drone", null, new Vector3(12, 3, 20));
        t_Drone.AddComponent<Rigidbody>();
        t_Drone.AddComponent<MoveRigidbody>();
        t_Drone.AddComponent<MouseMovement>();
        GameObject t_Tone = Make("ToneSpeaker", null, new Vector3(-40, 0, 100));
        AudioSource t_Source = t_Tone.AddComponent<AudioSource>();
        // A looping 440 Hz tone at volume 0.5.
        t_Source.clip = Clip("Tone440", 1, 440, 0.5f);
        t_Source.loop = true;
        AnalyseSound t_Volume = t_Tone.AddComponent<AnalyseSound>();
        t_Volume.m_debugGui = true;
        t_Volume.fadeFactor = 5;
        // AudioAnalyser writes into a GUIText on the same object.
        t_Tone.AddComponent<AudioAnalyser>().display = t_Tone.AddComponent<GUIText>();
        // The field is named as a string. The wiggle adds a curve value in the range 0 to 5.
        Wiggle(t_Tone, t_Volume, "fadeFactor", WiggleMode.Curve, WiggleApplyMode.Add, new Vector2(0, 5));
        AudioCity t_City = Add<AudioCity>("AudioCity", null, new Vector3(-60, 0, 100));
        t_City.m_Spacing = new Vector2(2, 2);
        t_City.m_Scaling = new Vector3(1.5f, 20, 1.5f);
        t_City.m_Depth = 2;
        t_City.m_SpectrumWidth = 8;
        t_City.m_Material = Mat("City");
        Light t_Lamp = Add<Light>("Lamp", null, new Vector3(10, 8, 60));
        // The field name "color - r" is used as it stands.
        Wiggle(t_Lamp.gameObject, t_Lamp, "color - r", WiggleMode.PerlinNoise, WiggleApplyMode.Replace, new Vector2(0, 1));
        Add<SENBDLCameraAnimation>("SENBDL Camera").gameObject.AddComponent<Camera>();
        SENBDLMainCube t_Cube = Shape("MainCube", null, new Vector3(40, 5, 200), Mat("MainCube")).gameObject.AddComponent<SENBDLMainCube>();
        t_Cube.glowColor = new Color(0.2f, 0.6f, 1);
        for (int i = 0; i < 4; i++)
        {
            // Angles step by i × 1.57, about a quarter turn. At radius 3 this gives roughly
            // (3,0,0), (0,0,3), (-3,0,0) and (0,0,-3) around the cube.
            GameObject t_Orbiter = Shape("GlowCube", t_Cube.transform, new Vector3(3 * Mathf.Cos(i * 1.57f), 0, 3 * Mathf.Sin(i * 1.57f)), Mat("Glow")).gameObject;
            t_Orbiter.AddComponent<Light>();
            t_Orbiter.AddComponent<SENBDLGlowingOrbitingCube>();
        }
        // Built through Asset, so the line is made once and reused on later loads.
        GameObject t_Line = Asset("TronLine", () => Shape("TronLine", null, Vector3.zero, Mat("TronLine")).gameObject.AddComponent<TronLine>().gameObject);
        Add<Tron>("Tron", null, new Vector3(30, 0, 120)).m_Lines = new List<GameObject> { t_Line };

        // Tools placed off: the screenshot recorder (a picture every frame) and the path recorder.
        Add<ScreenShot>("ScreenShot").enabled = false;
        PositionCalculator t_Calculator = Add<PositionCalculator>("PositionCalculator");
        t_Calculator.enabled = false;
        // The scene's calculator gets the same settings as the one in RecordPath, so enabling it
        // would record into FileName again.
        Recorder(t_Calculator, t_Track, t_Rig);
    }

    // The editor step: enabling PositionCalculator samples the clip 60 times a second into
    // FileName.xml; the throwaway track goes again before any scene is loaded.
    private static TextAsset RecordPath()
    {
        Transform t_Rig;
        GameObject t_Track = Track(out t_Rig);
        // The state named after the clip is enabled so the clip is applied while sampling.
        t_Track.GetComponent<Animation>()["DataRacer"].enabled = true;
        GameObject t_Editor = new GameObject("PositionCalculator");
        // The object is made inactive before AddComponent, so Unity holds back the component's
        // Awake and OnEnable until Recorder has set its fields. Activation then starts it with the
        // fields in place.
        t_Editor.SetActive(false);
        Recorder(t_Editor.AddComponent<PositionCalculator>(), t_Track, t_Rig);
        t_Editor.SetActive(true);
        // The throwaway track and recorder are destroyed.
        GameObject.Destroy(t_Track);
        GameObject.Destroy(t_Editor);
        // The file is read right after activation, so the recording must be on disk by then. The
        // path is relative to the working directory, unlike the streaming assets folder.
        return new TextAsset(File.ReadAllText("FileName.xml")) { name = "FileName" };
    }

    /// <summary>
    /// Both recorders use the track as the animation source, the rig as the object tracked, 60
    /// samples a second and the base name "FileName".
    /// </summary>
    private static void Recorder(PositionCalculator p_Calculator, GameObject p_Track, Transform p_Rig)
    {
        p_Calculator.m_Anim = p_Track;
        p_Calculator.m_RefObject = p_Rig.gameObject;
        p_Calculator.m_UpdateIntervallPerSecond = 60;
        p_Calculator.FileName = "FileName";
    }

    // "TheTrack", whose "DataRacer" clip moves its child "Rig" along the path.
    private static GameObject Track(out Transform p_Rig)
    {
        // Three curves on the child "Rig": x sways, y stays at 1, and z runs linearly from 0 to
        // 400 over 40 s.
        AnimationClip t_Clip = new AnimationClip { name = "DataRacer", legacy = true };
        t_Clip.SetCurve("Rig", typeof(Transform), "localPosition.x", s_Sway);
        t_Clip.SetCurve("Rig", typeof(Transform), "localPosition.y", AnimationCurve.Linear(0, 1, c_Length, 1));
        t_Clip.SetCurve("Rig", typeof(Transform), "localPosition.z", AnimationCurve.Linear(0, 0, c_Length, 10 * c_Length));
        GameObject t_Track = new GameObject("TheTrack");
        t_Track.AddComponent<Animation>().clip = t_Clip;
        // The rig starts at At(0) = (0, 1, 0), where the clip begins.
        p_Rig = Make("Rig", t_Track.transform, At(0)).transform;
        return t_Track;
    }

    // The rig's position at clip time p_Time.
    private static Vector3 At(float p_Time)
    {
        // Matches the clip's curves; At(10) = (2, 1, 100), since the sway has a key of 2 at time
        // 10. The track sits at the origin, so the result serves as a world position.
        return new Vector3(s_Sway.Evaluate(p_Time), 1, 10 * p_Time);
    }

    // The prefab assets Resources.Load hands out, made once and kept outside every scene.
    private static void Prefabs()
    {
        // Asset builds each one only if Resources.Load misses, so Prefabs can run on every scene
        // load without duplicates.
        Asset("CollectibleGood", () => Collectible("CollectibleGood", false, Mat("Good", new Color(0, 1, 0))));
        Asset("CollectibleBad", () => Collectible("CollectibleBad", true, Mat("Bad", Color.red)));
        Asset("GoodHitExplosion", () => Add<ParticleSystem>("GoodHitExplosion").gameObject);
        Asset("BadHitExplosion", () => Add<ParticleSystem>("BadHitExplosion").gameObject);
        Asset("MusicPlayer", Music);
        Asset("ValueManager", Values);
        Asset("PointManager", () => Add<PointManager>("PointManager").gameObject);
        Asset("CollectibleExplosionManager", HitExplosions);
        Asset("ExplosionManager", Explosions);
    }

    // The asset at "Prefabs/NAME", made by p_Make the first time.
    private static GameObject Asset(string p_Name, System.Func<GameObject> p_Make)
    {
        // On a miss, p_Make builds the object and it is registered under the same path, so later
        // calls load it instead.
        GameObject t_Asset = Resources.Load("Prefabs/" + p_Name) as GameObject;
        if (t_Asset == null)
        {
            t_Asset = p_Make();
            Host.AddResource("Prefabs/" + p_Name, t_Asset);
        }
        return t_Asset;
    }

    private static GameObject Collectible(string p_Name, bool p_Collision, Material p_Material)
    {
        Collectible t_Item = Add<Collectible>(p_Name);
        t_Item.RotationSpeed = 45;
        // CollectibleBad is made with m_Collision true, CollectibleGood with false.
        t_Item.m_Collision = p_Collision;
        // A 0.6-unit box collider, a silent AudioSource and a renderer with the given material.
        t_Item.gameObject.AddComponent<BoxCollider>().size = new Vector3(0.6f, 0.6f, 0.6f);
        t_Item.gameObject.AddComponent<AudioSource>().playOnAwake = false;
        t_Item.gameObject.AddComponent<MeshRenderer>().sharedMaterial = p_Material;
        return t_Item.gameObject;
    }

    private static GameObject Values()
    {
        ValueManager t_Values = Add<ValueManager>("ValueManager");
        t_Values.MaximumDataPackets = 20;
        t_Values.MaximumSpeed = 2.5f;
        t_Values.SpawnSurplusTime = 1.5f;
        t_Values.SpawnRadius = 2;
        t_Values.m_SpeedReduceTimer = 3;
        // Two packets a tier: 2 packets reach tier 1, 6 reach tier 3.
        t_Values.LevelCurve = AnimationCurve.Linear(0, 0, 6, 3);
        return t_Values.gameObject;
    }

    // The music player with its mixer, ambient loop, theme pools and debug text.
    private static GameObject Music()
    {
        MusicPlayer t_Player = Add<MusicPlayer>("MusicPlayer");
        Transform t_Root = t_Player.transform;
        // The mixer carries one output group named "Music".
        t_Player.m_MixerToUse = new AudioMixer { name = "Mixer", outputAudioMixerGroup = new AudioMixerGroup { name = "Music" } };
        t_Player.m_AthmosClip = Clip("Ambience", 4, 110, 0.05f);
        t_Player.m_AtmosMusicVolume = 0.5f;
        t_Player.m_MusicVolume = 0.8f;
        t_Player.m_IntroClip = Pool<SoundPoolNumerical>("IntroPool", t_Root, Clip("IntroTheme", 4, 220));
        t_Player.m_OutroClip = Pool<SoundPoolNumerical>("OutroPool", t_Root, Clip("OutroTheme", 4, 196));
        t_Player.m_GameLevelAudio = new List<SoundPool>();
        for (int i = 0; i < 4; i++)
        {
            // Pitches rise 60 Hz a level: level 0 uses 262 and 330 Hz, level 3 uses 442 and 510
            // Hz.
            AudioClip t_A = Clip("Level" + i + "a", 4, 262 + 60 * i), t_B = Clip("Level" + i + "b", 4, 330 + 60 * i);
            // Even levels (0 and 2) get a random pool, odd levels (1 and 3) a numerical one.
            t_Player.m_GameLevelAudio.Add(i % 2 == 0 ? Pool<SoundPoolRandom>("Level" + i, t_Root, t_A, t_B) : Pool<SoundPoolNumerical>("Level" + i, t_Root, t_A, t_B));
        }
        t_Player.m_DebugText = Label("MusicDebug", t_Root, 700, 450);
        return t_Player.gameObject;
    }

    private static GameObject HitExplosions()
    {
        CollectibleExplosionManager t_Manager = Add<CollectibleExplosionManager>("CollectibleExplosionManager");
        t_Manager.m_NumberOfExplosions = 8;
        t_Manager.m_ExplosionSound = Pool<SoundPoolRandom>("HitSounds", t_Manager.transform, Clip("Hit1", .3f, 880), Clip("Hit2", .3f, 660));
        return t_Manager.gameObject;
    }

    // The screen explosions: a canvas with the grid and an image prefab that plays an animation.
    private static GameObject Explosions()
    {
        ExplosionManager t_Manager = Add<ExplosionManager>("ExplosionManager");
        t_Manager.m_Canvas = Add<Canvas>("ExplosionCanvas", t_Manager.transform);
        // The grid is sized to the screen as it is when the scene is built.
        t_Manager.m_GridUI = Ui<Image>("Grid", t_Manager.m_Canvas.transform, 0, 0, Screen.width, Screen.height);
        // The explosion image is built once through Asset, and the manager holds the
        // ExplosionImage on that asset.
        t_Manager.m_ExplosionUI = Asset("ExplosionImage", () =>
        {
            Image t_Image = Ui<Image>("ExplosionImage", null, 0, 0, 512, 512);
            t_Image.gameObject.AddComponent<Animator>();
            return t_Image.gameObject.AddComponent<ExplosionImage>().gameObject;
        }).GetComponent<ExplosionImage>();
        t_Manager.m_ExplsosionSounds = Pool<SoundPoolNumerical>("CrashSounds", t_Manager.transform, Clip("Crash", .5f, 80));
        t_Manager.m_MaxAlpha = 0.6f;
        return t_Manager.gameObject;
    }

    // A zone that hands the spawner its settings.
    private static void Spawns(float p_Time, SpawnUpdateMode p_Update, DistributionMode p_Mode, SpawnMode p_Move, float p_Every, float p_BadEvery)
    {
        SpawnerChangeTrigger t_Zone = Zone("SpawnerChangeZone", p_Time).AddComponent<SpawnerChangeTrigger>();
        // The second settings copy the move mode, direction and axis speed. p_Every becomes
        // m_SpawnTime and p_BadEvery m_SpawnTime2.
        t_Zone.m_CurrentUpdateMode = p_Update;
        t_Zone.m_CurrentDistributionMode = p_Mode;
        t_Zone.m_CurrentSpawnMode = t_Zone.m_CurrentSpawnMode2 = p_Move;
        t_Zone.m_SpawnDirection = t_Zone.m_SpawnDirection2 = t_Zone.transform;
        t_Zone.m_AxisMoveSpeed = t_Zone.m_AxisMoveSpeed2 = 0.3f;
        t_Zone.m_SpawnTime = p_Every;
        t_Zone.m_SpawnTime2 = p_BadEvery;
        t_Zone.m_SpawnRadius2 = 3;
    }

    // A trigger box across the path at clip time p_Time.
    private static GameObject Zone(string p_Name, float p_Time)
    {
        BoxCollider t_Box = Add<BoxCollider>(p_Name, null, At(p_Time));
        // 20 wide and tall but 1 deep in z, so the rig crosses it at one point of the path.
        // Centred at y 1, it spans y -9 to 11.
        t_Box.size = new Vector3(20, 20, 1);
        t_Box.isTrigger = true;
        return t_Box.gameObject;
    }

    private static void Wiggle(GameObject p_Object, Component p_Target, string p_Field, WiggleMode p_Mode, WiggleApplyMode p_Apply, Vector2 p_Range)
    {
        Wiggle t_Wiggle = p_Object.AddComponent<Wiggle>();
        t_Wiggle.m_ComponentToUse = p_Target;
        t_Wiggle.m_NameOfFieldToUse = p_Field;
        t_Wiggle.m_Mode = p_Mode;
        t_Wiggle.m_ApplyMode = p_Apply;
        t_Wiggle.m_Range = p_Range;
        t_Wiggle.m_EvaluationSpeed = 0.5f;
    }

    // The player's camera: tagged MainCamera, with the full-screen fade and the post-render quad.
    private static VRCameraFade Eye(Transform p_Parent, Vector3 p_Position, Transform p_Ui)
    {
        GameObject t_Camera = Make("Main Camera", p_Parent, p_Position);
        // The MainCamera tag is what Camera.main, used by Program's aim, looks for.
        t_Camera.tag = "MainCamera";
        t_Camera.AddComponent<Camera>();
        t_Camera.AddComponent<AudioListener>();
        t_Camera.AddComponent<AutoFadeTarget>();
        t_Camera.AddComponent<VRTrackingReset>();
        VRCameraFade t_Fade = t_Camera.AddComponent<VRCameraFade>();
        t_Fade.m_FadeDuration = 1;
        // A full-screen black image for the fade.
        t_Fade.m_FadeImage = Ui<Image>("Fade", p_Ui, 0, 0, Screen.width, Screen.height);
        t_Fade.m_FadeImage.color = Color.black;
        return t_Fade;
    }

    // A canvas kept on top by VRCameraUI (its canvas field is private, set as the editor would).
    private static Transform Canvas(string p_Name)
    {
        Canvas t_Canvas = Add<Canvas>(p_Name);
        VRCameraUI t_Top = t_Canvas.gameObject.AddComponent<VRCameraUI>();
        // The private field is set by name through reflection.
        typeof(VRCameraUI).GetField("m_Canvas", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(t_Top, t_Canvas);
        return t_Canvas.transform;
    }

    private static GameObject Make(string p_Name, Transform p_Parent, Vector3 p_Position = default)
    {
        GameObject t_Object = new GameObject(p_Name);
        // With worldPositionStays false, p_Position is local to the parent; a null parent puts the
        // object at the root.
        t_Object.transform.SetParent(p_Parent, false);
        t_Object.transform.localPosition = p_Position;
        return t_Object;
    }

    private static T Add<T>(string p_Name, Transform p_Parent = null, Vector3 p_Position = default) where T : Component
    {
        return Make(p_Name, p_Parent, p_Position).AddComponent<T>();
    }

    // A UI graphic p_W x p_H at p_X, p_Y from the screen's centre, not a raycast target.
    private static T Ui<T>(string p_Name, Transform p_Parent, float p_X, float p_Y, float p_W, float p_H) where T : Graphic
    {
        RectTransform t_Rect = Add<RectTransform>(p_Name, p_Parent);
        t_Rect.anchoredPosition = new Vector2(p_X, p_Y);
        t_Rect.sizeDelta = new Vector2(p_W, p_H);
        // The graphic is added after the RectTransform is placed and sized, so it takes that rect.
        T t_Graphic = t_Rect.gameObject.AddComponent<T>();
        t_Graphic.raycastTarget = false;
        return t_Graphic;
    }

    private static Text Label(string p_Name, Transform p_Parent, float p_X, float p_Y, string p_Text = "")
    {
        // Every label is 300 by 30.
        Text t_Text = Ui<Text>(p_Name, p_Parent, p_X, p_Y, 300, 30);
        t_Text.text = p_Text;
        return t_Text;
    }

    private static Renderer Shape(string p_Name, Transform p_Parent, Vector3 p_Position, Material p_Material)
    {
        MeshRenderer t_Renderer = Add<MeshRenderer>(p_Name, p_Parent, p_Position);
        t_Renderer.sharedMaterial = p_Material;
        return t_Renderer;
    }

    private static Material Mat(string p_Name, Color? p_Color = null)
    {
        // Each call makes a new material, so objects given separate Mat calls never share one. The
        // colour defaults to white.
        return new Material(Shader.Find("Standard")) { name = p_Name, color = p_Color ?? Color.white };
    }

    private static T Pool<T>(string p_Name, Transform p_Parent, params AudioClip[] p_Clips) where T : SoundPool
    {
        T t_Pool = Add<T>(p_Name, p_Parent);
        // The pool gets its own list holding the given clips.
        t_Pool.m_Sounds = new List<AudioClip>(p_Clips);
        return t_Pool;
    }

    // A sine tone at 48000 Hz; 0 Hz is silence.
    public static AudioClip Clip(string p_Name, float p_Seconds, float p_Hertz = 0, float p_Volume = 0.2f)
    {
        // The sample count is truncated: 0.1 s gives 4800 samples.
        float[] t_Data = new float[(int)(48000 * p_Seconds)];
        for (int i = 0; i < t_Data.Length; i++)
        {
            // Sample i is volume × sin(2π × f × i / 48000), so f = 0 gives all zeros.
            t_Data[i] = p_Volume * Mathf.Sin(2 * Mathf.PI * p_Hertz * i / 48000f);
        }
        // One channel at 48000 Hz, not streamed; the samples are set right after.
        AudioClip t_Clip = AudioClip.Create(p_Name, t_Data.Length, 1, 48000, false);
        t_Clip.SetData(t_Data, 0);
        return t_Clip;
    }

    // A silent 16-bit mono WAV file at 8000 Hz.
    public static byte[] Wav(int p_Seconds)
    {
        // 8000 samples a second at 2 bytes each is 16000 bytes a second, so 2 s gives 32000.
        int t_Size = p_Seconds * 16000;
        MemoryStream t_Data = new MemoryStream();
        BinaryWriter t_Out = new BinaryWriter(t_Data);
        // Char arrays are written as single bytes with no length prefix, unlike Write(string).
        t_Out.Write("RIFF".ToCharArray());
        // The RIFF size counts the 36 header bytes after this field plus the data.
        t_Out.Write(36 + t_Size);
        t_Out.Write("WAVEfmt ".ToCharArray());
        // The fmt chunk per the WAV standard: size 16, PCM format 1, one channel, 8000 Hz, 16000
        // bytes a second, 2-byte blocks, 16 bits.
        t_Out.Write(16);
        t_Out.Write((short)1);
        t_Out.Write((short)1);
        t_Out.Write(8000);
        t_Out.Write(16000);
        t_Out.Write((short)2);
        t_Out.Write((short)16);
        t_Out.Write("data".ToCharArray());
        t_Out.Write(t_Size);
        // BinaryWriter is little-endian, as WAV expects, and all-zero samples are silence.
        t_Out.Write(new byte[t_Size]);
        return t_Data.ToArray();
    }
}
