/*
 * Shows its GameObject only while the selected tab equals me, through a TweenMe on it if present,
 * or else by toggling its active state.
 */
using UnityEngine;
using UnityEngine.UI;

public class TabVisibilityItem : MonoBehaviour {

	public TabManager.TabType me;

	public void TabValueChanged(TabManager.TabType selectedType) {
		TweenMe tween = GetComponent<TweenMe>();
		if(tween != null) {
			if(IsItMe(selectedType)) {
				tween.Show();
			} else {
				// Deactivation waits for the close tween to finish; the null check skips it if the
				// object was destroyed in the meantime.
				tween.Close(()=> {
					if(this != null)
						gameObject.SetActive(false); 
				});
			}
		} else {
			gameObject.SetActive(IsItMe(selectedType));
		}
	}

	private bool IsItMe(TabManager.TabType selectedType) {
		return (selectedType == me);
	}

}
