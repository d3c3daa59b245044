using Mechanicus.Dungeon.Blackbox;
using Mechanicus.Dungeon.Data.Level;
using UnityEngine;
using Xunit;
using ZenveVik.Engine3D;

namespace Game.Tests
{
    /// <summary>
    /// The battle camera as the scene holds it: a rig (CameraContainer) turning a pivot that carries the camera on its
    /// local -z, driven by the player's keys and wheel through the blackbox camera task.
    /// </summary>
    public class CameraContainerTests : EngineTest, System.IDisposable
    {
        const float ZoomMin = -60f;
        const float ZoomMax = -20f;
        const float ZoomCinematic = -8f;

        readonly CameraContainer camera;
        readonly Transform pivot;

        public CameraContainerTests()
        {
            Input.Clear();
            GameObject rig = new GameObject("CameraContainer");
            rig.SetActive(false);
            pivot = new GameObject("Pivot").transform;
            pivot.SetParent(rig.transform);
            pivot.localEulerAngles = new Vector3(50f, 0f, 0f);
            GameObject cameraObject = new GameObject("Main Camera");
            cameraObject.transform.SetParent(pivot);
            cameraObject.transform.localPosition = new Vector3(0f, 0f, -40f);
            Camera mainCamera = cameraObject.AddComponent<Camera>();
            mainCamera.fieldOfView = 30f;
            camera = rig.AddComponent<CameraContainer>();
            camera.mainCamera = mainCamera;
            camera.Set("pivot", pivot)
                .Set("zoomMin", ZoomMin)
                .Set("zoomMax", ZoomMax)
                .Set("zoomCinematic", ZoomCinematic)
                .Set("zoomMaxFoV", 50f)
                .Set("xRotationZoom", 60f)
                .Set("shake", cameraObject.AddComponent<CameraShake>());
            rig.SetActive(true);
            // The battle floor: 20 x 20 around the origin.
            camera.SetBounds(new Map(null, new Bounds(Vector3.zero, new Vector3(20f, 0f, 20f))));
        }

        void System.IDisposable.Dispose()
        {
            Input.Clear();
            BlackboxManager.SetCamera(null);
            Dispose();
        }

        float Zoom
        {
            get { return camera.mainCamera.transform.localPosition.z; }
        }

        // The battle gives the camera to the blackbox and switches its control on; its input context is set by the timeline.
        void ControlCamera()
        {
            // The pointer rests mid-screen, away from the edges that pan the view.
            Input.mousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
            BlackboxManager.SetCamera(camera);
            BlackboxManager.ActiveCamera();
            EngineLoop.Step();
        }

        void Hold(KeyCode key, int frames)
        {
            Input.Press(key);
            EngineLoop.Run(frames);
            Input.Release(key);
            EngineLoop.Step();
        }

        void Scroll(float value, int frames)
        {
            Input.SetAxis("Mouse ScrollWheel", value);
            EngineLoop.Run(frames);
            Input.SetAxis("Mouse ScrollWheel", 0f);
            EngineLoop.Run(10);
        }

        [Fact]
        public void KeysPanRotateAndWheelZoomsWithinTheLimits()
        {
            ControlCamera();

            // Panning right runs 20 units a second and stops at the floor's edge.
            Hold(KeyCode.D, 20);
            Assert.Equal(20f * 20f / 60f, camera.transform.position.x, 2);
            Hold(KeyCode.D, 60);
            Assert.Equal(new Vector3(10f, 0f, 0f), camera.transform.position);

            // A press of the rotate key turns the view a quarter.
            Hold(KeyCode.E, 1);
            EngineLoop.Run(30);
            Assert.Equal(90f, camera.GetRotationY(), 2);
            // The pan-left key turns nothing.
            Hold(KeyCode.A, 1);
            EngineLoop.Run(30);
            Assert.Equal(90f, camera.GetRotationY(), 2);

            // Each notch of the wheel zooms 2 units; the zoom stays between its limits.
            Scroll(1f, 3);
            Assert.Equal(-34f, Zoom, 2);
            Scroll(1f, 30);
            Assert.Equal(ZoomMax, Zoom, 2);
            Scroll(-1f, 40);
            Assert.Equal(ZoomMin, Zoom, 2);
        }
    

