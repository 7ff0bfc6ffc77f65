/*
 * Empty MonoBehaviour with no fields or methods, so it does nothing.
 */
using Newtonsoft.Json;
using UnityEngine;

public class EditoVerifyBirdCounting : MonoBehaviour {

}
