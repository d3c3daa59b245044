/*
 * Keeps a UI element over a world object each frame and scales it by how much nearer or farther
 * the object is than it was at Start. The camera is found by tag among the root objects of the
 * ArkGlobal scene, with the main camera as fallback. Position goes from viewport space into the
 * parent canvas's size.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace Mechanicus.ArkMechanicus.UI
{
    public class UIFollowWorldTarget : MonoBehaviour
    {
        public string cameraTagName;

        private Camera cameraAttached;
        private RectTransform canvasRectTransform;

        [SerializeField] GameObject target;
        RectTransform rectTransform;
        float distanceFromCamera;

        void Awake()
        {
            rectTransform = GetComponent<RectTransform>();
            // The parent canvas rect supplies the size used to turn viewport points into canvas
            // coordinates.
            canvasRectTransform = rectTransform.GetComponentInParent<Canvas>().GetComponent<RectTransform>();
        }

        void Start()
        {
            Scene scene = SceneManager.GetSceneByName("ArkGlobal");
            if (scene.isLoaded)
            {
                GameObject[] sceneRoot = scene.GetRootGameObjects();
                foreach (GameObject go in sceneRoot)
                {
                    // Inactive cameras are searched too; the break leaves only the inner loop, so
                    // a match under a later root object replaces an earlier one.
                    Camera[] cameras = go.GetComponentsInChildren<Camera>(true);
                    foreach (Camera camera in cameras)
                    {
                        if (camera.CompareTag(cameraTagName))
                        {
                            cameraAttached = camera;
                            break;
                        }
                    }
                }
            }


            if (cameraAttached == null) 
            {
                Debug.Log(cameraTagName + " not found");
                cameraAttached = Camera.main;
            }

            //Get distance between target and camera, so we can scale the UI element accordingly
            distanceFromCamera = Vector3.Distance(target.transform.position, cameraAttached.transform.position);
        }

        /** Set the UI position over the target */
        void LateUpdate()
        {
            if (cameraAttached == null)
                return;

            Vector2 screenPoint = Vector2.zero;
            if (target != null)
            {
                screenPoint = cameraAttached.WorldToViewportPoint(target.transform.position); //World position to Viewport (0,0) bottom left (1,1) top right
            }

            // Viewport 0..1 is shifted so the canvas centre is 0: on a 1920x1080 canvas, viewport
            // (0.75, 0.5) gives (480, 0), rounded to whole units.
            Vector3 canvasSizePosition = new Vector3(
                                            Mathf.RoundToInt((screenPoint.x * canvasRectTransform.sizeDelta.x) - canvasRectTransform.sizeDelta.x * 0.5f),
                                            Mathf.RoundToInt((screenPoint.y * canvasRectTransform.sizeDelta.y) - canvasRectTransform.sizeDelta.y * 0.5f),
                                            0);

            rectTransform.anchoredPosition3D = canvasSizePosition;
            // Scale is the Start distance over the current distance, so a target twice as far away
            // as at Start is drawn at half size.
            rectTransform.localScale = Vector3.one * (distanceFromCamera / Vector3.Distance(target.transform.position, cameraAttached.transform.position));
        }
    }
}
