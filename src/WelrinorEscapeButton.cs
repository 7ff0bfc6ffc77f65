using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The device's back (Escape) key clicks the button on its object while this is enabled.
/// </summary>
[RequireComponent(typeof(Button))]
public class WelrinorEscapeButton : MonoBehaviour
{
	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
			GetComponent<Button>().onClick.Invoke();
	}
}
