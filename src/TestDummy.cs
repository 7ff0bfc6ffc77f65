/*
 * Logs the app's three storage paths, then opens the rate dialog after one second and again every
 * five seconds, since ShowRate re-invokes itself.
 */
using UnityEngine;
using System.Security.Cryptography;
using Welrinor;

public class TestDummy : MonoBehaviour {

	void Start () {
        Debug.Log("persistentDataPath= " + Application.persistentDataPath);
        Debug.Log("temporaryCachePath= " + Application.temporaryCachePath);
        Debug.Log("dataPath= " + Application.dataPath);
        Invoke("ShowRate", 1);
    }
    void ShowRate() {
        WelrinorSingletonSafe<RateDialog>.Instance.Prompt();
        Invoke("ShowRate",5);
    }

}
