/*
 * Drives a camera rig: this component's transform is the ground-level anchor, the pivot transform
 * carries pitch and yaw, and the main camera's local z position is the zoom value, which is
 * negative and farther away as it grows more negative. Public calls such as ZoomTo, ZoomBy,
 * CenterTo, Follow, the Rotate methods and SetState only set targets or start DOTween tweens. Each
 * LateUpdate then chases the follow target, steps the zoom toward its target, clamps to the floor
 * bounds and camera walls, settles the anchor's height onto the ground under the view, and fades
 * occluders between the camera and the registered main objects. FREE skips the floor clamping and
 * zoom range, while REINFORCEMENT saves and overrides the zoom range, pitch and field of view
 * until another mode is requested.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ZenveVik.Interfaces;
using ZenveVik.Utils;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;
using Random = UnityEngine.Random;

namespace ZenveVik.Engine3D {
    /// <summary>
    /// Control all behaviors (position and zooms)
    /// </summary>
    public class CameraContainer : MonoBehaviour {
        /// <summary>
        /// Camera mode; the field below starts at RESTRICTED as the first value, and only FREE and
        /// REINFORCEMENT get special handling.
        /// </summary>
        public enum MOD { RESTRICTED, FREE, REINFORCEMENT }

        private MOD                                   mod;
        public  Camera                                mainCamera;
        public  Camera                                lineCamera;
        [SerializeField] private GameObject                    fmodListenerTarget;
        /// <summary> Distance of field...you know. </summary>
        public float                                  focalLength;
        [SerializeField] private PostProcessVolume             globalPostProcessVolume;
        /// <summary>
        /// Non-allocating ground raycast buffer sized in Awake; hits beyond its capacity are
        /// dropped.
        /// </summary>
        private                  RaycastHit[]                  hitInfosGround;
        private                  IBoundable                    floorBounds;
        /// <summary>
        /// Transforms that must stay visible; occluders between them and the camera are faded each
        /// frame, and destroyed entries are pruned there.
        /// </summary>
        private                  List<Transform>               mainObjects = new List<Transform>();
        [SerializeField] private Transform                     pivot;
        [SerializeField] private float                         zoomMin;
        [SerializeField] private float                         zoomMax;
        [SerializeField] private float                         zoomCinematic;
        [SerializeField] private bool                          zoomCinematicToggler;
        /// <summary>
        /// Field of view captured in Awake and restored whenever ZoomTo leaves the cinematic zoom
        /// outside REINFORCEMENT.
        /// </summary>
        private                  float                         defaultFoV;
        [SerializeField] private float                         zoomMaxFoV;
        [SerializeField] private float                         xRotationZoom;
        [SerializeField] private float                         followSmoothDamp = 0.1f;
        private                  float                         baseXRotation;
        /// <summary>
        /// Zoom the camera should reach; UpdateZoom closes the gap between it and the camera's
        /// local z over targetZoomDuration seconds.
        /// </summary>
        private                  float                         targetZoom;
        private                  float                         targetZoomDuration;
        private                  Tween                         twnRotateCameraEulerAngle;
        private                  Tween                         twnRotateByCameraEulerAngle;
        private                  Tween                         twnPositionCamera;
        private                  Func<Vector3>                 followTarget;
        private                  float                         followTargetTolerance;
        private                  RaycastHit                    rayInfoCameraWall;
        /// <summary>
        /// Set by ApplyCameraBounds when a camera wall lies between anchor and camera; while set,
        /// zooming farther out is refused.
        /// </summary>
        private                  bool                          hitCameraWall;
        private                  RaycastHit[]                  hitInfosFadeObjects;
        /// <summary>
        /// Occluders hidden this frame; LateUpdate copies last frame's set into the show set before
        /// rebuilding this one.
        /// </summary>
        private                  HashSet<FadeObjectContainer>  hideFadeObjectsContainers = new HashSet<FadeObjectContainer>();
        private                  HashSet<FadeObjectContainer>  showFadeObjectContainers  = new HashSet<FadeObjectContainer>();
        [SerializeField] private CameraShake                   shake;
        /// <summary>
        /// SmoothDamp velocity for the height correction, kept across frames so that motion stays
        /// continuous.
        /// </summary>
        private                  Vector3                       velocityFloor = Vector3.zero;
        public                   bool                          cinematicModActive;
        /// <summary>
        /// Values captured on entering REINFORCEMENT; StopReinforcementState restores the zoom
        /// range from them.
        /// </summary>
        private                  float                         oldZoomMinReinforcement;
        private                  float                         oldZoomMaxReinforcement;
        private                  float                         oldFovReinforcement;
        private                  float                         oldRotationXReinforcement;
        private                  float                         oldZoomReinforcement;
        /// <summary>
        /// Lights whose intensity SetCurrentZoom scales with zoom distance; filled by SetBounds.
        /// </summary>
        private                  List<Light>                   cameraFollowLights;
        /// <summary>
        /// Zoom range captured in Awake, restored by CenterToViewPointsEnd after the range has been
        /// widened.
        /// </summary>
        private                  float                         baseZoomMin;
        private                  float                         baseZoomMax;
        /// <summary>
        /// Raised each LateUpdate where the view ray hits ground, with the hit point's height
        /// raised to at least zero.
        /// </summary>
        public static event      Action<Vector3>               OnWorldPointFloorChanged;
        private void Awake() {
            // Each buffer holds ten hits; the tween fields are given empty sequences so later Kill
            // calls have an object to act on.
            hitInfosGround      = new RaycastHit[10];
            hitInfosFadeObjects = new RaycastHit[10];

            targetZoom         = mainCamera.transform.localPosition.z;
            targetZoomDuration = 0f;

            twnPositionCamera     = DOTween.Sequence();
            twnRotateCameraEulerAngle = DOTween.Sequence();
            twnRotateByCameraEulerAngle        = DOTween.Sequence();

            baseXRotation = pivot.transform.localEulerAngles.x;

            baseZoomMin = zoomMin;
            baseZoomMax = zoomMax;
            
            cameraFollowLights = new List<Light>();

            if (globalPostProcessVolume != null &&
                globalPostProcessVolume.profile.TryGetSettings(out DepthOfField dof)) {
                // Depth of field is on only when the starting zoom is exactly the cinematic zoom.
                dof.active  = object.Equals(targetZoom, zoomCinematic);
                focalLength = dof.focalLength;
            }

            var vec3 = pivot.transform.localEulerAngles;
            vec3.x                        = baseXRotation;
            pivot.transform.localEulerAngles = vec3;
            
            // The ratio is 0 at zoomMax and 1 at zoomMin, e.g. with zoomMax -15, zoomMin -25 and a
            // zoom of -20 it is 0.5.
            var zoomRatio = Mathf.InverseLerp(zoomMax, zoomMin, GetCurrentZoom());
            Shader.SetGlobalFloat("CAMERA_ZOOM", zoomRatio);
            
            mainCamera.clearStencilAfterLightingPass = false;
            defaultFoV                               = mainCamera.fieldOfView;
            Shader.SetGlobalFloat("ToggleFaded", 1);
        }
        /// <summary>
        /// Publishes the zoom ratio to shaders once every Awake has run.
        /// </summary>
        private void Start() {
            UpdateRotation();
        }

        private void OnDestroy() {
            followTarget = null;
        }
        /// <summary>
        /// Duplicates are kept as separate entries and each is sphere-cast separately.
        /// </summary>
        public void AddMainObject(Transform mainObject) {
            mainObjects.Add(mainObject);
        }
        public void ClearMainObjects() {
            mainObjects.Clear();
        }
        /// <summary>
        /// Also gathers every Light under each LightFollowMainCamera in the scene, replacing the
        /// previous list.
        /// </summary>
        public void SetBounds(IBoundable floorBounds) {
            this.floorBounds = floorBounds;
            cameraFollowLights = new List<Light>();
            
            var lightFollowCamera = FindObjectsOfType<LightFollowMainCamera>();
            foreach (var lightFollow in lightFollowCamera) {
                cameraFollowLights.AddRange(lightFollow.GetComponentsInChildren<Light>());
            }
        }
        /// <summary>
        /// The value takes effect only through ZoomTo and only while zoomCinematicToggler is set.
        /// </summary>
        public void SetZoomCinematic(float value) {
            zoomCinematic = value;
        }
        public float GetZoomCinematic() {
            return zoomCinematic;
        }
        /// <summary>
        /// Runs after other updates so the rig reacts to this frame's requests in a fixed order:
        /// audio target, depth of field, follow, zoom, bounds, ground height, then fading.
        /// </summary>
        private void LateUpdate() {
            if (fmodListenerTarget != null) {
                if (cinematicModActive) {
                    fmodListenerTarget.transform.position = mainCamera.transform.position;
                } else {
                    var camPos     = mainCamera.transform.position;
                    var camForward = mainCamera.transform.forward;
                    var camZoom    = mainCamera.transform.localPosition.z * 0.3f;
                    var sourcePos  = camPos + camForward * (camZoom - mainCamera.transform.localPosition.z);
                    fmodListenerTarget.transform.position = sourcePos;
                }
            }
            
            if (globalPostProcessVolume != null &&
                zoomCinematicToggler &&
                globalPostProcessVolume.profile.TryGetSettings(out DepthOfField dof)) {
                // While the cinematic zoom is active, the scroll wheel drives the aperture, scaled
                // by 4 and kept between 0 and 30.
                dof.active = object.Equals(targetZoom, zoomCinematic);
                if (dof.active) {
                    var scrollValue = Input.GetAxis("Mouse ScrollWheel");
                    dof.aperture.value = Mathf.Clamp(dof.aperture.value + scrollValue * 4, 0, 30);
                }
            }

            if (followTarget != null) {
                try {
                    // The reference velocity starts from zero each frame, so the SmoothDamp below
                    // moves only part of the way toward finalPos per frame.
                    var refVelocity = Vector3.zero;
                    var diffValue   = Vector3.Distance(transform.position, followTarget());
                    if (diffValue > followTargetTolerance) {
                        // Moves only the excess beyond the tolerance, e.g. a target 10 units away
                        // with tolerance 3 aims 7 units toward it.
                        var distance = diffValue - followTargetTolerance;
                        var dir      = (followTarget() - transform.position).normalized;
                        var finalPos = transform.position + dir * distance;
                        transform.position = Vector3.SmoothDamp(transform.position, finalPos, ref refVelocity,
                                                                followSmoothDamp);
                    }
                }
                catch (Exception ex) { }
            }

            // The zoom is stepped before the bounds so the camera-wall check sees this frame's
            // camera position.
            UpdateZoom();
            ApplyBounds();
            
            
            var ray = new Ray(mainCamera.transform.position, mainCamera.transform.forward);
            var worldPointFloor = GetWorldPointGround(ray, out var hitFloor);
            if (hitFloor) {
                // Ground below zero height is treated as height zero.
                if (worldPointFloor.y < 0) {
                    worldPointFloor.y = 0;
                }
                OnWorldPointFloorChanged?.Invoke(worldPointFloor);
                var worldPointCameraPos = new Vector3(transform.position.x, worldPointFloor.y, transform.position.z);
                // Only the anchor's height follows the ground, eased over about 0.3 seconds; x and
                // z stay unchanged.
                transform.position = Vector3.SmoothDamp(transform.position, worldPointCameraPos, ref velocityFloor, 0.3f);
            }
            
            
            
            // Every occluder hidden last frame starts as a candidate to show; the ones hit again
            // below are removed from that set.
            showFadeObjectContainers = new HashSet<FadeObjectContainer>(hideFadeObjectsContainers);
            hideFadeObjectsContainers.Clear();
            
            // Iterates backwards so that removing destroyed transforms does not skip entries.
            for (int i = mainObjects.Count - 1; i >= 0; i--) {
                var mainObject = mainObjects[i];
                if (mainObject == null) {
                    mainObjects.RemoveAt(i);
                    continue;
                }
                var rayMainObject = new Ray(mainCamera.transform.position, mainObject.position - mainCamera.transform.position);
                var distance      = Vector3.Distance(mainCamera.transform.position, mainObject.position);
                Debug.DrawRay(rayMainObject.origin, rayMainObject.direction * distance, Color.green);

                // A sphere cast of radius 0.53 along the line from the camera to the object
                // catches occluders near that line as well as on it.
                var hitCount = Physics.SphereCastNonAlloc(rayMainObject, 0.53f, hitInfosFadeObjects, distance,
                                                          Engine3DLayer.GetLayerMask(EngineConfig.ENVIRONMENT.Fade));
                if (hitCount == 0) {
                    continue;
                }

                for (int index = 0; index < hitCount; index++) {
                    var container = hitInfosFadeObjects[index].transform.GetComponentInParent<FadeObjectContainer>();
                    if (container == null) {
                        continue;
                    }
                    
                    // A container and all its attached objects are kept hidden together, and are
                    // never shown in the same frame.
                    showFadeObjectContainers.Remove(container);
                    
                    var objects = container.GetAttachedObjects();
                    foreach (var fadeObjectContainer in objects) {
                        showFadeObjectContainers.Remove(fadeObjectContainer);
                    }
                    
                    // An occluder already collected through another main object or an attached
                    // object is not expanded again.
                    if (hideFadeObjectsContainers.Contains(container)) {
                        continue;
                    }
                    hideFadeObjectsContainers.Add(container);
                    hideFadeObjectsContainers.UnionWith(container.GetAttachedObjects());
                }
            }
            
            // Show and Hide are called on every collected container each frame, each with a
            // duration of 0.5.
            foreach (var container in showFadeObjectContainers) {
                container.Show(0.5f);
            }
            foreach (var container in hideFadeObjectsContainers) {
                container.Hide(0.5f);
            }
        }

        /// <summary>
        /// The exact equality check stops the work once the target has been reached exactly; the
        /// final step below assigns the remaining gap so this equality is reached.
        /// </summary>
        private void UpdateZoom() {
            if (this.targetZoom.Equals(GetCurrentZoom())) {
                return;
            }

            // The local holds the remaining gap, not a target; a negative gap means moving farther
            // away, which a camera wall blocks.
            var targetZoom = this.targetZoom - GetCurrentZoom();
            if (targetZoom < 0 && hitCameraWall) {
                return;
            }

            if (targetZoomDuration <= 0f && !hitCameraWall) {
                // A target set with no duration glides in over 0.1 seconds unless a wall is hit,
                // in which case the full gap is applied at once.
                targetZoomDuration = 0.1f;
            }

            var finalValue = targetZoom;
            if (targetZoomDuration > 0f) {
                // Applies a slice of the gap proportional to the frame time, e.g. a gap of -4 with
                // 0.1 seconds left and a frame of 0.02 moves -0.8; once the time runs out the
                // whole remaining gap is applied.
                finalValue = targetZoom * Time.deltaTime / targetZoomDuration;
                targetZoomDuration -= Time.deltaTime;
                if (targetZoomDuration <= 0f) {
                    finalValue = targetZoom;
                }
            }

            SetCurrentZoom(finalValue);
            UpdateRotation();
        }
        /// <summary>
        /// Recomputes the zoom ratio from the camera's current local z and pushes it to the
        /// CAMERA_ZOOM shader global.
        /// </summary>
        private void UpdateRotation() {
            var updatedPivotRotation = pivot.transform.localEulerAngles;
            var zoomRatio = Mathf.InverseLerp(zoomMax, zoomMin, GetCurrentZoom());
            updatedPivotRotation.x = Mathf.Lerp(baseXRotation, xRotationZoom, zoomRatio);
            
            Shader.SetGlobalFloat("CAMERA_ZOOM", zoomRatio);
        }
        /// <summary>
        /// Repeating the current mode does nothing; leaving REINFORCEMENT is deferred to
        /// StopReinforcementState, which switches the mode only after its field-of-view tween ends.
        /// </summary>
        public void SetState(MOD mod) {
            if (this.mod == mod) {
                return;
            }
            
            if (this.mod == MOD.REINFORCEMENT) {
                StopReinforcementState(mod);
                return;
            }

            this.mod = mod;
            SetState();
        }
        /// <summary>
        /// Applies the current mode: outside FREE the anchor eases back inside the floor bounds
        /// over 0.2 seconds, and REINFORCEMENT saves the old values before overriding them.
        /// </summary>
        private void SetState() {
            if (mod != MOD.FREE) {
                var newPosition = ApplyFloorBounds();
                if (transform.position != newPosition) {
                    twnPositionCamera.Kill();
                    twnPositionCamera = transform.DOMove(newPosition, 0.2f).SetEase(Ease.OutSine);
                }
            }

            if (mod == MOD.REINFORCEMENT) {
                oldZoomMinReinforcement   = zoomMin;
                oldZoomMaxReinforcement   = zoomMax;
                oldFovReinforcement       = mainCamera.fieldOfView;
                oldRotationXReinforcement = baseXRotation;
                oldZoomReinforcement      = GetCurrentZoom();
                
                // The zoom range is narrowed to -25 to -15 and the view turns to look straight
                // down; ZoomTo sees mod already set to REINFORCEMENT, so it leaves the field of
                // view to the tween below.
                zoomMax = -15;
                zoomMin = -25;
                ZoomTo(zoomMin, 0.5f);
                RotateXTo(90, 0.5f);

                mainCamera.DOKill();
                mainCamera.DOFieldOfView(50, 0.5f);
                // Turning the toggler off keeps later zooms out of the cinematic branch while in
                // this mode.
                zoomCinematicToggler = false;
            }
        }
        /// <summary>
        /// Restores the zoom range, zooms to its midpoint and returns the pitch, but mod stays
        /// REINFORCEMENT until the field-of-view tween completes; a second request inside those 0.5
        /// seconds kills that tween and its callback and starts a fresh one with the newer mode.
        /// </summary>
        private void StopReinforcementState(MOD newMod) {
            if (mod != MOD.REINFORCEMENT || newMod == MOD.REINFORCEMENT) {
                return;
            }
            zoomMin = oldZoomMinReinforcement;
            zoomMax = oldZoomMaxReinforcement;
            
            ZoomTo(GetAvgZoom(), 0.5f);
            RotateXTo(baseXRotation, 0.5f);
            
            mainCamera.DOKill();
            mainCamera.DOFieldOfView(30, 0.5f).OnComplete(() => {
                mod = newMod;
                SetState();
            });
            
            zoomCinematicToggler = true;
        }
        /// <summary>
        /// Returns the expected travel time in seconds, e.g. a point 10 units away with tolerance 2
        /// and speed 4 moves 8 units and returns 2. The anchor stops tolerance units short unless
        /// forceCenter is set, and onComplete is not invoked when no move is needed.
        /// </summary>
        public float CenterTo(Vector3 position, float speed, float tolerance, bool forceCenter = false, Action onComplete = null) {
            StopFollow();
            if (mod != MOD.FREE) {
                position = ApplyFloorBounds(position);
            }
            // A speed of zero or less teleports the anchor and invokes onComplete at once.
            if (speed <= 0) {
                transform.position = position;
                onComplete?.Invoke();
                return 0;
            }

            twnPositionCamera.Kill();
            
            var distance = Vector3.Distance(transform.position, position);
            if (distance > tolerance) {
                var finalPosition = position;
                if (!forceCenter) {
                    var finalDistance = distance - tolerance;
                    var dir           = (position - transform.position).normalized;
                    finalPosition = transform.position + dir * finalDistance;
                }

                twnPositionCamera = transform.DOMove(finalPosition, speed).SetEase(Ease.OutSine).SetSpeedBased().Play().OnComplete(() => {
                    onComplete?.Invoke();
                });
                return Vector3.Distance(transform.position, finalPosition) / speed;
            }
            if (forceCenter) {
                twnPositionCamera = transform.DOMove(position, speed).SetEase(Ease.OutSine).SetSpeedBased().Play().OnComplete(() => {
                    onComplete?.Invoke();
                });
                return distance / speed;
            }
            return 0;
        }
        /// <summary>
        /// Fits all positions into view: the bounds around the centroid are padded by 3 in x and z,
        /// and their diagonal plus 5 sets the width that must fit the screen. Leaves the zoom range
        /// widened to -120 to -15 until CenterToViewPointsEnd is called, and returns the centering
        /// time from CenterTo.
        /// </summary>
        public float CenterToViewPointsStart(IEnumerable<Vector3> positions, float speed) {
            StopFollow();
            float screenRatio = (float) Screen.width / (float) Screen.height;
            float tanFOV      = Mathf.Tan(Mathf.Deg2Rad * mainCamera.fieldOfView / 2.0f);
            var   center      = positions.FindCentroid();
            var   bounds      = new Bounds(center, Vector3.zero);
            foreach (var position in positions) {
                bounds.Encapsulate(position);
            }
            var tolerance = 3.0f;
            {
                var min = bounds.min;
                min.x -= tolerance;
                min.z -= tolerance;
                var max = bounds.max;
                max.x += tolerance;
                max.z += tolerance;
                bounds.SetMinMax(min, max);
            }
            {
                var width = Vector3.Distance(bounds.min, bounds.max) + 5;
                // Distance at which that width fills the horizontal view, e.g. width 25, aspect
                // 16:9 and a vertical FOV of 30 give 12.5 / 1.778 / 0.268, about 26.2.
                var dist        = width / 2f / screenRatio / tanFOV;
                var forward     = mainCamera.transform.forward * -1;
                var cameraPointOfCenter = center + forward * dist;
                // The fitted camera point is expressed in the pivot's current local space, and its
                // z less the padding becomes the zoom, kept between -70 and -20.
                var pivotPosition = pivot.transform.InverseTransformPoint(cameraPointOfCenter);
                var zoomValue   = Mathf.Clamp(pivotPosition.z - tolerance, -70, -20);
                zoomMin = -120;
                zoomMax = -15;
                oldRotationXReinforcement   = pivot.transform.eulerAngles.x;
                var duration = CenterTo(center, speed, 0);
                ZoomTo(zoomValue, 1);
                return duration;
            }
        }
        /// <summary>
        /// Restores the base zoom range; a target that already lies strictly inside it keeps its
        /// zoom and only the pitch is returned, otherwise the zoom moves to the range midpoint.
        /// </summary>
        public void CenterToViewPointsEnd() {
            zoomMin = baseZoomMin;
            zoomMax = baseZoomMax;
            
            if (targetZoom < zoomMax && targetZoom > zoomMin) {
                RotateXTo(baseXRotation, 0.5f);
            }
            else {
                // A duration of zero makes UpdateZoom glide over 0.1 seconds unless a camera wall
                // is hit.
                ZoomTo(GetAvgZoom(), 0);
            }
        }
        /// <summary>
        /// Positive values zoom in toward zero; zooming in while a wall has pulled the camera
        /// starts from the actual position instead of the stale target, and zooming out at a wall
        /// is ignored.
        /// </summary>
        public void ZoomBy(float zoomValue, float duration = 0.0f) {
            var newZoom = targetZoom;
            if (zoomValue > 0 && hitCameraWall) {
                newZoom = GetCurrentZoom();
            }

            if (zoomValue < 0 && hitCameraWall) {
                return;
            }
            ZoomTo(newZoom + zoomValue, duration);
        }
        /// <summary>
        /// In FREE mode the target is stored unclamped. Otherwise, with the toggler on, a request
        /// closer than zoomMax switches into or out of the cinematic zoom over 0.5 seconds, e.g.
        /// with zoomMax -15 and zoomCinematic -8, a request of -12 from a normal zoom goes to -8,
        /// and the same request made while at -8 clamps back to -15.
        /// </summary>
        public void ZoomTo(float zoomValue, float duration = 0.0f) {
            if (mod == MOD.FREE) {
                this.targetZoomDuration = duration;
                this.targetZoom = zoomValue;
                return;
            }
            
            var oldZoom = targetZoom;
            var seconds = 0.5f;

            if (zoomCinematicToggler && zoomValue > zoomMax) {
                targetZoomDuration = seconds;
                if (zoomValue >= zoomCinematic) {
                    this.targetZoom = zoomCinematic;
                }
                else if (oldZoom.Equals(zoomCinematic)) {
                    this.targetZoom = Mathf.Clamp(zoomValue, zoomMin, zoomMax);
                }
                else {
                    this.targetZoom = zoomCinematic;
                }
            }
            else {
                this.targetZoomDuration = duration;
                this.targetZoom         = Mathf.Clamp(zoomValue, zoomMin, zoomMax);
            }

            if (zoomCinematicToggler && targetZoom.Equals(zoomCinematic)) {
                mainCamera.transform.DOKill();
                // The cinematic view tilts the camera by -30 degrees and lowers it 2.5 units
                // relative to the pivot, timed to match the zoom.
                mainCamera.transform.DOLocalRotate(new Vector3(-30, 0, 0), targetZoomDuration).SetEase(Ease.InOutSine);
                mainCamera.transform.DOLocalMoveY(-2.5f, targetZoomDuration).SetEase(Ease.InOutSine);

                mainCamera.DOKill();
                mainCamera.DOFieldOfView(zoomMaxFoV, targetZoomDuration).SetEase(Ease.InOutSine);

                var currentCullingMask = mainCamera.cullingMask;
                var finalCullingMask = currentCullingMask;
                finalCullingMask &= ~(1 << 2); //remove ignore raycast
                finalCullingMask &= ~(1 << 9); //remove SelectionPin
                mainCamera.cullingMask = finalCullingMask;
                
                cinematicModActive = true;
                // Zero tolerance makes a follow target stay exactly centered while in cinematic
                // mode.
                followTargetTolerance = 0;
            }
            else {
                mainCamera.transform.DOKill();
                mainCamera.transform.DOLocalRotate(Vector3.zero, targetZoomDuration).SetEase(Ease.InOutSine);
                mainCamera.transform.DOLocalMoveY(0, targetZoomDuration).SetEase(Ease.InOutSine);
                
                // In REINFORCEMENT the field of view is managed by the mode-change code instead.
                if (mod != MOD.REINFORCEMENT) {
                    mainCamera.DOKill();
                    mainCamera.DOFieldOfView(defaultFoV, targetZoomDuration).SetEase(Ease.InOutSine);
                }
                
                var currentCullingMask = mainCamera.cullingMask;
                var finalCullingMask = currentCullingMask;
                finalCullingMask |= (1 << 2);  //Re-add ignore raycast
                finalCullingMask |= (1 << 9); //Re-add SelectionPin
                mainCamera.cullingMask = finalCullingMask;
                
                cinematicModActive = false;
            }
        }
        /// <summary>
        /// Kills any running position tween as well, so a centering move and following cannot run
        /// together.
        /// </summary>
        public void StopFollow() {
            if (twnPositionCamera != null) {
                twnPositionCamera.Kill();
            }
            this.followTarget = null;
            this.followTargetTolerance = 0;
        }
        public bool HasFollow() {
            return followTarget != null;
        }
        /// <summary>
        /// Killing the position tween keeps it from fighting the per-frame follow movement in
        /// LateUpdate.
        /// </summary>
        public void Follow(Func<Vector3> target, float tolerance) {
            if (twnPositionCamera != null) {
                twnPositionCamera.Kill();
            }
            
            this.followTarget = target;
            this.followTargetTolerance = tolerance;
        }
        /// <summary>
        /// Applies the rotation relative to the pivot's current world rotation.
        /// </summary>
        public Tween RotateBy(Quaternion rotation, float duration) {
            return RotateTo((pivot.transform.rotation * rotation), duration);
        }
        /// <summary>
        /// A duration of zero or less rotates at once and returns null, so callers must allow for a
        /// null tween.
        /// </summary>
        public Tween RotateTo(Quaternion rotation, float duration) {
            if (duration <= 0) {
                pivot.transform.rotation = rotation;
                return null;
            }

            twnRotateCameraEulerAngle.Kill();
            twnRotateByCameraEulerAngle.Kill();
            twnRotateCameraEulerAngle = pivot.transform.DORotate(rotation.eulerAngles, duration).SetEase(Ease.OutSine);
            return twnRotateCameraEulerAngle;
        }
        /// <summary>
        /// Here speed is degrees per second; only the absolute-rotation tween is killed, so a
        /// relative rotation still running continues alongside the new one, and the field keeps
        /// just the latest.
        /// </summary>
        public Tween RotateYBy(float angle, float speed = 0) {
            var vec3 = Vector3.zero;
            vec3.y = angle;

            if (speed <= 0) {
                vec3 = pivot.transform.eulerAngles;
                vec3.y += angle;
                pivot.transform.eulerAngles = vec3;
                return null;
            }

            twnRotateCameraEulerAngle.Kill();
            twnRotateByCameraEulerAngle = pivot.transform.DOBlendableRotateBy(vec3, speed).SetEase(Ease.Linear).SetSpeedBased();
            return twnRotateByCameraEulerAngle;
        }
        /// <summary>
        /// Works on world Euler angles and cancels both kinds of rotation tween before turning to
        /// the absolute yaw.
        /// </summary>
        public Tween RotateYTo(float angle, float duration = 0) {
            var vec3 = pivot.transform.eulerAngles;
            vec3.y = angle;
            if (duration <= 0) {
                pivot.transform.eulerAngles = vec3;
                return null;
            }

            twnRotateCameraEulerAngle.Kill();
            twnRotateByCameraEulerAngle.Kill();
            twnRotateCameraEulerAngle = pivot.transform.DORotate(vec3, duration).SetEase(Ease.Linear);
            return twnRotateCameraEulerAngle;
        }
        /// <summary>
        /// Cancels only the absolute-rotation tween, so a relative yaw rotation already running
        /// keeps going during the pitch change.
        /// </summary>
        public Tween RotateXTo(float angle, float duration = 0) {
            var vec3 = pivot.transform.eulerAngles;
            vec3.x = angle;
            if (duration <= 0) {
                pivot.transform.eulerAngles = vec3;
                return null;
            }

            twnRotateCameraEulerAngle.Kill();
            twnRotateCameraEulerAngle = pivot.transform.DORotate(vec3, duration).SetEase(Ease.InSine);
            return twnRotateCameraEulerAngle;
        }
        /// <summary>
        /// Manual panning cancels following and tweens, then re-applies the floor and wall bounds
        /// at once.
        /// </summary>
        public void Translate(Vector3 translation) {
            StopFollow();
            transform.position += translation;
            ApplyBounds();
        }
        /// <summary>
        /// With no CameraShake assigned, this and ShakeBlock do nothing.
        /// </summary>
        public void Shake(float trauma = 0f) {
            if (shake == null) {
                return;
            }
            shake.Shake(trauma);
        }
        public void ShakeBlock(float trauma = 0f) {
            if (shake == null) {
                return;
            }
            shake.ShakeBlock(trauma);
        }
        private Vector3 GetWorldPointGround(Vector3 position, bool checkGround = true) {
            var ray = new Ray(position, mainCamera.transform.forward);
            return GetWorldPointGround(ray, out _, checkGround);
        }
        public Vector3 ScreenToWorldPointFloor(Vector2 screenPosition, bool checkGround = true) {
            var ray = mainCamera.ScreenPointToRay(screenPosition);
            return GetWorldPointGround(ray, out _, checkGround);
        }
        /// <summary>
        /// Returns the nearest ground hit; when there is none, or checkGround is false, it returns
        /// where the ray meets the plane at height zero.
        /// </summary>
        private Vector3 GetWorldPointGround(Ray ray, out bool hitFloor, bool checkGround = true) {
            hitFloor = false;
            
            if (checkGround) {
                var count = Physics.RaycastNonAlloc(ray, hitInfosGround, float.PositiveInfinity, Engine3DLayer.GetLayerMask(EngineConfig.groundLayer));
                if (count > 0) {
                    var dist   = float.MaxValue;
                    var hitPos = hitInfosGround[0].point;
                    // Hits from the non-allocating raycast are not ordered, so the closest to the
                    // ray origin is searched for.
                    for (int i = 0; i < count; i++) {
                        var temp = Vector3.Distance(ray.origin, hitInfosGround[i].point);
                        if (temp < dist) {
                            dist   = temp;
                            hitPos = hitInfosGround[i].point;
                        }
                    }

                    hitFloor = true;
                    return hitPos;
                }
            }
            
            // cosAlpha holds the angle from straight down in degrees, e.g. an origin at height 10
            // and an angle of 60 degrees gives 10 / 0.5 = 20 units along the ray; this holds only
            // for rays pointing downward.
            var cosAlpha = Vector3.Angle(ray.direction, Vector3.down);
            var distance = ray.origin.y / Mathf.Cos(cosAlpha * Mathf.Deg2Rad);
            return ray.GetPoint(distance);
        }
        private void ApplyBounds() {
            transform.position = ApplyFloorBounds();
            ApplyCameraBounds();
        }
        private Vector3 ApplyFloorBounds() {
            return ApplyFloorBounds(transform.position);
        }
        /// <summary>
        /// Clamps only x and z into the floor bounds, leaving the height unchanged; in FREE mode or
        /// with no bounds set, the position passes through unchanged.
        /// </summary>
        public Vector3 ApplyFloorBounds(Vector3 position) {
            if (mod == MOD.FREE) {
                return position;
            }

            if (floorBounds == null) {
                return position;
            }

            var bounds = floorBounds.Get();
            if (position.x < bounds.min.x) {
                position.x = bounds.min.x;
            }

            if (position.z < bounds.min.z) {
                position.z = bounds.min.z;
            }

            if (position.x > bounds.max.x) {
                position.x = bounds.max.x;
            }

            if (position.z > bounds.max.z) {
                position.z = bounds.max.z;
            }

            return position;
        }
        /// <summary>
        /// If a camera wall crosses the line from the anchor to the camera, the camera is pulled in
        /// to the hit distance and the wall flag blocks further zooming out.
        /// </summary>
        private void ApplyCameraBounds() {
            hitCameraWall = false;
            if (!Physics.Linecast(transform.position, mainCamera.transform.position, out rayInfoCameraWall, Engine3DLayer.GetLayerMask(EngineConfig.ENVIRONMENT.CameraWall))) {
                return;
            }

            mainCamera.transform.localPosition = new Vector3(mainCamera.transform.localPosition.x, mainCamera.transform.localPosition.y, -rayInfoCameraWall.distance);
            hitCameraWall                      = true;
        }
        /// <summary>
        /// Adds value to the current local z as a relative step; light intensity then scales from
        /// 0.5 at zoomMax to 1.5 at zoomMin, e.g. -20 within -15 to -25 gives 1.0.
        /// </summary>
        private void SetCurrentZoom(float value) {
            mainCamera.transform.localPosition += new Vector3(0, 0, value);
            
            var progress = (Mathf.Abs(mainCamera.transform.localPosition.z) - Mathf.Abs(zoomMax)) / (Mathf.Abs(zoomMin) - Mathf.Abs(zoomMax));
            var intensity = Mathf.Lerp(0.5f, 1.5f, progress);
            foreach (var cameraFollowLight in cameraFollowLights) {
                if(cameraFollowLight == null) continue;
                cameraFollowLight.intensity = intensity;
            }
        }
        private float GetCurrentZoom() {
            return mainCamera.transform.localPosition.z;
        }
        /// <summary>
        /// Based on the target zoom, e.g. with a range of -25 to -15 and a target of -17 it returns
        /// 0.2; at zoomMax or closer it is held at 0.1.
        /// </summary>
        public float GetZoomRatio() {
            var progress = (targetZoom - zoomMin) / (zoomMax - zoomMin);
            return Mathf.Max(0.1f, 1f - progress);
        }
        public float GetRotationY() {
            return pivot.transform.localEulerAngles.y;
        }
        /// <summary>
        /// Midpoint of the current zoom range, e.g. -20 for -25 to -15.
        /// </summary>
        public float GetAvgZoom() {
            return Mathf.Lerp(zoomMin, zoomMax, 0.5f);
        }
        public PostProcessVolume GetGlobalPostProcessVolume() {
            return globalPostProcessVolume;
        }
    }
}
