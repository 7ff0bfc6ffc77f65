/*
 * Checks that a HashSet<string> survives a JSON round trip through WelrinorJsonConvert, logging
 * the set before and after, and logging an error with the platform when it does not.
 */
using UnityEngine;
using System.Collections.Generic;
using Welrinor;

public class TestJsonConvert : MonoBehaviour {

    private HashSet<string> data = new HashSet<string>();

    private void Start() {
        Debug.Log("TestJsonConvert: " + data.ToWelrinorString());
        data.Clear();
        data.Add("1");
        data.Add("2");
        data.Add("3");
        // The set ignores repeated adds, so it holds three items; IsOkay demands exactly those
        // three.
        data.Add("1");
        data.Add("3");
        Debug.Log("TestJsonConvert: " + IsOkay(data) + " : Before " + data.ToWelrinorString());
        string json = WelrinorJsonConvert.Serialize(data);
        data = WelrinorJsonConvert.Deserialize<HashSet<string>>(json);
        Debug.Log("TestJsonConvert: " + IsOkay(data) + " : After " + data.ToWelrinorString());
        if(!IsOkay(data)) {
            Debug.LogError("Json convert failed on " + Application.platform);
            Debug.LogError(IsOkay(data) + " : After " + data.ToWelrinorString());
        }
    }

    private bool IsOkay(HashSet<string> val) {
        return val.Contains("1") && val.Contains("2") && val.Contains("3") && val.Count == 3;
    }

}