        // With the close-up on, zooming past the nearest zoom drops the camera into the close-up (tilted, lowered, wider
        // view); zooming out of it lands back in the range. Held Shift leaves the wheel to the depth of field there.
        [Fact]
        public void ZoomPastTheNearestEntersTheCloseUpAndZoomingOutLeavesIt()
        {
            camera.Set("zoomCinematicToggler", true);
            ControlCamera();

            Scroll(1f, 10);
            Assert.Equal(ZoomMax, Zoom, 2);
            Assert.False(camera.cinematicModActive);

            Scroll(1f, 1);
            EngineLoop.Run(30);
            Assert.True(camera.cinematicModActive);
            Assert.Equal(ZoomCinematic, Zoom, 2);
            Assert.Equal(-2.5f, camera.mainCamera.transform.localPosition.y, 2);
            Assert.Equal(50f, camera.mainCamera.fieldOfView, 2);

            Input.Press(KeyCode.LeftShift);
            Scroll(-1f, 1);
            Input.Release(KeyCode.LeftShift);
            Assert.Equal(ZoomCinematic, Zoom, 2);

            Scroll(-1f, 1);
            EngineLoop.Run(30);
            Assert.False(camera.cinematicModActive);
            Assert.Equal(ZoomMax, Zoom, 2);
            Assert.Equal(0f, camera.mainCamera.transform.localPosition.y, 2);
            Assert.Equal(30f, camera.mainCamera.fieldOfView, 2);
        }

        // Reinforcement view looks straight down in its own zoom range; leaving it gives the range back, with the zoom
        // at its middle and the pitch the scene gave.
        [Fact]
        public void ReinforcementViewHasItsOwnZoomRangeAndLeavingItRestoresTheView()
        {
            ControlCamera();

            camera.SetState(CameraContainer.MOD.REINFORCEMENT);
            EngineLoop.Run(40);
            Assert.Equal(-25f, Zoom, 2);
            Assert.Equal(90f, pivot.eulerAngles.x, 1);
            Assert.Equal(50f, camera.mainCamera.fieldOfView, 2);
            Scroll(1f, 20);
            Assert.Equal(-15f, Zoom, 2);

            camera.SetState(CameraContainer.MOD.RESTRICTED);
            EngineLoop.Run(40);
            Assert.Equal((ZoomMin + ZoomMax) / 2f, Zoom, 2);
            Assert.Equal(50f, pivot.eulerAngles.x, 1);
            Assert.Equal(30f, camera.mainCamera.fieldOfView, 2);
            Scroll(-1f, 20);
            Assert.Equal(ZoomMin, Zoom, 2);
        }

        // A camera wall between the pivot and the camera pulls the camera in front of it, and the wheel cannot push it
        // back through; zooming in still works.
        [Fact]
        public void CameraWallPullsTheCameraInAndStopsZoomingOut()
        {
            GameObject wall = new GameObject("Wall");
            wall.layer = Engine3DLayer.GetLayerIndex(EngineConfig.ENVIRONMENT.CameraWall);
            wall.transform.position = pivot.TransformPoint(new Vector3(0f, 0f, -30f));
            wall.transform.rotation = pivot.rotation;
            wall.AddComponent<BoxCollider>().size = new Vector3(10f, 10f, 1f);
            ControlCamera();

            EngineLoop.Run(5);
            Assert.Equal(-29.5f, Zoom, 1);

            Scroll(-1f, 10);
            Assert.Equal(-29.5f, Zoom, 1);

            Scroll(1f, 2);
            Assert.Equal(-25.5f, Zoom, 1);
        }

        // Scenery between the camera and a watched unit fades out, with the pieces attached to it; once the unit walks
        // out from behind it, it shows again.
        [Fact]
        public void SceneryHidingAWatchedUnitFadesWithItsAttachedPiecesAndShowsAgain()
        {
            Vector3 cameraPosition = camera.mainCamera.transform.position;
            GameObject unit = new GameObject("Unit");
            camera.AddMainObject(unit.transform);
            FadeObjectContainer pillar = Scenery("Pillar", Vector3.Lerp(cameraPosition, Vector3.zero, 0.5f), true);
            FadeObjectContainer roof = Scenery("Roof", new Vector3(50f, 0f, 50f), false);
            FadeObjectContainer wall = Scenery("Wall", new Vector3(-50f, 0f, 50f), false);
            pillar.Set("attachedObjects", new System.Collections.Generic.List<FadeObjectContainer> { roof });

            EngineLoop.Run(40);
            Assert.Equal(0.15f, pillar.Wired<float>("value"), 2);
            Assert.Equal(0.15f, roof.Wired<float>("value"), 2);
            Assert.Equal(1f, wall.Wired<float>("value"), 2);

            unit.transform.position = new Vector3(8f, 0f, 8f);
            EngineLoop.Run(40);
            Assert.Equal(1f, pillar.Wired<float>("value"), 2);
            Assert.Equal(1f, roof.Wired<float>("value"), 2);
        }

