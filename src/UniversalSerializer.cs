/*
 * Serializes objects to XML text or binary bytes, in memory or through files, deep-copies objects
 * by a binary round trip, and decodes JPEG bytes into Unity textures. Each file variant only
 * chains an in-memory method with one of the file helpers, so the web player check applies to all
 * of them. The JPEG decoder is held in one static field, created on first use and reused by later
 * calls.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;


public static class UniversalSerializer
{
    /// <summary>
    /// Created lazily by JpegToTexture and shared by every later call, so each decode replaces the
    /// previous image held in it.
    /// </summary>
    static KeyJ.NanoJPEG nanojpeg;

    public static string DumpXML<T> (T data) where T : class
    {
        XmlSerializer xml = new XmlSerializer(typeof(T));
        using (StringWriter writer = new StringWriter())
        {
            xml.Serialize(writer, data);
            return writer.ToString();
        }
    }
    public static void DumpXMLFile<T>(string path, T data) where T : class
    {
        WriteAllText(path, DumpXML<T>(data));
    }

    public static byte[] DumpBin<T>(T data) where T : class
    {
        BinaryFormatter bf = new BinaryFormatter();
        using (MemoryStream ms = new MemoryStream())
        {
            bf.Serialize(ms, data);
            return ms.GetBuffer();
        }
    }
    public static void DumpBinFile<T>(string path, T data) where T : class
    {
        WriteAllBytes(path, DumpBin<T>(data));
    }
    
    
    
    public static T LoadBin<T>(byte[] data) where T : class
    {
        BinaryFormatter bf = new BinaryFormatter();
        using (MemoryStream ms = new MemoryStream(data))
        {
            // The as cast gives null instead of throwing when the stored object is not a T.
            return bf.Deserialize(ms) as T;
        }
    }
    public static T LoadBinFile<T>(string path) where T : class
    {
        return LoadBin<T>(ReadAllBytes(path));
    }
    
    public static T LoadXML<T> (string content) where T : class
    {
        XmlSerializer xml = new XmlSerializer(typeof(T));
        using (StringReader reader = new StringReader(content))
        {
            return xml.Deserialize(reader) as T;
        }
    }
    
    public static T LoadXMLFile<T> (string path) where T : class
    {
        return LoadXML<T>(ReadAllText(path));
    }
    
    public static T Clone<T>(T source)
    {
        // Checks the Serializable flag of the static type T before doing anything else, so a null
        // source of a non-serializable type still throws.
        if (!typeof(T).IsSerializable)
        {
            throw new ArgumentException("The type must be serializable.", "source");
        }

        // Don't serialize a null object, simply return the default for that object
        if (object.ReferenceEquals(source, null))
        {
            return default(T);
        }

        IFormatter formatter = new BinaryFormatter();
        Stream stream = new MemoryStream();
        using (stream)
        {
            formatter.Serialize(stream, source);
            // Rewinds the stream to the start, because after Serialize the position sits at the
            // end and Deserialize would find nothing to read.
            stream.Seek(0, SeekOrigin.Begin);
            return (T)formatter.Deserialize(stream);
        }
    }
    
    
    
    
    /// <summary>
    /// The four file helpers go through System.IO.File; the web player has no file system, so there
    /// they throw.
    /// </summary>
    public static byte[] ReadAllBytes(string path)
    {
        if (Application.isWebPlayer)
            throw new InvalidOperationException("Who dares to ReadAllBytes in a webplayer!? Unacceptable!");
        return File.ReadAllBytes(path);
    }
    public static void WriteAllBytes(string path, byte[] data)
    {
        if (Application.isWebPlayer)
            throw new InvalidOperationException("Who dares to WriteAllBytes in a webplayer!? Unacceptable!");
        File.WriteAllBytes(path, data);
    }
    
    public static string ReadAllText(string path)
    {
        if (Application.isWebPlayer)
            throw new InvalidOperationException("Who dares to ReadAllText in a webplayer!? Unacceptable!");
        return File.ReadAllText(path);
    }
    public static void WriteAllText(string path, string data)
    {
        if (Application.isWebPlayer)
            throw new InvalidOperationException("Who dares to WriteAllText in a webplayer!? Unacceptable!");
        File.WriteAllText(path, data);
    }

    public static Texture2D JpegToTexture(byte[] jpegdata)
    {
        if (nanojpeg == null)
            nanojpeg = new KeyJ.NanoJPEG();

        KeyJ.nj_result_t result = nanojpeg.njDecode(jpegdata);
        
        // Any decoder result other than OK gives null, so callers must check for a missing
        // texture.
        if (result != KeyJ.nj_result_t.NJ_OK)
            return null;

        int width = nanojpeg.njGetWidth();
        int height = nanojpeg.njGetHeight();
        // The image holds 3 bytes per pixel, red, green and blue, in rows starting from the top.
        var bitmap = nanojpeg.njGetImage();

        var size = width * height;
        var pixels = new Color[size];
        for (int x = 0; x < width; x++)
            for (int y = 0; y < height; y++)
            {
                var source_pos = y * width + x;
                // Flips rows, because SetPixels fills the texture from the bottom row up; with
                // width 4 and height 3, source pixel x 1, y 0 (index 1) lands at index (3 - 0 - 1)
                // * 4 + 1 = 9.
                var target_pos = (height - y - 1) * width + x;
                // Alpha is fixed at 255, so every pixel is opaque; the Color32 is converted to a
                // Color on assignment.
                pixels[target_pos] = new Color32(bitmap[source_pos*3],bitmap[source_pos*3+1],bitmap[source_pos*3+2], 255);
            }
            

        
        Texture2D texture = new Texture2D(width, height);
        texture.SetPixels(pixels);
        texture.Apply();
        return texture;
    }
    
    public static Texture2D Base64JpegToTexture(string data)
    {
        // Convert.FromBase64String throws FormatException on text that is not valid base64.
        return JpegToTexture(Convert.FromBase64String(data));
    }
}
