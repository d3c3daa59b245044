/*
 * Column of active canticles shown during battle. AddCanticle plays a sound, reveals the panel and
 * instantiates a UICanticleBattle under the container. It wires that entry's hover callbacks to
 * show or hide a single shared preview card. RemoveCanticle destroys every child whose canticle is
 * the given reference, clearing its callbacks first.
 */
using DG.Tweening;
using Mechanicus.Data.Canticles;
using Mechanicus.UI;
using UnityEngine;

namespace Mechanicus.Dungeon.UI
{
    public class UICanticleActive : MonoBehaviour, IUIElement
    {
        #region Editor
        public RectTransform container = null;
        public UICanticleBattle prCanticleBattle = null;
        public UICanticleCard canticleCardActive = null;
        #endregion

        #region IUIElement
        public void Initialize()
        {
            Hide();
        }

        public void Hide()
        {
            gameObject.SetActive(false);
            canticleCardActive.Hide();
        }
        #endregion


        public void AddCanticle(Canticle canticle)
        {
            gameObject.SafePlayOneShot("event:/UI/M_UI_Cantiques_Avant_Fight_insert_sur_la_gauche");
            gameObject.SetActive(true);

            UICanticleBattle btn = Instantiate(prCanticleBattle, container.transform);
            btn.Show(canticle);
            btn.onPointerEnter = PreviewCanticle;
            btn.onPointerExit = UnPreviewCanticle;
        }

        public void RemoveCanticle(Canticle canticle)
        {
            // The loop does not stop at the first match, so every entry holding the same canticle
            // is removed. Unity defers Destroy to the end of the frame, so the child enumeration
            // is not disturbed.
            foreach (Transform child in container.transform)
            {
                UICanticleBattle btn = child.GetComponent<UICanticleBattle>();
                if (btn == null) { continue; }

                if (btn.canticle == canticle)
                {
                    btn.onPointerEnter = null;
                    btn.onPointerExit = null;
                    Destroy(child.gameObject);
                }
            }
        }

        public void PreviewCanticle(UICanticleBattle canticleBattle)
        {
            canticleCardActive.Initialize(canticleBattle.canticle);
            canticleCardActive.Show();

            canticleCardActive.transform.DOKill();

            // The card's x is fixed at -750 and its y is the hovered entry's y plus 400; for
            // example, an entry at y -100 puts the card at (-750, 300).
            canticleCardActive.GetComponent<RectTransform>().anchoredPosition = new Vector2(-750, canticleBattle.GetComponent<RectTransform>().anchoredPosition.y + 400);
        }
        
        public void UnPreviewCanticle()
        {
            canticleCardActive.Hide();
        }
        
    }
}
