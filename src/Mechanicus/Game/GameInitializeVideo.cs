using System.Collections;
using DG.Tweening;
using Mechanicus.Config;
using Mechanicus.Dungeon.Data.Libraries;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

namespace Mechanicus.Game
{
    /// <summary>
    /// Plays the intro clip once and calls the onEnd callback after a one-second fade to black,
    /// whether the clip finished or was skipped.
    /// </summary>
    public class GameInitializeVideo : SerializedMonoBehaviour
    {
        [SerializeField] private GameObject container;
        [SerializeField] private CanvasGroup skip;
        [SerializeField] private VideoPlayer videoPlayer;
        [SerializeField] private VideoClip videoDefault;
        [SerializeField] private VideoClip videoLinux;
        [SerializeField] private Image blackFade;

        private RawImage videoRawImage;

        private System.Action onEnd;

        [ShowInInspector] private bool isStarted;
        private bool clipStopped;

        public void Initialize()
        {
            container.SetActive(false);
            blackFade.color = new Color(0f, 0f, 0f, 0f);
            skip.gameObject.SetActive(false);
            clipStopped = false;

            videoRawImage = videoPlayer.GetComponent<RawImage>();
            videoPlayer.clip = videoDefault;

            AudioSource audioSource = videoPlayer.GetComponent<AudioSource>();
            // Scales the clip's own volume by the master and effect settings, so at master 0.5 and
            // effects 0.8 a clip volume of 1 plays at 0.4.
            audioSource.volume = audioSource.volume * GameConfigSettings.VolumeMaster * GameConfigSettings.VolumeSfx;
            // Begin waits on this flag rather than polling the player, because it is set only when
            // the clip reaches its end.
            videoPlayer.loopPointReached += vp => clipStopped = true;

            // Preparing here lets Begin start playback without a load delay; Begin waits on
            // isPrepared before showing anything.
            videoPlayer.Prepare();
        }

        public IEnumerator Begin(System.Action onEnd)
        {
            this.onEnd = onEnd;
            isStarted = true;
            container.SetActive(true);
            Cursor.visible = false;
            // If the player was destroyed while preparing, the wait ends at once and the coroutine
            // stops without calling onEnd.
            yield return new WaitUntil(() => videoPlayer != null ? videoPlayer.isPrepared : true);

            if (videoPlayer == null) yield break;

            skip.gameObject.SetActive(true);
            skip.alpha = 1f;
            // The texture is bound only after preparation, since the player has no texture to hand
            // over before then.
            videoRawImage.texture = videoPlayer.texture;
            videoRawImage.color = Color.white;
            videoPlayer.Play();

            yield return new WaitUntil(() => clipStopped);
            yield return StartCoroutine(End());
        }

        private void Update()
        {
            // Skip input is read only between Begin and End, so it cannot end the video twice or
            // before it starts.
            if (isStarted == false) return;

            if (Input.GetKeyUp(KeyCode.Escape))
            {
                Skip();
                return;
            }

            Rewired.Player player = ControllerManager.Player;
            if (player == null) return;
            if (player.GetButtonDown(ControllerManager.GetActionId(ControllerManager.ACTION.CANCEL)))
            {
                Skip();
                return;
            }
        }

        private void Skip()
        {
            // Stops Begin so it cannot also reach End when the clip finishes, which would fade
            // twice and call onEnd twice.
            StopAllCoroutines();
            StartCoroutine(End());
        }

        private IEnumerator End()
        {
            isStarted = false;
            // The cursor was hidden in Begin and comes back only for mouse and keyboard users.
            if (ControllerManager.GetControllerType() == ControllerManager.CONTROLLER_TYPE.MOUSE)
                Cursor.visible = true;

            yield return blackFade.DOFade(1f, 1f).WaitForCompletion();

            container.SetActive(false);
            if (onEnd != null) onEnd();
        }
    }
}
