/*
 * Invokes each non-null UnityEvent in eventList, in array order, every time the component is
 * enabled.
 */
using UnityEngine;
using UnityEngine.Events;

public class CallUnityActions : MonoBehaviour
{
	public UnityEvent[] eventList;

	private void OnEnable()
	{
		if(this != null && eventList != null)
		{
			foreach(UnityEvent unityEvent in eventList)
			{
				if(unityEvent != null)
				{
					unityEvent.Invoke();
				}
			}
		}
	}
}
