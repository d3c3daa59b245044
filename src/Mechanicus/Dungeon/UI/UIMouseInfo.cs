/*
 * Builds a tooltip that follows the mouse, made from lines added one at a time. AddLine creates
 * each line from the prefab under the container. Show displays the box only once at least one line
 * exists, and it refreshes the ContentSizeFitter layout of each line and then of the container so
 * the box fits its text. Hide empties both the list and the child objects before deactivating.
 */
using Mechanicus.Dungeon.Data.Level;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Mechanicus.Dungeon.UI
{
    public class UIMouseInfo : MonoBehaviour, IUIElement
    {
        private RectTransform rectTransform;
        public GameObject prefabUIMouseInfoLine;
        public GameObject container;

		private readonly List<UIMouseInfoLine> lines = new List<UIMouseInfoLine>();

        public void Initialize()
        {
            rectTransform = GetComponent<RectTransform>();
        }

        public void Hide()
        {
            Remove();
            gameObject.SetActive(false);
        }

        public void Remove()
        {
            lines.Clear();
            // Destroy takes effect at the end of the frame, so the children stay under container
            // until then even though the list is already empty.
            foreach(Transform chi in container.transform)
            {
                Destroy(chi.gameObject);
            }
        }

        private void Update()
        {
            // Offsets the box 16 right and 8 up from the cursor, e.g. a mouse at (100, 200) gives
            // (116, 208).
            rectTransform.anchoredPosition = UnityEngine.Input.mousePosition + new Vector3(16f, 8f);
        }

        public void AddLine(
            string text,
            Color color
        ){
            GameObject obj = Instantiate(prefabUIMouseInfoLine);
            obj.transform.SetParent(container.transform);
            // Resets position and scale after reparenting, because SetParent keeps the world
            // transform by default.
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            UIMouseInfoLine line = obj.GetComponent<UIMouseInfoLine>();
            lines.Add(line);
            line.label.text = text;
            line.color = color;
            // Sizes the new line before the container, so the container measures the line at its
            // new size.
            obj.GetComponent<ContentSizeFitter>().SetLayoutHorizontal();
            obj.GetComponent<ContentSizeFitter>().SetLayoutVertical();
            container.GetComponent<ContentSizeFitter>().SetLayoutHorizontal();
            container.GetComponent<ContentSizeFitter>().SetLayoutVertical();
            // Moves the box to the cursor now instead of waiting for the next frame.
            Update();
        }

        public void Show()
        {
            // With no lines the tooltip stays hidden.
            if(lines.Count <= 0)
            {
                return;
            }
            gameObject.SetActive(true);
            foreach(UIMouseInfoLine _line in lines)
            {
                _line.GetComponent<ContentSizeFitter>().SetLayoutHorizontal();
                _line.GetComponent<ContentSizeFitter>().SetLayoutVertical();
            }
            container.GetComponent<ContentSizeFitter>().SetLayoutHorizontal();
            container.GetComponent<ContentSizeFitter>().SetLayoutVertical();
            Update();
        }
    }
}
