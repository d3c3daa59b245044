using System.Collections.Generic;
using Mechanicus.Dungeon.Data.Libraries;
using UnityEngine;
using ZenveVik.AssetLibrary;
using ZenveVik.PathFinding;

namespace Mechanicus.Dungeon.HUD
{
    /// <summary>
    /// Glitch marks laid on grid tiles of the world HUD, one per tile, made from the tile glitch
    /// prefab of the HUD library (or the one set here). While they run, each mark flickers: it
    /// hides and shows again at random intervals. Stopping keeps the marks for the next start.
    /// </summary>
    public class HUDTileGlitches : MonoBehaviour
    {
        [SerializeField]
        private GameObject prefabTileGlitch;

        /// <summary>
        /// Height of the marks above the tiles, so they are not hidden by the floor.
        /// </summary>
        [SerializeField]
        private float heightOffset = 0.02f;

        [SerializeField]
        private Vector2 visibleDuration = new Vector2(0.3f, 1.2f);

        [SerializeField]
        private Vector2 hiddenDuration = new Vector2(0.05f, 0.2f);

        private readonly List<GameObject> glitches = new List<GameObject>();
        private readonly List<float> timers = new List<float>();
        private readonly List<GridNode> gridNodes = new List<GridNode>();
        private int count;

        /// <summary>
        /// Lays a mark on each tile; the marks of an earlier start are moved to the new tiles.
        /// </summary>
        public void StartGlitches(IList<GridNode> nodes)
        {
            StopGlitches();
            if (nodes == null)
            {
                return;
            }

            GameObject prefab = GetPrefab();
            foreach (GridNode gridNode in nodes)
            {
                if (gridNode == null)
                {
                    continue;
                }

                GameObject glitch = GetGlitch(count, prefab);
                if (glitch == null)
                {
                    break;
                }

                glitch.transform.position = gridNode.Position + Vector3.up * heightOffset;
                glitch.SetActive(true);
                timers[count] = Random.Range(visibleDuration.x, visibleDuration.y);
                gridNodes.Add(gridNode);
                count++;
            }
        }

        public void StopGlitches()
        {
            for (int i = 0; i < glitches.Count; i++)
            {
                if (glitches[i] != null)
                {
                    glitches[i].SetActive(false);
                }
            }
            gridNodes.Clear();
            count = 0;
        }

        private void Update()
        {
            for (int i = 0; i < count; i++)
            {
                GameObject glitch = glitches[i];
                if (glitch == null)
                {
                    continue;
                }

                timers[i] -= Time.deltaTime;
                if (timers[i] > 0f)
                {
                    continue;
                }

                bool visible = !glitch.activeSelf;
                glitch.SetActive(visible);
                timers[i] = visible
                    ? Random.Range(visibleDuration.x, visibleDuration.y)
                    : Random.Range(hiddenDuration.x, hiddenDuration.y);
            }
        }

        private GameObject GetPrefab()
        {
            if (prefabTileGlitch != null)
            {
                return prefabTileGlitch;
            }

            HUDLibrary library = AssetLibrary.Get<HUDLibrary>();
            return library != null ? library.prefabHUDTileGlitch : null;
        }

        private GameObject GetGlitch(int index, GameObject prefab)
        {
            if (index < glitches.Count && glitches[index] != null)
            {
                return glitches[index];
            }

            if (prefab == null)
            {
                return null;
            }

            GameObject glitch = Instantiate(prefab, transform);
            if (index < glitches.Count)
            {
                glitches[index] = glitch;
            }
            else
            {
                glitches.Add(glitch);
                timers.Add(0f);
            }
            return glitch;
        }
    }
}
