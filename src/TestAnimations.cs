/*
 * Plays the state named by Anim on every child Animator, inactive ones included, whenever Anim
 * changes; preAnim starts null, so the first Update plays Normal.
 */
using UnityEngine;

public class TestAnimations : MonoBehaviour {

	private Animator[] anims;

    public enum AnimationNames {
        Normal,
        Walk,
        Throw,
        Win,
        Lose,
        Death
    }

    public AnimationNames Anim;
	private string preAnim;

	private void Start () {
		anims = GetComponentsInChildren<Animator>(true);
	}
	
	private void Update () {
		if(Anim.ToString() != preAnim) {
			preAnim = Anim.ToString();
			foreach(Animator anim in anims) {
                anim.Play(preAnim);
			}
		}
	}
}
