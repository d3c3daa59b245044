/*
 * Gives the Ark UI camera a static access point, a half-second glitch effect and a short rotation
 * shake of the given window's sector.
 */
using UnityEngine;
using Mechanicus.Dungeon.UI;
using Mechanicus.ArkMechanicus.UI;
using ZenveVik.Engine3D;
using DG.Tweening;

namespace Mechanicus.ArkMechanicus
{
    [RequireComponent(typeof(Camera))]
    public class UIArkMechCamera : MonoBehaviour
    {
        static UIArkMechCamera instance;

        Camera uiCamera;

        public Material matCamGlitch;

        void Start()
        {
            // Works on a copy, so use of the glitch material goes to this instance's material and
            // not to the shared asset.
            matCamGlitch = GameObject.Instantiate(matCamGlitch);

            instance = this;
            uiCamera = GetComponent<Camera>();
        }

        public void Glitch()
        {
            GetComponent<UIPostFX>().Play(matCamGlitch, 0.5f);
        }

        public static Camera GetCamera()
        {
            // Null until a camera has run Start.
            return instance ? instance.uiCamera : null;
        }

        public void Shake(IArkMechWindow window)
        {
            var shaker = window.GetSector().GetGameObject().GetComponentInChildren<CameraShake>(true);
            // Does nothing when the sector holds no CameraShake, active or inactive.
            if (!shaker) return;

            shaker.transform.DOShakeRotation(0.2f, 0.25f, 30, 90f);
        }
    }
}
