/*
 * Static helpers for opening URLs, naming types and delegate methods, turning camel case into
 * sentence case, wrapping integers, reading key=value arguments for each platform, interpolating,
 * formatting numbers and times, adding XML elements and parsing enums. The helpers share no state,
 * and all members are static even though the class derives from ScriptableObject.
 */
using UnityEngine;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System;
using System.Security;                                           
using System.ComponentModel.Design;
using System.Xml;
using System.Xml.Serialization;

public class Utils : ScriptableObject
{
    public static void GotoUrl(string url, string newWindow= "_blank")
    {
        // The url and target go to the page as arguments, not as script source.
        if (Application.isWebPlayer)
            Application.ExternalCall("window.open", url, newWindow);
        else
            Application.OpenURL(url);
    }
    public static void GotoGlobalUrl(string url, string newWindow="_blank")
    {
        var fullUrl = url;

        if (!fullUrl.Contains("://"))
            fullUrl = "http://" + fullUrl;

        GotoUrl(fullUrl, newWindow);
    }
    
    public static string TypeName<T> (T obj)
    {
        // Uses the static type T, so an object passed as its base type reports the base name,
        // while the object overload below reports the runtime type.
        return typeof(T).Name;
    }

    public static string TypeName (object obj)
    {
        if (obj != null)
            return obj.GetType().Name;
        else
            return null;
    }
    
    public static string ActionName(System.Action act)
    {
        // Returns the name of the method behind the delegate; View passes this name to Invoke and
        // CancelInvoke.
        return act.Method.Name;
    }



    public static string ToSentenceCase(string str)
    {
        if (str == null)
            return "[null]";

        // Splits each lowercase-then-uppercase pair with a space and lowercases the capital, so
        // showAtStart becomes show at start; a leading capital stays.
        return Regex.Replace(str, "[a-z][A-Z]", 
            delegate (Match m) { return m.Value[0] + " " +char.ToLower(m.Value[1]); } 
        );
    }

    /// <summary>
    /// Adds inc, then shifts by the span to - from until the value lies within from..to, both ends
    /// included; for example 9 + 3 with from 0 and to 10 gives 12, which becomes 2.
    /// </summary>
    public static int Wrap(int value, int inc, int from, int to)
    {
        value += inc;
        while (value > to)
            value -= to - from;
        while (value < from)
            value += to - from;
        return value;
    }

    public static Dictionary<string, string> GetCommandlineArgs(string editorCommandline = "")
    {
        var result = new Dictionary<string, string>();
        
        if (Application.isEditor)
        {
            // In the editor the given string is split on spaces; --Level=3 becomes key level with
            // value 3, and a later duplicate key overwrites an earlier one.
            foreach (string arg in editorCommandline.Split(' '))
            {
                if (!arg.Contains("="))
                    continue;
                
                string[] entry = arg.Split('=');
                
                // Only the text between the first and second equals sign is kept, so a=b=c gives
                // b.
                result[entry[0].ToLower().TrimStart('-')] = entry[1];
            }
        }
        else if (Application.isWebPlayer)
        {
            // In the web player, pairs are read from the part of the source URL after the first
            // question mark and are separated by commas or ampersands.
            var srcValue = Application.srcValue.Split('?');
            
            if (srcValue.Length >= 2)
            {
                foreach (string arg in srcValue[1].Split(',','&'))
                {
                    var entry = arg.Split('=');
                    
                    // Skips any piece without exactly one equals sign, which the other two
                    // branches do not check.
                    if (entry.Length != 2)
                        continue;
                    
                    result[entry[0].ToLower().TrimStart('-')] = entry[1];
                }
            }
        }
        else
        {
            // A standalone build parses the process arguments by the same rules as the editor
            // branch.
            foreach (string arg in System.Environment.GetCommandLineArgs())
            {
                if (!arg.Contains("="))
                    continue;

                string[] entry = arg.Split('=');

                result[entry[0].ToLower().TrimStart('-')] = entry[1];
            }
        }
        
        return result;
    }
    
    public static Vector3 OuterLerp(Vector3 a, Vector3 b, float value)
    {
        // The value is not clamped, so it extrapolates outside 0..1; a 0, b 10 and value 1.5 give
        // 15.
        return a * (1f - value) + b * value;
    }
    
    public static float OuterLerp(float a, float b, float value)
    {
        return a * (1f - value) + b * value;
    }
    
	public static UnityEngine.Object Instantiate(UnityEngine.Object original, Vector3 position)
    {
        return UnityEngine.Object.Instantiate(original, position, Quaternion.identity);
    }
	
    public static string CompactString(float value)
    {
        // Rounds to three decimals, so 1.23456 becomes 1.235, using the current culture's number
        // format.
        return string.Format("{0:f3}", value);
    }
	
	public static string SecondsToTime(float seconds)
    {
        TimeSpan t = TimeSpan.FromSeconds(seconds);
        // Days are dropped, because only the hours part of the TimeSpan is shown; 90061 seconds is
        // 1 day 1 hour 1 minute 1 second and prints 01h:01m:01s:000ms.
        return string.Format("{0:D2}h:{1:D2}m:{2:D2}s:{3:D3}ms",t.Hours,t.Minutes,t.Seconds,t.Milliseconds);
    }
	
	public static bool inside(float value, float min, float max)
    {
        // Both bounds are excluded, so a value equal to min or max gives false.
        return value > min && value < max;
    }
	
	public static void AddXmlElement(XmlDocument doc, XmlNode parent, string el, string val)
    {
        var e = doc.CreateElement(el);
		var c = doc.CreateTextNode(val);
		e.AppendChild(c);
		parent.AppendChild(e);
    }
	public static void AddXmlElement(XmlDocument doc, XmlNode parent, string el)
    {
        var e = doc.CreateElement(el);
		parent.AppendChild(e);
    }

	public static void AddXmlElement(XmlDocument doc, XmlNode parent, string el, string val, string cls)
    {
        var e = doc.CreateElement(el);
		var c = doc.CreateTextNode(val);
		e.SetAttribute("class",cls);
		e.AppendChild(c);
		parent.AppendChild(e);
    }
	
	public static T ParseEnum<T>(string name)
    {
        T result;
        
        try
        {
            // Matching ignores case; a failure logs the error and returns default(T) instead of
            // throwing.
            result = (T) Enum.Parse(typeof(T), name, true);
		}
        catch (Exception e)
        {
            result = default(T);
			Debug.LogError(name + " is not a member of the " + result.GetType() + " enumeration! \n Used default vale. \n " + e.Message);
        }
        return result;
	}
    
}
