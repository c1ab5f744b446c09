using UnityEngine;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

/// <summary>
/// Replays positions from Ghost.xml at m_GhostUpdatePerSecond samples per second; without the file,
/// nothing happens.
/// </summary>
public class GhostPlayer : MonoBehaviour
{
    //prefab for ghosts
    public GameObject m_GhostObject;

    //Your position data from the file...hahahah
    private PositionObject pData;
    //Current Index of where we are
    private int m_CurrentIndex;

    //Assigned to ghostWriter directly in the ghostCircle
    public void StartGhostPlayer()
    {
        //New Index
        m_CurrentIndex = 0;

        //new instance of PositionObject for the Data we have
        pData = new PositionObject();

        //XMLSerializer with given Data-Type
        XmlSerializer xml = new XmlSerializer(typeof(PositionObject));
        // The relative path resolves against the process working directory, the same one
        // GhostWriter writes to.
        if (File.Exists("Ghost.xml"))
        {
            // DTDs are prohibited and the resolver is null, so the ghost file cannot pull in
            // external entities.
            using (var fs = new FileStream("Ghost.xml", FileMode.Open, FileAccess.Read))
            using (var reader = XmlReader.Create(fs, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
            {
                //Deserialize the file to our vector-pData
                pData = xml.Deserialize(reader) as PositionObject;
                //set talent/start running-parameters for ghostplay back
                InvokeRepeating("PlayGhost", 1.0f / ValueManager.Instance.m_GhostUpdatePerSecond, 1.0f / ValueManager.Instance.m_GhostUpdatePerSecond);
                //set the ghost away from here, if the file holds a position
                if (pData.m_Positions.Count > 0)
                    m_GhostObject.transform.position = pData.m_Positions[m_CurrentIndex];
            }
        }
    }

    /// <summary>
    /// Runs on the InvokeRepeating timer and cancels itself once every sample has been shown.
    /// </summary>
    private void PlayGhost()
    {
        //If we are not out of bounds yet
        if (m_CurrentIndex < pData.m_Positions.Count)
        {
            //boy, remember me?
            m_GhostObject.transform.position = pData.m_Positions[m_CurrentIndex++];
        }
        //otherwise...
        else
        {
            //...we want to cancel the Invoke
            CancelInvoke("PlayGhost");
        }

    }
}
