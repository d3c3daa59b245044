/*
 * Shows a pick-one list of unlocked canticles as a fanned stack of cards and reports the chosen
 * one through a callback. Show builds one card for each canticle not in the caller's filter,
 * pushes the canticle-selection context layer, fades the background in and animates the cards into
 * place. Close removes that layer and fades the background out. While the layer is active and the
 * mouse controller is in use, Update moves the centred index with keys or the scroll wheel, and
 * Refresh re-animates every card around that index. LateUpdate restacks the cards each frame so
 * nearer ones draw on top, and Preview and UnPreview manage a separate card shown above a
 * deployment slot.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ZenveVik.AssetLibrary;
using ZenveVik.GameSystems.Contexts;
using DG.Tweening;
using Mechanicus.Config.I2Localization;
using Mechanicus.Contexts;
using Mechanicus.Data.Canticles;
using Mechanicus.Data.Libraries;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Saves;
using Mechanicus.UI;
using Sirenix.OdinInspector;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Mechanicus.ArkMechanicus.UI
{
    public class UIArkMechDeployCanticleSelectionWindow : MonoBehaviour
    {
        /// <summary>
        /// Show sets this and Close clears it, so a selection only reaches the callback passed to
        /// the latest Show.
        /// </summary>
        public event Action<Canticle> OnCanticleSelected = null;

        public Image imgBG = null;
        public GameObject goContainer = null;
        public GameObject containerCanticles = null;
        public UICanticleCard canticleCardPrefab = null;
        public TextMeshProUGUI noCanticleAvailable;

        private List<Canticle> canticles = new List<Canticle>();
        private List<UICanticleCard> canticleCards = new List<UICanticleCard>();

        private UICanticleCard canticleCardPreview = null;
        /// <summary>
        /// Index in canticles of the card drawn at the centre. Show starts it at the last entry,
        /// which gives -1 when the list is empty.
        /// </summary>
        public int currentI = 0;
        /// <summary>
        /// Spacing between neighbouring cards. Show recomputes x from the share of canticles
        /// unlocked while z stays 64, and Refresh multiplies this by each card's distance from
        /// currentI.
        /// </summary>
        private Vector3 cardOffset = new Vector3(96, 0, 64);
        private float alphaOffset = 0.25f;

        [SerializeField, DrawWithUnity]
        [FMODUnity.EventRef]
        private string openEvent = null;

        void Awake()
        {
            // Starting at zero alpha lets the first DOFade in Show rise from fully transparent.
            imgBG.gameObject.SetActive(false);
            imgBG.color = Vector4.zero;
            goContainer.SetActive(false);
        }

        private GameObject gamepadObjectToSelect = null;

        public void Show(List<Canticle> filter, Action<Canticle> onCanticleSelected = null)
        {
            GameContextSystem.AddLayer(GameContext<GameContextArkMissionDeploymentSelectCanticle>.Instance);
            gameObject.SafePlayOneShot(openEvent);

            goContainer.gameObject.SetActive(value: true);
            imgBG.gameObject.SetActive(value: true);
            // Killing the running tween stops a pending fade-out from Close, whose OnComplete
            // would otherwise deactivate the background after the window reopens.
            imgBG.DOKill();
            imgBG.DOFade(0.95f, 0.5f);
            ResetCanticles();
            gamepadObjectToSelect = null;
            // filter must not be null, since Contains is called on it for each unlocked canticle.
            canticles = SaveManager.Get()
                .dataArk.GetUnlockedCanticles()
                .FindAll((Canticle c) => !filter.Contains(c));
            currentI = canticles.Count - 1;
            float canticleMax = AssetLibrary.Get<MechanicusLibrary>().canticleConfig.GetAllCanticles().Count;
            // Mathf.Lerp clamps its factor to 0..1, so x runs from 48 to 192. For example, 5 of 10
            // canticles gives 48 + 0.5 × 144 = 120.
            cardOffset = new Vector3(Mathf.Lerp(48, 192, canticles.Count / canticleMax), 0, cardOffset.z);

            foreach (Canticle canticle in canticles)
            {
                UICanticleCard canticleCard = Object.Instantiate(canticleCardPrefab, containerCanticles.transform);
                canticleCard.transform.localPosition = Vector3.zero;
                canticleCard.transform.localScale = Vector3.one;
                canticleCard.transform.localEulerAngles = Vector3.zero;
                // The first card created becomes the gamepad's initial selection.
                if (gamepadObjectToSelect == null)
                    gamepadObjectToSelect = canticleCard.gameObject;

                canticleCards.Add(canticleCard);
                canticleCard.Initialize(canticle);
                canticleCard.onClick = Select;
                RectTransform fip = canticleCard.GetComponent<RectTransform>();
                // Each card starts far back at z 500, so the Refresh below animates it forward
                // into its slot.
                fip.anchoredPosition3D = new Vector3(0, 0, 500);

            }

            if (canticles.Count <= 0)
            {
                noCanticleAvailable.gameObject.SetActive(true);
            }
            else
            {
                noCanticleAvailable.gameObject.SetActive(false);
            }

            // The 0.25-second duration applies only to this entry animation; later moves use the
            // 0.1 default.
            Refresh(0.25f);
            OnCanticleSelected = onCanticleSelected;
            StartCoroutine(CrtSelectObject());
        }

        IEnumerator CrtSelectObject()
        {
            // Waits one frame before giving the gamepad selection to the first card. Close stops
            // this coroutine, so closing within that frame drops the selection.
            yield return 0;
            ControllerManager.SetSelectedObject(gamepadObjectToSelect);
        }

        public void Close()
        {
            GameContextSystem.RemoveLayer(GameContext<GameContextArkMissionDeploymentSelectCanticle>.Instance);
            StopAllCoroutines();

            imgBG.DOKill();
            imgBG.DOFade(0, 0.5f).OnComplete(delegate
            {
                imgBG.gameObject.SetActive(value: false);
            });
            goContainer.gameObject.SetActive(value: false);

            OnCanticleSelected = null;
        }

        public void SelectCurrentCard()
        {
            if (canticles == null || canticles.Count <= 0) return;
            // Rejects an index outside the list, so the modulo below always returns currentI
            // itself.
            if (currentI < 0 || currentI >= canticles?.Count) return;
            int index = currentI % canticles.Count;
            var cantile = canticles[index];
            Select(cantile);
        }

        public void Select(Canticle canticle)
        {
            gameObject.SafePlayOneShot("event:/UI/M_UI_validation_Choix_Cantiques");
            // The callback runs before Close because Close clears OnCanticleSelected.
            OnCanticleSelected?.Invoke(canticle);
            Close();
        }

        private void Update()
        {
            if (!GameContextSystem.HasContext(GameContext<GameContextArkMissionDeploymentSelectCanticle>.Instance)) return;
            // Keyboard and wheel browsing apply only while the mouse controller type is active.
            if (ControllerManager.GetControllerType() != ControllerManager.CONTROLLER_TYPE.MOUSE) return;
            // On AZERTY layouts Q sits where A is on QWERTY, so both keys move left.
            if (ApplicationExtensions.IsAzerty())
            {
                if (Input.GetKeyDown(KeyCode.Q)) Select(currentI - 1);
                if (Input.GetKeyDown(KeyCode.D)) Select(currentI + 1);
            }
            else
            {
                if (Input.GetKeyDown(KeyCode.A)) Select(currentI - 1);
                if (Input.GetKeyDown(KeyCode.D)) Select(currentI + 1);
            }
            Vector2 scrollDelta = Input.mouseScrollDelta;
            if (Math.Abs(scrollDelta.y) > 0)
            {
                // Scrolling down moves to the next index and scrolling up to the previous one.
                Select((Input.mouseScrollDelta.y < 0) ? (currentI + 1) : (currentI - 1));
            }
        }

        public void Prev()
        {
            Select(currentI + 1);
        }

        public void Next()
        {
            Select(currentI - 1);
        }

        /// <summary>
        /// Takes a target index, not a step. Values outside 0..Count-1 are ignored, so browsing
        /// stops at either end without wrapping.
        /// </summary>
        private void Select(int delta)
        {
            if (delta < 0 || delta >= canticles.Count)
                return;

            currentI = delta;
            gameObject.SafePlayOneShot("event:/UI/M_UI_Rollover_Cantiques");
            Refresh();
        }

        private void LateUpdate()
        {
            // Sorting by descending z puts the farthest cards first among siblings, so the centred
            // card at z 0 renders last and on top.
            List<UICanticleCard> ordered = canticleCards.OrderByDescending(o => o.transform.localPosition.z).ToList();
            for (int i = 0; i < ordered.Count; i++)
            {
                ordered[i].transform.SetSiblingIndex(i);
            }
        }

        private void ResetCanticles()
        {
            canticles.Clear();
            canticleCards.Clear();
            foreach (Transform obj in containerCanticles.transform)
            {
                // Destroy takes effect at the end of the frame, while the lists cleared above drop
                // their references immediately.
                Destroy(obj.gameObject);
            }
        }

        private void Refresh(float speed = 0.1f)
        {
            // Card k in the list is placed at (currentI - k) × cardOffset with z made positive.
            // With currentI 2 and offset (96,0,64), card 0 goes to (192,0,128), card 2 to the
            // origin and card 3 to (-96,0,64).
            var index = currentI;
            foreach (var canticleCard in canticleCards)
            {
                RectTransform tr = canticleCard.GetComponent<RectTransform>();
                var anchoredPosition = (index) * cardOffset;
                tr.DOAnchorPos3D(new Vector3(anchoredPosition.x, anchoredPosition.y, Mathf.Abs(anchoredPosition.z)), speed);
                index--;
            }
        }

        public void Preview(UIArkMechDeployCanticle slot)
        {
            if (slot.Canticle != null)
            {
                // The preview is parented to this window rather than the card container, so
                // LateUpdate never reorders it.
                canticleCardPreview = Instantiate(canticleCardPrefab, this.transform);
                canticleCardPreview.transform.position = slot.transform.position;
                // After the card moves onto the slot's world position, it is raised by 300 in
                // anchored units so it sits above the slot.
                canticleCardPreview.GetComponent<RectTransform>().anchoredPosition += new Vector2(0, 300);
                canticleCardPreview.transform.localScale = Vector3.one;
                canticleCardPreview.Initialize(slot.Canticle);
            }
        }

        public void UnPreview()
        {
            // Does nothing if no preview was created, for example when the previewed slot held no
            // canticle.
            if (canticleCardPreview != null)
            {
                Destroy(canticleCardPreview.gameObject);
            }
        }

        public int GetCanticleCount()
        {
            if (canticles == null)
                return 0;
            return canticles.Count;
        }
    }
}
