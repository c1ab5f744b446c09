/*
 * Exercises race parts in small built scenes: the position calculator sampling an animated rig
 * into XML, the speed meter and tachometer, the fades of a data package and a dissolver, and tier
 * colours with a zone that recolours the world. Material and Child make named materials and
 * parented child components for these scenes.
 */
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PartsTests : World
{
    private static Material Material(string p_Name, Color p_Color)
    {
        return new Material(Shader.Find("Standard")) { name = p_Name, color = p_Color };
    }

    private static T Child<T>(string p_Name, GameObject p_Parent) where T : Component
    {
        T t_Component = Make<T>(p_Name);
        t_Component.transform.parent = p_Parent.transform;
        return t_Component;
    }

    [Fact]
    public void PositionCalculatorWritesOnePositionPerSampleOfTheClip()
    {
        PositionCalculator t_Calculator = null;
        Scene(() =>
        {
            GameObject t_Track = new GameObject("Track");
            GameObject t_Rig = Child<Transform>("Rig", t_Track).gameObject;
            AnimationClip t_Clip = new AnimationClip { name = "DataRacer" };
            // The rig moves linearly from z 0 to 20 over two seconds; sampled 8 times a second,
            // that gives 16 positions 1.25 apart, 0 to 18.75, and Path.xml exists as soon as the
            // scene is built.
            t_Clip.SetCurve("Rig", typeof(Transform), "localPosition.z", AnimationCurve.Linear(0, 0, 2, 20));
            Animation t_Animation = t_Track.AddComponent<Animation>();
            t_Animation.clip = t_Clip;
            t_Animation["DataRacer"].enabled = true;
            t_Calculator = Make<PositionCalculator>("Calculator");
            t_Calculator.m_Anim = t_Track;
            t_Calculator.m_RefObject = t_Rig;
            t_Calculator.m_UpdateIntervallPerSecond = 8;
            t_Calculator.FileName = "Path";
        });
        using (Stream t_File = File.OpenRead("Path.xml"))
        {
            PositionObject t_Path = (PositionObject)new XmlSerializer(typeof(PositionObject)).Deserialize(t_File);
            Assert.Equal(Enumerable.Range(0, 16).Select(i => i * 1.25f), t_Path.m_Positions.Select(p => p.z));
        }
        // The calculator has turned itself off by then.
        Assert.False(t_Calculator.enabled);
    }

    [Fact]
    public void TheSpeedMeterSlidesToItsValueWithAFlashAndTheTachometerShowsKilometresAnHour()
    {
        SpeedMeter t_Meter = null;
        Tachometer t_Tachometer = null;
        Scene(() =>
        {
            // Ten data packets make 10 the slider's maximum.
            Make<ValueManager>("ValueManager").MaximumDataPackets = 10;
            Make<Image>("Border");
            t_Meter = Make<SpeedMeter>("SpeedMeter");
            t_Meter.m_SpeedMeter = Make<Slider>("Slider");
            t_Meter.m_HighlightEffectImage = Make<Image>("Highlight");
            t_Tachometer = Make<Tachometer>("Tachometer");
        });
        Image t_Border = GameObject.Find("Border").GetComponent<Image>();
        Image t_Highlight = t_Meter.m_HighlightEffectImage;
        Host.Step();
        Assert.Equal(10, t_Meter.m_SpeedMeter.maxValue);
        Assert.False(t_Border.enabled);
        // ChangeValue(4) flashes the highlight at nearly full alpha at x 15, slides the slider to
        // 4 within 0.4 s, fades the flash out and shows the border; at the maximum of 10 the
        // border is hidden again.
        t_Meter.ChangeValue(4);
        Host.Step();
        Assert.InRange(t_Highlight.color.a, 0.9f, 1);
        Assert.Equal(15, t_Highlight.rectTransform.anchoredPosition.x);
        Host.Run(0.4f);
        Assert.Equal(4, t_Meter.m_SpeedMeter.value);
        Assert.Equal(0, t_Highlight.color.a);
        Assert.Equal(20, t_Highlight.rectTransform.sizeDelta.x);
        Assert.True(t_Border.enabled);
        t_Meter.ChangeValue(10);
        Host.Run(0.4f);
        Assert.False(t_Border.enabled);
        t_Meter.ChangeValue(2);
        // Lowering the value to 2 moves the highlight to x 0 at once.
        Assert.Equal(0, t_Highlight.rectTransform.anchoredPosition.x);

        // 0.5 units per frame at 60 frames per second is 30 units a second, shown as 30 × 3.6 =
        // 108 km/h.
        for (int i = 0; i < 3; i++)
        {
            t_Tachometer.transform.position += new Vector3(0, 0, 0.5f);
            Host.Step();
        }
        Assert.Equal("108 km/h", t_Tachometer.GetComponent<Text>().text);
    }

    [Fact]
    public void PackageAndDissolverFadeTheirMaterials()
    {
        DataPackage t_Package = null;
        Dissolver t_Dissolver = null;
        Material t_Arrow = Material("arrow", new Color(1, 1, 1, 0.5f));
        Material t_Shell = Material("Shell", new Color(0, 1, 1, 0.8f));
        Scene(() =>
        {
            GameObject t_Root = new GameObject("Root");
            Child<MeshRenderer>("Arrows", t_Root).sharedMaterial = t_Arrow;
            GameObject t_Core = Child<Transform>("Core", Child<Transform>("Frame", t_Root).gameObject).gameObject;
            MeshRenderer t_Renderer = Child<MeshRenderer>("Package", t_Core);
            t_Renderer.sharedMaterial = Material("Package", Color.white);
            t_Package = t_Renderer.gameObject.AddComponent<DataPackage>();
            t_Root.transform.position = new Vector3(0, 0, 3);
            t_Dissolver = Make<Dissolver>("Dissolver");
            Child<MeshRenderer>("Shell", t_Dissolver.gameObject).sharedMaterial = t_Shell;
        });
        Material t_Material = t_Package.GetComponent<Renderer>().material;
        Host.Step();
        // After the first frame the arrows' alpha and the package's _Alpha are both 1, while the
        // shell keeps its own 0.8.
        Assert.Equal(1, t_Arrow.color.a);
        Assert.Equal(1, t_Material.GetFloat("_Alpha"));
        Assert.Equal(0.8f, t_Shell.color.a);
        // Fading out clears the arrow alpha at once; the package and the shell reach 0 within 0.6
        // s.
        t_Package.FadeOut(0.5f);
        t_Dissolver.FadeOut(0.5f);
        Assert.Equal(0, t_Arrow.color.a);
        Host.Run(0.6f);
        Assert.Equal(0, t_Material.GetFloat("_Alpha"));
        Assert.Equal(0, t_Shell.color.a);
        // Fading in brings the shell back to its own 0.8, not to 1, leaves the package about
        // halfway after 0.5 s, and sets _MidPoint's z to the root's z of 3.
        t_Package.FadeIn();
        t_Dissolver.FadeIn(0.25f);
        Host.Run(0.5f);
        Assert.Equal(0.8f, t_Shell.color.a);
        Assert.InRange(t_Material.GetFloat("_Alpha"), 0.4f, 0.6f);
        Assert.Equal(3, t_Material.GetVector("_MidPoint").z);
    }

    [Fact]
    public void TierColoursFadeInAndAZoneTurnsTheWorldToTheTierColour()
    {
        ObjectColorizer t_Colors = null;
        Material t_Shared = Material("Glow", Color.white);
        Rigidbody t_Body = null;
        Scene(() =>
        {
            t_Colors = Make<ObjectColorizer>("Colors");
            t_Colors.m_GPRSColor = Color.red;
            t_Colors.m_EDGEColor = Color.yellow;
            t_Colors.m_UMTSColor = new Color(0, 1, 0);
            t_Colors.m_LTEColor = new Color(0, 0, 1);
            MeshRenderer t_Rail = Make<MeshRenderer>("Rail");
            t_Rail.sharedMaterial = Material("Rail", Color.white);
            t_Colors.m_Materials = new System.Collections.Generic.List<Renderer> { t_Rail };
            t_Colors.m_sharedMaterials = new System.Collections.Generic.List<Material> { t_Shared };
            Make<Camera>("Camera").backgroundColor = Color.black;
            BoxCollider t_Zone = Make<BoxCollider>("Zone");
            t_Zone.isTrigger = true;
            t_Zone.gameObject.AddComponent<WorldColorizer>();
            t_Body = Make<Rigidbody>("Body");
            t_Body.isKinematic = true;
            t_Body.gameObject.AddComponent<BoxCollider>();
            t_Body.transform.position = new Vector3(0, 0, 10);
        });
        Renderer t_Renderer = GameObject.Find("Rail").GetComponent<Renderer>();
        Host.Step();
        // The rail's material and the shared glow material both start red, the first tier colour.
        Assert.Equal(Color.red, t_Renderer.material.color);
        Assert.Equal(Color.red, t_Shared.color);
        // ColorizeObjects(2) fades them towards the tier colour with full green: partway at 0.5 s
        // and done within another five seconds.
        t_Colors.ColorizeObjects(2);
        Host.Run(0.5f);
        Assert.InRange(t_Renderer.material.color.g, 0.3f, 0.7f);
        Host.Run(5);
        Assert.InRange(t_Shared.color.g, 0.99f, 1);
        Camera t_Camera = GameObject.Find("Camera").GetComponent<Camera>();
        // The camera keeps its colour until the body enters the zone; the zone's colorizer then
        // turns the background and the fog to the same green.
        Assert.Equal(Color.black, t_Camera.backgroundColor);
        t_Body.transform.position = Vector3.zero;
        Host.Run(5);
        Assert.InRange(t_Camera.backgroundColor.g, 0.99f, 1);
        Assert.Equal(t_Camera.backgroundColor, RenderSettings.fogColor);
    }
}
