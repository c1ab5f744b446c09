/*
 * Records a moving reference object with the ghost writer at ten updates per second, reads back
 * the XML file it writes, and replays that file on a new object with the ghost player.
 */
using System.IO;
using System.Xml.Serialization;
using UnityEngine;
using Xunit;

public class GhostTests : World
{
    [Fact]
    public void TheWrittenGhostIsReplayedOnTheGhostObject()
    {
        GhostWriter t_Writer = null;
        Scene(() =>
        {
            Make<ValueManager>("ValueManager").m_GhostUpdatePerSecond = 10;
            t_Writer = Make<GhostWriter>("Writer");
            t_Writer.m_RefObject = new GameObject("Camera");
        });
        t_Writer.StartGhostWriter();
        // Each of the 65 frames sets z to the frame index; the file keeps ten samples, and the
        // first holds a z between 4 and 6.
        for (int i = 0; i < 65; i++)
        {
            t_Writer.m_RefObject.transform.position = new Vector3(0, 0, i);
            Host.Step();
        }
        t_Writer.Stop(true);
        PositionObject t_Ghost;
        using (Stream t_File = File.OpenRead("Ghost.xml"))
        {
            t_Ghost = (PositionObject)new XmlSerializer(typeof(PositionObject)).Deserialize(t_File);
        }
        Assert.Equal(10, t_Ghost.m_Positions.Count);
        Assert.InRange(t_Ghost.m_Positions[0].z, 4, 6);

        GhostPlayer t_Player = t_Writer.gameObject.AddComponent<GhostPlayer>();
        t_Player.m_GhostObject = new GameObject("Ghost");
        t_Player.StartGhostPlayer();
        Assert.Equal(t_Ghost.m_Positions[0], t_Player.m_GhostObject.transform.position);
        // After 0.55 s of replay the ghost sits exactly on the fifth recorded position.
        Host.Run(0.55f);
        Assert.Equal(t_Ghost.m_Positions[4], t_Player.m_GhostObject.transform.position);
    }
}
