using UnityEngine;
using System.Xml.Serialization;
using System.IO;
using System.Collections.Generic;

/// <summary>
/// Samples the reference object's position at m_GhostUpdatePerSecond per second and writes
/// Ghost.xml on Stop(true).
/// </summary>
public class GhostWriter : MonoBehaviour
{
    //Object between we want to fill the distance
    public GameObject m_RefObject;

    //Vector of positions we collected
    private PositionObject m_PosData;

    //Our Filename
    private string FileName = "Ghost";

    //Our awake.
    public void Awake()
    {
        //Reset data at the first time
        ResetData();
    }

    //Reset our values
    public void ResetData()
    {
        //New Vector3 instance
        this.m_PosData = new PositionObject();
        //If we have already an existing result, clean it up for new values
        if (this.m_PosData.m_Positions != null)
        {
            // After a fresh PositionObject is created this branch matters only if that type
            // initializes the list itself.
            m_PosData.m_Positions.Clear();
        }
        //Set values to new vector3-List
        this.m_PosData.m_Positions = new List<Vector3>();
    }

    //Method for collecting the Data we want to have for one entry
    private void FillData()
    {
        //We want to have one entry created and collected in the vector list
        this.m_PosData.m_Positions.Add(this.m_RefObject.transform.position);
    }

    //Simple method to save our data to the xmlfile
    private void SaveXML()
    {
        //new Xmlserializer instance
        XmlSerializer xml = new XmlSerializer(typeof(PositionObject));

        //if the file exists with the name we want to use, destroy it
        File.Delete(FileName + ".xml");

        // File.Delete first is needed because OpenWrite does not truncate; a shorter file would
        // otherwise keep trailing bytes of the old run.
        using (var fs = File.OpenWrite(FileName + ".xml"))
        {
            //Serialize the vector onto the file :o...I sound like a dude from a sci-fi movie!!!
            xml.Serialize(fs, this.m_PosData);
        }
    }

    //Look at the name of the method
    public void StartGhostWriter()
    {
        //We call the writting of the data every second, but it should be optional to change it
        InvokeRepeating("FillData", 1.0f / ValueManager.Instance.m_GhostUpdatePerSecond, 1.0f / ValueManager.Instance.m_GhostUpdatePerSecond);
    }

    //Boolean makes only sense when using crash-save
    public void Stop(bool p_Save)
    {
        //if we want to save
        if(p_Save)
            SaveXML();
        //Stop the Invokation of the FillData method and reset our values again
        CancelInvoke("FillData");
        // Saving happens before the reset, because ResetData discards the collected samples.
        ResetData();
    }
}
