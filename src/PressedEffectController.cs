/*
 * Gives a Selectable a pressed sprite and hides a set of objects while the pointer is held on it.
 * Start switches the transition to sprite swap and adds an EventTrigger whose pointer down entry
 * hides the objects and whose pointer up and click entries show them again.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PressedEffectController : MonoBehaviour
{
    [Header("All the objects that gonna disable when pressed")]
    [SerializeField] List<GameObject> disableObjects;

    [SerializeField] Sprite normalSprite;
    [SerializeField] Sprite pressedSprite;

    [SerializeField] Selectable selectable;

    void Start () {
		// Without a Selectable nothing is set up: no sprites and no pointer entries, so the
		// objects never hide.
		if (selectable == null)
        {
            Debug.Log("Error not able to intract with it");
            return;
        }
        
        // Sprite swap must be the transition for the sprite state below to take effect; disabled
        // and highlighted reuse the normal sprite, so only pressing changes the look.
        selectable.transition = Selectable.Transition.SpriteSwap;
        SpriteState state = new SpriteState();
        state.disabledSprite = normalSprite;
        state.pressedSprite = pressedSprite;
        state.highlightedSprite = normalSprite;
        selectable.spriteState = state;

        // A new EventTrigger is added to this object to hold the three pointer entries below.
        EventTrigger trigger = gameObject.AddComponent<EventTrigger>();
        EventTrigger.Entry entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerClick;
        // EventTrigger passes BaseEventData, which is cast here to the pointer data the handlers
        // take.
        entry.callback.AddListener((data) => { OnPointerClickDelegate((PointerEventData)data); });
        trigger.triggers.Add(entry);

        entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerDown;
        entry.callback.AddListener((data) => { OnPointerDownDelegate((PointerEventData)data); });
        trigger.triggers.Add(entry);

        entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerUp;
        entry.callback.AddListener((data) => { OnPointerUpDelegate((PointerEventData)data); });
        trigger.triggers.Add(entry);
    }

    /// <summary>
    /// Click comes after pointer up, so it leaves the objects shown as the release did.
    /// </summary>
    void OnPointerClickDelegate(PointerEventData data)
    {
        disableObjects.ForEach(x => x.SetActive(true));
    }
    void OnPointerDownDelegate(PointerEventData data)
    {
        // Pressing hides every listed object.
        disableObjects.ForEach(x => x.SetActive(false));
    }
    void OnPointerEnterDelegate(PointerEventData data)
    {
        disableObjects.ForEach(x => x.SetActive(false));
    }
    void OnPointerUpDelegate(PointerEventData data)
    {
        // Releasing shows them again, wherever the pointer is.
        disableObjects.ForEach(x => x.SetActive(true));
    }
    void OnPointerExitDelegate(PointerEventData data)
    {
        disableObjects.ForEach(x => x.SetActive(true));
    }

}
