using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.Networking;

public class A_EpicControl : MonoBehaviour
{
    /// <summary>
    /// Parse/setup params passed to launcher on
    /// "The launcher will launch your game with <parameter>=<value>"
    /// using command line arguments (in the format param=value) and
    /// store them in a dictionary for quick lookup.
    /// </summary>
    /// <returns>The parsed command line args/params as a Dictionary of param=value.</returns>
    private Dictionary<string, string> GetCommandLine()
    {
        var commandline = new Dictionary<string, string>();
        Debug.Log(">_ GetCommandLine()");
        // Keys are lowercased and values trimmed, so "Mode= Fast" gives key "mode" and value
        // "Fast". An argument such as "a=b=c" splits into 3 parts and is skipped. A repeated key
        // keeps the last value.
        var arguments = Environment.GetCommandLineArgs();
        foreach (var arg in arguments)
        {
            Debug.Log("  raw: " + arg);

            if (arg.Contains("="))
            {
                var splitString = arg.Split('=');
                if (splitString.Length == 2)
                {
                    var key = splitString[0].ToLower();
                    var value = splitString[1].Trim();
                    Debug.Log("  add - key: " + key + ", val: " + value);

                    commandline[key] = value;
                }
            }
        }

        return commandline;
    }
}