        FadeObjectContainer Scenery(string name, Vector3 position, bool solid)
        {
            GameObject piece = new GameObject(name);
            piece.transform.position = position;
            GameObject mesh = new GameObject("Mesh");
            mesh.transform.SetParent(piece.transform, false);
            mesh.layer = Engine3DLayer.GetLayerIndex(EngineConfig.ENVIRONMENT.Fade);
            mesh.AddComponent<MeshRenderer>();
            if (solid)
                mesh.AddComponent<BoxCollider>().size = new Vector3(2f, 2f, 2f);
            return piece.AddComponent<FadeObjectContainer>();
        }

        // A blow shakes the view, which comes back to rest where the zoom left it, even when the player zoomed during
        // the shake; a blocking shake takes no other shake until it has died out.
        [Fact]
        public void ShakeDiesOutAndLeavesTheZoomMadeMeanwhile()
        {
            camera.Set("zoomCinematicToggler", true);
            ControlCamera();
            Scroll(1f, 10);

            BlackboxManager.timeline.Append(new Mechanicus.Dungeon.Timelines.StepCameraShake(camera, 3f),
                Mechanicus.Dungeon.Timelines.TimelineConfig.LAYER.DEFAULT, Mechanicus.Dungeon.Timelines.TimelineConfig.SUB_LAYER.DEFAULT);
            EngineLoop.Step();
            Assert.NotEqual(Vector3.zero, camera.mainCamera.transform.localPosition - new Vector3(0f, 0f, ZoomMax));
            Scroll(1f, 1);
            EngineLoop.Run(60);

            Assert.True(camera.cinematicModActive);
            Assert.Equal(new Vector3(0f, -2.5f, ZoomCinematic), camera.mainCamera.transform.localPosition);
            Assert.Equal(-30f, camera.mainCamera.transform.localEulerAngles.x - 360f, 1);

            CameraShake shake = camera.mainCamera.GetComponent<CameraShake>();
            camera.ShakeBlock(1f);
            camera.Shake(3f);
            Assert.Equal(1f, shake.Wired<float>("trauma"));
            EngineLoop.Run(60);
            Assert.Equal(0f, shake.Wired<float>("trauma"));
            camera.Shake(3f);
            Assert.Equal(3f, shake.Wired<float>("trauma"));
        }

        // Centring on a unit glides to it, stopping at the floor's edge; while the step holds the control, the pan keys
        // cannot break the glide, and they pan again once it has ended.
        [Fact]
        public void CentringGlidesToTheFloorEdgeAndHoldsTheKeysMeanwhile()
        {
            ControlCamera();
            bool arrived = false;
            BlackboxManager.timeline.Append(
                new Mechanicus.Dungeon.Timelines.StepCameraCenter(camera, new Vector3(-30f, 0f, 5f), 0f, 20f, () => arrived = true).DisableControlCamera(),
                Mechanicus.Dungeon.Timelines.TimelineConfig.LAYER.DEFAULT, Mechanicus.Dungeon.Timelines.TimelineConfig.SUB_LAYER.DEFAULT);

            Hold(KeyCode.D, 10);
            Assert.True(EngineLoop.RunUntil(() => BlackboxManager.timeline.IsEmpty(), 60));
            Assert.True(arrived);
            Assert.True(Vector3.Distance(new Vector3(-10f, 0f, 5f), camera.transform.position) < 0.01f, camera.transform.position.ToString());

            Hold(KeyCode.D, 3);
            Assert.Equal(-10f + 3f * 20f / 60f, camera.transform.position.x, 2);
        }
    }
}
