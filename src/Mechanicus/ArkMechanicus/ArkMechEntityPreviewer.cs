/*
 * Renders a spawned entity model into its own texture for UI previews. Awake clones the camera's
 * assigned texture so that instances don't share one. It also spaces instances 200 units apart at
 * a height of 2000, using a static counter. SetEntity swaps the model and the camera framing, and
 * OnDestroy frees the texture.
 */
using Mechanicus.ArkMechanicus.Entities;
using Mechanicus.Saves;
using UnityEngine;

namespace Mechanicus.ArkMechanicus
{
    public class ArkMechEntityPreviewer : MonoBehaviour
    {
        private static int previewObjectNumber;

        private GameObject model;
        private EntityData currentEntityData;

        public Camera previewCamera;
        private Vector3 baseCameraPosition;
        private RenderTexture renderTexture;

        private void Awake()
        {
            // Building a new texture from the serialized target gives this instance its own render
            // target, which OnDestroy releases and destroys.
            RenderTexture tex = new RenderTexture(previewCamera.targetTexture);
            previewCamera.targetTexture = tex;
            renderTexture = tex;
            transform.position = new Vector3(previewObjectNumber * 200, 2000f, 0f);
            previewObjectNumber++;
            baseCameraPosition = previewCamera.transform.localPosition;
        }

        private void OnDestroy()
        {
            previewObjectNumber--;
            if (renderTexture != null)
            {
                renderTexture.Release();
                Destroy(renderTexture);
            }
        }

        public void SetEntity(EntityData entity)
        {
            // Passing the entity already shown keeps the existing model instead of spawning it
            // again.
            if (entity == currentEntityData)
            {
                return;
            }

            currentEntityData = entity;

            if (model != null)
            {
                Destroy(model.gameObject);
            }

            model = entity.SpawnGameObject();
            model.transform.SetParent(this.transform);
            model.transform.localPosition = Vector3.zero;

            // Kastelan robots get the camera at twice its base offset and the model shifted half a
            // unit along -x and -z. Other entities reset the camera to its base position.
            if (entity is KastelanRobotData)
            {
                previewCamera.transform.localPosition = baseCameraPosition * 2f;
                model.transform.localPosition -= Vector3.right / 2f + Vector3.forward / 2f;
            }
            else
            {
                previewCamera.transform.localPosition = baseCameraPosition;
            }
        }

        public RenderTexture GetRenderTexture()
        {
            return previewCamera.targetTexture;
        }
    }
}
