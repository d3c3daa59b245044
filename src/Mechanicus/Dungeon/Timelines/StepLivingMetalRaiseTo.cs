/*
 * Raises or lowers a living-metal block to a height above its base position and sizes a pillar
 * below it. The pillar is built from the room library prefab the first time and parented to the
 * block. A box collider is added when the height is positive and removed when it is not. A
 * duration of 0 or less applies everything inside Start; otherwise a DOTween local-Y move applies
 * it in its callbacks.
 */
using System;
using DG.Tweening;
using UnityEngine;
using ZenveVik.Engine3D;
using ZenveVik.AssetLibrary;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Data.Libraries;

namespace Mechanicus.Dungeon.Timelines
{
    public class StepLivingMetalRaiseTo : Step
    {
        protected readonly LivingMetal livingMetal;
        protected float height;
        protected float duration;
        /// <summary>
        /// Runs when the change ends: directly on the instant path, or from the tween's OnComplete
        /// or OnKill.
        /// </summary>
        Action onEnded;

        public StepLivingMetalRaiseTo(LivingMetal livingMetal, float height, float duration, Action onEnded)
        {
            this.livingMetal = livingMetal;
            this.height = height;
            this.duration = duration;
            this.onEnded = onEnded;
        }

        public override void Start()
        {
            if(livingMetal.pillarInstance == null)
            {
                livingMetal.pillarInstance = GameObject.Instantiate(AssetLibrary.Get<RoomLibrary>().prefabLivingMetal);
                livingMetal.pillarInstance.transform.SetParent(livingMetal.transform);
                livingMetal.pillarInstance.SetActive(false);
            }

            BoxCollider collider = livingMetal.pillarInstance.GetComponentInChildren<BoxCollider>();
            if (height > 0f)
            {
                if (collider == null)
                {
                    // The new collider's layer comes from the obstacle type for the target height,
                    // and its size is 1 by height by 1. An existing collider is reused untouched,
                    // so it keeps its earlier size and layer.
                    GameObject colliderGameObject = new GameObject() { name = "Collider", layer = Engine3DLayer.GetLayerIndex(livingMetal.GetObstacleType(height)) };
                    colliderGameObject.transform.SetParent(livingMetal.pillarInstance.transform);
                    colliderGameObject.transform.localPosition = Vector3.zero;
                    colliderGameObject.transform.localScale = Vector3.one;
                    collider = colliderGameObject.AddComponent<BoxCollider>();
                    collider.center = Vector3.zero;
                    collider.size = new Vector3(1f, height, 1f);
                }
            }
            else if(collider != null)
            {
                // A height of 0 or less destroys the collider's whole GameObject, not just the
                // component.
                GameObject.Destroy(collider.gameObject);
            }
            
            if(duration <= 0)
            {
                // The block's Y becomes its base Y plus the height while X and Z are kept. For
                // example, base 0.5 and height 2 give 2.5.
                livingMetal.transform.localPosition = new Vector3(livingMetal.transform.localPosition.x, livingMetal.baseLocalPosition.y + height, livingMetal.transform.localPosition.z);
                livingMetal.pillarInstance.SetActive(true);
                livingMetal.pillarInstance.transform.localScale = new Vector3(livingMetal.Dimensions.x, 1, livingMetal.Dimensions.z);
                if (height >= livingMetal.data.height)
                {
                    // The pillar is centred half the height below the block, with its first child
                    // scaled to the height on Y. For example, height 2 puts it at local Y -1 with
                    // a child scale of 2.
                    livingMetal.pillarInstance.transform.localPosition = new Vector3(0, -height / 2f, 0);
                    livingMetal.pillarInstance.transform.GetChild(0).localScale = new Vector3(1, height, 1f);
                }
                livingMetal.data.height = height;
                livingMetal.pillarInstance.transform.localPosition = new Vector3(0, -height / 2f, 0);
                livingMetal.pillarInstance.transform.GetChild(0).localScale = new Vector3(1, height, 1f);
                
                // A stored height of exactly 0 hides the pillar again after the layout.
                if (livingMetal.data.height.Equals(0f))
                {
                    livingMetal.pillarInstance.SetActive(false);
                }

                if (onEnded != null)
                {
                    onEnded();
                }
            }
            else
            {                
                // Killing tweens on the block's transform first lets a new raise replace one still
                // in progress. That kill fires the older step's OnKill and its onEnded.
                livingMetal.transform.DOKill();
                livingMetal.transform.DOLocalMoveY(livingMetal.baseLocalPosition.y + height, duration)
                .SetEase(Ease.OutSine)
                .OnStart(() =>
                {
                    livingMetal.pillarInstance.SetActive(true);
                    livingMetal.pillarInstance.transform.localScale = new Vector3(livingMetal.Dimensions.x, 1, livingMetal.Dimensions.z);
                    // On a rise the pillar is laid out for the new height as the tween begins. On
                    // a fall the old layout stays until completion.
                    if (height >= livingMetal.data.height)
                    {
                        livingMetal.pillarInstance.transform.localPosition = new Vector3(0, -height / 2f, 0);
                        livingMetal.pillarInstance.transform.GetChild(0).localScale = new Vector3(1, height, 1f);
                    }
                })
                .OnComplete(() =>
                {
                    livingMetal.data.height = height;
                    livingMetal.pillarInstance.transform.localPosition = new Vector3(0, -height / 2f, 0);
                    livingMetal.pillarInstance.transform.GetChild(0).localScale = new Vector3(1, height, 1f);
                    if (livingMetal.data.height.Equals(0f))
                    {
                        livingMetal.pillarInstance.SetActive(false);
                    }

                    if (onEnded != null)
                    {
                        onEnded();
                    }
                })
                .OnKill(() =>
                {
                    // A killed tween still runs onEnded but leaves data.height and the pillar
                    // layout unchanged.
                    if(onEnded != null)
                    {
                        onEnded();
                    }
                });
            }
            
        }

        /// <summary>
        /// Update does not wait for the tween, so the timeline moves on while the block is still
        /// moving. onEnded is the signal that it has stopped.
        /// </summary>
        public override bool Update(float deltaTime)
        {
            return true;
        }

        public override void End()
        {

        }

    }
}
