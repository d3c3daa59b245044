/*
 * Drives the planet hologram used for mission selection. Show zooms in: it rebuilds the marker
 * children (one per done mission plus one for the given mission), recolors the planet material for
 * the mission's tileset, and tweens scaler, rotator and planet toward the zoomed pose. Hide tweens
 * the same transforms and material values back to the resting pose, which ResetState applies
 * instantly on Start and on each OnEnable. While the mission panel is closed, Update spins the
 * rotator.
 */
using System.Collections;
using ZenveVik.AssetLibrary;
using DG.Tweening;
using Mechanicus.ArkMechanicus.Libraries;
using Mechanicus.ArkMechanicus.UI;
using Mechanicus.Data.Libraries;
using Mechanicus.Data.Missions;
using Mechanicus.Saves;
using UnityEngine;

namespace Mechanicus.ArkMechanicus
{
    public class HUDArkMechMissionHologram : MonoBehaviour
    {
        [SerializeField] private Transform rotatorLookAt;
        [SerializeField] private Light lightZoomed;
        [SerializeField] private GameObject scaler;
        [SerializeField] private GameObject rotator;
        [SerializeField] private GameObject planet;
        [SerializeField] private GameObject markersContainer;
        [SerializeField] private GameObject markerPrefab;
        [SerializeField] private GameObject particleStars;
        [SerializeField] private GameObject scalerExtra;
        [SerializeField] private GameObject levelHologram;
        /// <summary>
        /// Degrees subtracted from the rotator's Y angle each frame, so the speed follows the frame
        /// rate: 0.1 at 60 fps is about 6 degrees per second.
        /// </summary>
        [SerializeField] private float rotationSpeed = 0.1f;

        private void Start()
        {
            ResetState();
        }

        private void OnEnable()
        {
            ResetState();
        }

        private void OnDisable()
        {
        }

        private void Update()
        {
            if (UIArkMechanicus.instance == null)
                return;
            
            // The idle spin runs only while missionWindow is CLOSE. Once the window opens, the
            // rotator holds its angle until ShowAnimated overwrites it.
            if (UIArkMechanicus.GetWindow<UIArkMechWindowMission>().missionWindow.state == UIPanel.STATE.CLOSE)
                rotator.transform.eulerAngles = new Vector3(0f, rotator.transform.eulerAngles.y - rotationSpeed, 0f);
        }

        #region API
 
        public void Show(MissionData missionData)
        {
            StartCoroutine(ShowAnimated(missionData));
        }

        public void ShowHologram()
        {
            levelHologram.SetActive(true);
            levelHologram.transform.localScale = Vector3.zero;
            levelHologram.transform.DOKill();
            // Grows from zero to a uniform scale of 6 over 0.75 s, after a 0.5 s delay. ResetState
            // hides it again on the next enable.
            levelHologram.transform.DOScale(6f, 0.75f).SetEase(Ease.InQuad).SetDelay(0.5f);
        }
        #endregion

        #region PRIVATE_API

        private IEnumerator ShowAnimated(MissionData missionData)
        {
            // Any missing reference, save data or library aborts the whole zoom, leaving the
            // hologram in its current pose.
            if (missionData == null || missionData.mission == null || particleStars == null || markersContainer == null || rotator == null || rotatorLookAt == null || scaler == null || planet == null ||
                lightZoomed == null || scalerExtra == null || SaveManager.Get() == null || SaveManager.Get().dataArk == null || SaveManager.Get().dataArk.story == null ||
                AssetLibrary.Get<MechanicusLibrary>() == null || planet.GetComponent<Renderer>() == null)
                yield break;
            
            particleStars.SetActive(false);
            
            // Destroy is deferred to the end of the frame, so removing children while iterating
            // the container works. The old markers still exist until then.
            foreach (Transform child in markersContainer.transform)
            {
                if (child == null)
                    continue;
                Destroy(child.gameObject);
            }
            // Each done mission gets a marker oriented by using its coordinates as local Euler
            // angles.
            foreach (var data in SaveManager.Get().dataArk.story.GetMissionsDone())
            {
                if (data == null || data.mission == null)
                    continue;
                
                var world = Instantiate(markerPrefab, markersContainer.transform);
                world.transform.localEulerAngles = data.mission.coordinates;
            }

            // The selected mission's marker is added last. Unlike the others, it is also turned to
            // face the planet and explicitly activated.
            var marker = Instantiate(markerPrefab, markersContainer.transform);
            marker.transform.localEulerAngles = missionData.mission.coordinates;
            marker.transform.LookAt(planet.transform.position);
            marker.SetActive(true);
            // Snaps the rotator to rotatorLookAt's world rotation, so the zoom starts from that
            // orientation rather than wherever Update's spin left it.
            rotator.transform.eulerAngles = rotatorLookAt.eulerAngles;

            // Kills running tweens so that an unfinished Hide cannot pull these transforms back
            // while the zoom tweens play.
            scaler.transform.DOKill();
            rotator.transform.DOKill();
            planet.transform.DOKill();
            
            lightZoomed.DOIntensity(3f, 0.75f);
            Material mat = planet.GetComponent<Renderer>().material;
            // The tileset enum's integer value is written straight into the shader's _Transition
            // float.
            mat.SetFloat("_Transition", (int)missionData.mission.tileset);
            Color color = AssetLibrary.Get<MechanicusLibrary>().GetSectorColor(missionData.mission.tileset);
            DOTween.To(() =>
            {
                return mat.GetColor("_BaseColor");
            }, x =>
            {
                mat.SetColor("_BaseColor", x);
            }, color, 0.75f);
            DOTween.To(() =>
            {
                return mat.GetFloat("_Intensity");
            }, x =>
            {
                mat.SetFloat("_Intensity", x);
            }, 0.1f, 0.75f);
            
            // The zoomed pose: scaler goes from 0.25 to full size and rotator moves to (1.5, 4.5,
            // 0), each over 0.75 s. The planet turns to the mission's angleY over 2 s.
            scaler.transform.DOScale(Vector3.one, 0.75f).SetEase(Ease.InQuad);
            rotator.transform.DOLocalMove(new Vector3(1.5f, 4.5f, 0f), 0.75f).SetEase(Ease.InQuad);
            planet.transform.DOLocalRotate(new Vector3(0f, missionData.mission.angleY, 0f), 2f).SetEase(Ease.InQuad);

            scalerExtra.SetActive(true);
            scalerExtra.transform.localScale = Vector3.zero;
            scalerExtra.transform.DOScale(Vector3.one, 0.5f);

            yield return 0;
        }
        
