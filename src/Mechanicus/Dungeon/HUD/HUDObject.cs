using System.Collections.Generic;
using UnityEngine;

namespace Mechanicus.Dungeon.HUD
{
    /// <summary>
    /// Container of the world HUD that objects shown over the board are placed under. Show makes a
    /// copy of a prefab under it, known by an id, and Hide destroys it; showing an id again moves
    /// its object instead of making another.
    /// </summary>
    public class HUDObject : MonoBehaviour
    {
        private readonly Dictionary<object, GameObject> objects = new Dictionary<object, GameObject>();

        /// <summary>
        /// Places the object of the id at the position, turned towards lookAt (when it differs from
        /// the position) and scaled; the prefab is copied the first time.
        /// </summary>
        public GameObject Show(object id, GameObject prefab, Vector3 position, Vector3 lookAt, Vector3 scale)
        {
            GameObject shown = Get(id);
            if (shown == null)
            {
                if (prefab == null)
                {
                    return null;
                }

                shown = Instantiate(prefab, transform);
                objects[id] = shown;
            }

            shown.transform.position = position;
            Vector3 direction = lookAt - position;
            if (direction.sqrMagnitude > 1e-6f)
            {
                shown.transform.rotation = Quaternion.LookRotation(direction);
            }
            shown.transform.localScale = scale;
            shown.SetActive(true);
            return shown;
        }

        /// <summary>
        /// Destroys the object of the id; an unknown id is ignored.
        /// </summary>
        public void Hide(object id)
        {
            GameObject shown;
            if (id == null || !objects.TryGetValue(id, out shown))
            {
                return;
            }

            objects.Remove(id);
            if (shown != null)
            {
                Destroy(shown);
            }
        }

        public GameObject Get(object id)
        {
            GameObject shown;
            if (id == null || !objects.TryGetValue(id, out shown))
            {
                return null;
            }
            if (shown == null)
            {
                objects.Remove(id);
                return null;
            }
            return shown;
        }
    }
}
