/*
 * Deactivates itself once Start runs. While active, it forces its world rotation to 90 degrees
 * about X every frame, so it faces the same way whatever its parent does.
 */
using ZenveVik.Utils;
using DG.Tweening;
using Mechanicus.Dungeon.Data.Level;
using UnityEngine;
using UnityEngine.UI;

namespace Mechanicus.Dungeon.UI
{
    public class UINoosphereParticles : MonoBehaviour
    {
        private void Start()
        {
            gameObject.SetActive(false);
        }

        private void Update()
        {
            transform.rotation = Quaternion.Euler(new Vector3(90, 0, 0));
        }
    }
}
