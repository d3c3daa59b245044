using System.Collections.Generic;
using UnityEngine;

namespace Mechanicus.Dungeon.UI
{
    /// <summary>
    /// Canvas area that holds the HUD elements placed over the world, such as labels over units.
    /// Each element is made from a prefab, follows its target through a UIHud and is known by an
    /// id, the element itself when none is given, so it can be removed later.
    /// </summary>
    public class UIHudContainer : MonoBehaviour
    {
        private readonly Dictionary<object, UIHud> huds = new Dictionary<object, UIHud>();

        public UIHud Add(GameObject prefab, Transform targetToFollow, Camera hudCamera, object id = null)
        {
            UIHud hud = Create(prefab, hudCamera, ref id);
            hud.SetTarget(targetToFollow);
            return hud;
        }

        public UIHud Add(GameObject prefab, Vector3 targetToFollow, Camera hudCamera, object id = null)
        {
            UIHud hud = Create(prefab, hudCamera, ref id);
            hud.SetTarget(targetToFollow);
            return hud;
        }

        /// <summary>
        /// Removes the element added under that id. An element's own game object is accepted as
        /// well, whatever id it was added with.
        /// </summary>
        public bool Remove(object id)
        {
            Prune();
            if (id == null)
            {
                return false;
            }

            UIHud hud;
            if (!huds.TryGetValue(id, out hud))
            {
                GameObject hudObject = id as GameObject;
                object foundId = null;
                foreach (KeyValuePair<object, UIHud> pair in huds)
                {
                    if (hudObject != null && pair.Value.gameObject == hudObject)
                    {
                        foundId = pair.Key;
                        hud = pair.Value;
                        break;
                    }
                }
                if (foundId == null)
                {
                    return false;
                }
                id = foundId;
            }

            huds.Remove(id);
            hud.transform.SetParent(null, false);
            Destroy(hud.gameObject);
            return true;
        }

        /// <summary>
        /// Adding again under an id that is still in use replaces the previous element.
        /// </summary>
        private UIHud Create(GameObject prefab, Camera hudCamera, ref object id)
        {
            GameObject instance = Instantiate(prefab, transform);
            instance.transform.localScale = Vector3.one;
            UIHud hud = instance.GetComponent<UIHud>();
            if (hud == null)
            {
                hud = instance.AddComponent<UIHud>();
            }

            if (id == null)
            {
                id = instance;
            }
            else
            {
                Remove(id);
            }

            hud.Setup(id, GetComponent<RectTransform>(), hudCamera);
            huds[id] = hud;
            return hud;
        }

        private void Prune()
        {
            List<object> dead = null;
            foreach (KeyValuePair<object, UIHud> pair in huds)
            {
                if (pair.Value == null)
                {
                    if (dead == null)
                    {
                        dead = new List<object>();
                    }
                    dead.Add(pair.Key);
                }
            }

            if (dead != null)
            {
                foreach (object key in dead)
                {
                    huds.Remove(key);
                }
            }
        }
    }
}
