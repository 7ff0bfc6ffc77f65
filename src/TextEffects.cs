/*
 * Plays the combo, win and lose text effects. Combo shows the count and a random localized praise
 * with a random glow material, then hides after a delay, at most once per 12 seconds. Win first
 * cancels a pending combo hide so the two effects don't overlap, then runs show, animate and close
 * in order before its callback. GameOver shows the lose effect for two seconds. All delayed calls
 * are tied to this object and are cancelled on destroy.
 */
#pragma warning disable 0649
using TMPro;
using UnityEngine;
using Random = UnityEngine.Random;
using Google2u;
using System;
using Welrinor;

public class TextEffects : MonoBehaviour 
{
    public TextMeshProUGUI comboText;
    public TextMeshProUGUI comboCountText;

    [SerializeField] GameObject winUIEffect;
    [SerializeField] GameObject loseUIEffect;
    [SerializeField] GameObject comboEffect;

    [SerializeField] Material[] comboMaterials;
    [SerializeField] Material[] unicodeComboMaterials;

    [SerializeField] int? comboOffTween;
    float prevSpeed;

    DateTime lastCombo = DateTime.MinValue;

    public void Combo(int counter) 
    {
        // lastCombo starts at DateTime.MinValue, so the first combo always shows. A call 5 seconds
        // after the last shown combo is ignored.
        if (DateTime.Now.Subtract(lastCombo).TotalSeconds > 12.0)
        {
            comboCountText.text = counter.ToString();
            comboText.text = TextStrings.Get(
                Welrinor.WelrinorRandom.pickRandom(Localization.rowIds.ID_GOOD,
                Localization.rowIds.ID_CUTE,
                Localization.rowIds.ID_WONDERFUL,
                Localization.rowIds.ID_GREAT,
                Localization.rowIds.ID_AWESOME,
                Localization.rowIds.ID_LOVABLE
            ));
            lastCombo = DateTime.Now;
            // The same index also picks from unicodeComboMaterials, so that array needs at least
            // as many entries as comboMaterials.
            int materialIndex = Random.Range(0, comboMaterials.Length);
            comboText.fontSharedMaterial = TextStrings.IsRTL || WelrinorSingleton<TextStrings>.Instance.IsUnicode ? unicodeComboMaterials[materialIndex]: comboMaterials[materialIndex];

            //Update padding to make sure the glow is seen around the text.
            comboText.UpdateMeshPadding();
            comboEffect.gameObject.SetActive(true);
            // The tween id is kept so Win can cancel this hide. Estimated time keeps the 2.8
            // second delay independent of the time scale.
            comboOffTween = LeanTween.delayedCall(this.gameObject, 2.8f, () => 
            {
                var tweenMeNonUI = comboEffect.GetComponent<TweenMeNonUI>();
                tweenMeNonUI.CloseDisable();
            }).setUseEstimatedTime(true).id;
        }
    }

    public void GameOver(Action onCompletion = null)
    {
        loseUIEffect.SetActive(true);

        LeanTween.delayedCall(this.gameObject, 2.0f, () =>
        {
            loseUIEffect.SetActive(false);
            if (onCompletion != null)
            {
                onCompletion();
            }
        });
    }

    public void Win(Action onCompletion = null)
    {
        if (comboEffect.activeSelf)
        {
            if (comboOffTween.HasValue)
            {
                // When a hide is pending, the combo effect is hidden at once rather than closing
                // during the win effect.
                LeanTween.cancel(comboOffTween.Value);
                comboOffTween = null;
                comboEffect.SetActive(false);
            }
        }
        
        winUIEffect.SetActive(true);
        var tweenMeNonUI = winUIEffect.gameObject.GetComponentInChildren<TweenMeNonUI>();
        tweenMeNonUI.Show(() =>
        {
            winUIEffect.gameObject.GetComponentInChildren<Animator>().enabled = true;
            // The animator runs for 2.75 seconds after the show tween completes and is stopped
            // before the close tween starts.
            LeanTween.delayedCall(this.gameObject, 2.75f, () =>
            {
                winUIEffect.gameObject.GetComponentInChildren<Animator>().enabled = false;
                tweenMeNonUI.Close(() =>
                {
                    winUIEffect.SetActive(false);
                    if (onCompletion != null)
                    {
                        onCompletion();
                    }
                });
            });
        });
    }


    void OnDestroy()
    {
        // Cancels pending delayed calls so their callbacks don't touch this object after it is
        // destroyed.
        LeanTween.cancel(gameObject);
    }
}
