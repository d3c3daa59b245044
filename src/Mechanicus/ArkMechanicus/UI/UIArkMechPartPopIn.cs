/*
 * Animates a UI part into view with DOTween. Display starts two coroutines that run side by side.
 * ScaleIn opens the border first in width and then in height, fades the background in, and only
 * then shows the content, about 0.75 s in all. PopIn, for LEFT or RIGHT, offsets and tilts the
 * panel, waits 0.5 s plus one frame, and eases it back to zero. OnDisable stops whichever
 * coroutines Display started, and Hide switches off the background, border and content at once.
 */
using DG.Tweening;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

namespace Mechanicus.ArkMechanicus.UI {
    public class UIArkMechPartPopIn : UIArkMechPart {

        public enum DIRECTION {
            NONE,
            LEFT,
            RIGHT,
        }

        public DIRECTION direction;
        public Image imgBG;
        public Image imgBorder;
        /// <summary>
        /// Fetched in Display just before PopIn starts, so PopIn always has it.
        /// </summary>
        private RectTransform rectTransform;

        private Coroutine scaleIn;
        private Coroutine popIn;

        private void OnDisable() {
            if (scaleIn != null) {
                StopCoroutine(scaleIn);
            }
            if (popIn != null) {
                StopCoroutine(popIn);
            }
        }

        public override void Display() {
            rectTransform = GetComponent<RectTransform>();
            scaleIn = StartCoroutine(ScaleIn());
            popIn = StartCoroutine(PopIn());
        }

        public override void Hide() {
            imgBG.gameObject.SetActive(false);
            imgBorder.gameObject.SetActive(false);
            rtrContent.gameObject.SetActive(false);
        }

        private IEnumerator ScaleIn() {
            rtrContent.gameObject.SetActive(false);
            imgBG.gameObject.SetActive(true);
            // Alpha multiplied by 0 gives fully transparent white, which is the start of the fade
            // further down.
            imgBG.color = Color.white * new Vector4(1f, 1f, 1f, 0f);
            imgBorder.gameObject.SetActive(true);
            // The border starts as a sliver 0 wide and 0.1 tall. X grows to 1 first, then Y.
            imgBorder.rectTransform.localScale = new Vector3(0f, 0.1f, 1f);
            imgBorder.rectTransform.DOScaleX(1.0f, 0.25f);
            // Each wait matches its tween's 0.25 s duration, so the steps run in order: width,
            // height, fade, then content.
            yield return new WaitForSeconds(0.25f);
            imgBorder.rectTransform.DOScaleY(1.0f, 0.25f);
            yield return new WaitForSeconds(0.25f);
            imgBG.DOColor(Color.white, 0.25f);
            yield return new WaitForSeconds(0.25f);
            rtrContent.gameObject.SetActive(true);
        }

        private IEnumerator PopIn() {
            // With NONE the position and rotation are left alone, so only the scale-in runs.
            if(direction == DIRECTION.NONE) {
                yield break;
            }
            if (direction == DIRECTION.RIGHT) {
                rectTransform.anchoredPosition = new Vector2(100f, 0f);
                rectTransform.eulerAngles = new Vector3(0f, 30f, 0f);
            }
            if (direction == DIRECTION.LEFT) {
                rectTransform.anchoredPosition = new Vector2(-100f, 0f);
                rectTransform.eulerAngles = new Vector3(0f, -30f, 0f);
            }
            // The wait covers the border's width and height steps (2 × 0.25 s), and yield return 0
            // adds one more frame.
            yield return new WaitForSeconds(0.5f);
            yield return 0;
            // Both tweens last 0.5 s with OutSine. For example, RIGHT goes from x = 100 with 30°
            // yaw back to position zero and no rotation.
            rectTransform.DOLocalMove(Vector3.zero, 0.5f).SetEase(Ease.OutSine);
            rectTransform.DORotate(Vector3.zero, 0.5f).SetEase(Ease.OutSine);
        }
    }
}