        public void Hide()
        {
            StartCoroutine(HideAnimated());
        }

        private IEnumerator HideAnimated()
        {
            // Mirrors ShowAnimated. Each value is tweened back to what ResetState sets instantly:
            // scale 0.25, rotator at (0, 2.54, 0), zero planet rotation and zero light.
            particleStars.SetActive(true);
            scaler.transform.DOKill();
            rotator.transform.DOKill();
            planet.transform.DOKill();
            
            scaler.transform.DOScale(Vector3.one * 0.25f, 0.5f).SetEase(Ease.InQuad);
            rotator.transform.DOLocalMove(new Vector3(0f, 2.54f, 0f), 0.5f).SetEase(Ease.InQuad);
            planet.transform.DOLocalRotate(Vector3.zero, 0.5f).SetEase(Ease.InQuad);
            lightZoomed.DOIntensity(0f, 0.75f);

            Material mat = planet.GetComponent<Renderer>().material;
            mat.SetFloat("_Transition", 0f);
            // Tweens the base color back to the same resting color that ResetState assigns, and
            // the intensity back to 1.
            DOTween.To(() =>
            {
                return mat.GetColor("_BaseColor");
            }, x =>
            {
                mat.SetColor("_BaseColor", x);
            }, new Color(0f, 0.7411765f, 0.7137255f, 1f), 0.5f);
            
            DOTween.To(() =>
            {
                return mat.GetFloat("_Intensity");
            }, x =>
            {
                mat.SetFloat("_Intensity", x);
            }, 1f, 0.75f);
            
            foreach (Transform child in markersContainer.transform)
            {
                Destroy(child.gameObject);
            }

            // scalerExtra is deactivated only when its 0.5 s shrink completes, so it stays visible
            // while shrinking.
            scalerExtra.transform.DOScale(Vector3.zero, 0.5f).OnComplete(() =>
            {
                scalerExtra.SetActive(false);
            });
            
            yield return 0;
        }
        
        /// <summary>
        /// Applies the resting pose without tweens. Any running tween is killed first so it cannot
        /// overwrite these values on later frames.
        /// </summary>
        private void ResetState()
        {
            levelHologram.transform.DOKill();
            levelHologram.SetActive(false);
            
            scaler.transform.DOKill();
            rotator.transform.DOKill();
            planet.transform.DOKill();

            scaler.transform.localScale = Vector3.one * 0.25f;
            rotator.transform.localPosition = new Vector3(0f, 2.54f, 0f);
            planet.transform.localEulerAngles = Vector3.zero;
            lightZoomed.intensity = 0f;

            Material mat = planet.GetComponent<Renderer>().material;
            mat.SetFloat("_Transition", 0f);
            mat.SetColor("_BaseColor", new Color(0f, 0.7411765f, 0.7137255f, 1f));
            mat.SetFloat("_Intensity", 1f);
            
            foreach (Transform child in markersContainer.transform)
            {
                Destroy(child.gameObject);
            }
            
            scalerExtra.SetActive(false);
        }
        #endregion
    }
}
