/*
 * Scales a mission-deployment element in and out with DOTween. Show enables scaler and grows the
 * transform to full size. Hide shrinks it to zero. ResetState runs on Start and on every enable
 * and snaps it back to zero scale with scaler hidden.
 */
using DG.Tweening;
using UnityEngine;

namespace Mechanicus.ArkMechanicus
{
    public class HUDArkMechMissionArvusLighter : MonoBehaviour
    {
        public GameObject scaler;
        private void Start()
        {
            ResetState();
        }

        private void OnEnable()
        {
            ResetState();
        }

        #region API
 
        public void Show(Data.Missions.MissionData missionData)
        {
            scaler.SetActive(true);
            
            // Kills any running scale tween so that a Show interrupting a Hide does not fight it.
            // The grow starts after a 0.25 s delay.
            transform.DOKill();
            transform.DOScale(Vector3.one, 0.75f).SetEase(Ease.InQuad).SetDelay(0.25f);
        }

        public void Hide(bool instant)
        {
            transform.DOKill();
            if(instant)
                transform.localScale = Vector3.zero;
            transform.DOScale(Vector3.zero, 0.5f).SetEase(Ease.InQuad);
        }
        #endregion

        #region PRIVATE_API

        private void ResetState()
        {
            transform.DOKill();
            transform.localScale = Vector3.zero;
            scaler.SetActive(false);
        }

        #endregion
    }
}
