// Stand-in for the ANAMusic Android audio plugin, which can't be had here: load reads a WAV file's
// length from its header under the streaming assets path; play only logs the file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

public static class ANAMusic
{
    private static readonly Dictionary<int, (string File, int Ms)> s_Tracks = new Dictionary<int, (string File, int Ms)>();
    private static int s_LastId;

    // The flags and the callback are Android options; the game passes false and null.
    public static int load(string fileName, bool p_FlagA, bool p_FlagB, Action<int> p_Loaded, bool p_FlagC)
    {
        int ms = 0;
        try
        {
            ms = ReadWavMilliseconds(Path.Combine(Application.streamingAssetsPath, fileName));
        }
        catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
        {
            Debug.LogError("ANAMusic.load: " + fileName + ": " + e.Message);
        }
        s_Tracks[++s_LastId] = (fileName, ms);
        return s_LastId;
    }

    public static void release(int id) => s_Tracks.Remove(id);

    public static void play(int id)
    {
        if (s_Tracks.TryGetValue(id, out var track))
        {
            Debug.Log("ANAMusic.play: " + track.File);
        }
        else
        {
            Debug.LogError("ANAMusic.play: no file loaded as " + id);
        }
    }

    public static int getDuration(int id) => s_Tracks.TryGetValue(id, out var track) ? track.Ms : 0;

    // Length = size of the "data" chunk / byte rate from the "fmt " chunk.
    private static int ReadWavMilliseconds(string p_Path)
    {
        using (var reader = new BinaryReader(File.OpenRead(p_Path), Encoding.ASCII))
        {
            string riff = new string(reader.ReadChars(4));
            reader.ReadUInt32();
            if (riff != "RIFF" || new string(reader.ReadChars(4)) != "WAVE")
            {
                throw new IOException("not a WAVE file");
            }
            long byteRate = 0;
            while (true)
            {
                string id = new string(reader.ReadChars(4));
                long size = reader.ReadUInt32();
                if (id == "data" && byteRate > 0)
                {
                    return (int)(size * 1000 / byteRate);
                }
                long next = reader.BaseStream.Position + size + (size & 1);
                if (id == "fmt ")
                {
                    reader.ReadBytes(8);
                    byteRate = reader.ReadUInt32();
                }
                reader.BaseStream.Position = next;
            }
        }
    }
}
