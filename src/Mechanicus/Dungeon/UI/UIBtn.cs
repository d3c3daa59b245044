/*
 * Abstract base for hover-highlighted image buttons. Awake gives the image the normal tint at 0.8
 * alpha and shows the normal border. Pointer enter switches to the hover border and raises alpha
 * to 1, and pointer exit puts both back. Each pointer handler returns early while the Unity Button
 * is not interactable, so SetInteractable decides whether any hover look appears; it also
 * recolours the image with the disabled or normal tint. Subclasses override the virtual handlers
 * and call base to keep this behaviour.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Mechanicus.Dungeon.UI
{
    public abstract class UIBtn : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
    {
        [SerializeField]
        protected Image image = null;
        [SerializeField]
        protected Button button = null;
        [SerializeField]
        public Image borderNormal = null;
        [SerializeField]
        public Image borderHover = null;
        /// <summary>
        /// Only the RGB of these tints is used, because every assignment below forces alpha to 0.8
        /// or 1. An alpha set in the inspector has no effect.
        /// </summary>
        public Color colorDisabled = new Color ( 0.5f, 0.5f, 0.5f );
        public Color colorNormal = Color.white;

        #region MonoBehaviour
        protected virtual void Awake()
        {
           
            if (image != null)
            {
                image.color = new Color ( colorNormal.r, colorNormal.g, colorNormal.b, 0.8f ); 
            }
            if (borderNormal != null) { borderNormal.gameObject.SetActive(true); }
            if (borderHover != null) { borderHover.gameObject.SetActive(false); }
        }
        #endregion

        public void Show()
        {
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        // permet de definir si les toutes les interactions du boutons sont possibles ou pas 
        public void SetInteractable(bool interactable)
        {
            // button must be assigned, since it is dereferenced here and in every pointer handler
            // without a null check.
            button.interactable = interactable;
            if(interactable)
            {
                if(image != null)
                {
                    image.color = new Color(colorNormal.r, colorNormal.g, colorNormal.b, 0.8f);
                }
            }
            else
            {
                if (image != null)
                {
                    image.color = new Color(colorDisabled.r, colorDisabled.g, colorDisabled.b, 0.8f);
                }
            }
        }

        #region IPointerEnterHandler
        public virtual void OnPointerEnter(PointerEventData eventData)
		{
            // Returning here keeps a disabled button in its disabled tint; otherwise the hover
            // branch would overwrite colorDisabled with colorNormal.
            if (!button.interactable) { return; }

			if (borderHover != null)
			{
				borderHover.gameObject.SetActive(true);
			}
			if (borderNormal != null)
			{
				borderNormal.gameObject.SetActive (false);
			}
            if (image != null)
            {
                image.color = new Color( colorNormal.r, colorNormal.g, colorNormal.b, 1f);
            }
		}
        #endregion

        #region IPointerExitHandler
        public virtual void OnPointerExit(PointerEventData eventData)
		{
            // The shared mouse tooltip is hidden before the interactable check, so leaving a
            // disabled button still clears a description shown by another handler.
            UIManager.GetUI<UIMouseInfo>().Hide();

			if (!button.interactable) { return; }

			if (borderHover != null)
			{
				borderHover.gameObject.SetActive(false);
			}
			if (borderNormal != null)
			{
				borderNormal.gameObject.SetActive (true);
			}
            if (image != null)
            {
                image.color = new Color( colorNormal.r, colorNormal.g, colorNormal.b, .8f);
            }
		}
        #endregion

        #region IPointerClickHandler
        public virtual void OnPointerClick(PointerEventData eventData)
		{
            // A click sets full alpha, the same as hover, and the image stays at 1 until
            // OnPointerExit returns it to 0.8.
            if (!button.interactable) { return; }
            if (image != null)
            {
                image.color = new Color( colorNormal.r, colorNormal.g, colorNormal.b, 1f);
            }
		}
        #endregion

    }
}
