/*
 * Shows a list of messages one at a time, revealing each one by tweening how many of its
 * characters are visible. The caller passes its message index by reference and is told whether the
 * last message is showing. Initialize must run before UpdateText.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Tutorial {
    [System.Serializable]
    class AnimatedText {
        [SerializeField] WelrinorText welrinorText;
        [SerializeField] LayoutElement textContainer;
        [SerializeField] GameObject tapObj;
        GameObject callingObj;
        /// <summary>
        /// Set while a reveal tween runs and cleared when the tween completes or is cancelled, so a
        /// tap during typing completes the text instead of advancing.
        /// </summary>
        int? tweenId = null;

        string[] txtArray;

        public void Initialize(string[] textArray, GameObject callingObj) {
            txtArray = textArray;
            this.callingObj = callingObj;
            tweenId = null;

            if(txtArray.Length == 1) {
                textContainer.preferredHeight = 280;
                textContainer.preferredWidth = 820;
            }
        }

        /// <summary>
        /// An index already at the last message returns true unchanged. With an empty array and an
        /// index of -1, this happens at once.
        /// </summary>
        public bool UpdateText(ref int txtIndex) {
            if(txtIndex == txtArray.Length - 1) {
                return true;
            }

            if(tweenId != null) {
                LeanTween.cancel(tweenId.Value);
                tweenId = null;
                welrinorText.Set(txtArray[txtIndex]);
                tapObj.SetActive(true);
            } else {
                txtIndex++;

                tapObj.SetActive(false);
                if(txtIndex < txtArray.Length - 1) {
                    var txt = txtArray[txtIndex];
                    welrinorText.Set(string.Empty);
                    // The duration grows by 0.1 s per character, up to 2 s. For example, 8
                    // characters take 1.3 s and 30 characters take 2 s.
                    TweenLength(txt, txt.Length, 0.5f + Mathf.Min(1.5f, txt.Length / 10.0f));
                }else {
                    // The last message skips the reveal and gets the same fixed size used for a
                    // single message.
                    welrinorText.Set(string.Empty);
                    
                    textContainer.preferredHeight = 280;
                    textContainer.preferredWidth = 820;
                    welrinorText.Set(txtArray[txtIndex]);
                }
            }

            return txtIndex == txtArray.Length - 1;
        }

        void TweenLength(string value, int to, float time) {
            var length = welrinorText.Get().Length;
            tweenId = LeanTween.value(callingObj, (float len) => {
                int l = (int)len;
                if(l > 0 && l <= value.Length) {
                    welrinorText.Set(value.Substring(0, l));
                }
            }, length, to, time).setOnComplete(() => {
                tapObj.SetActive(true);
                tweenId = null;
            }).id;
        }
    }
}
