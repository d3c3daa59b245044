using System.Collections.Generic;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Entities;
using UnityEngine;
using ZenveVik.AssetLibrary;

namespace Mechanicus.Dungeon.HUD
{
    /// <summary>
    /// Buff bar of a unit's HUD: one icon per buff shown in the interface, and the world object of
    /// the buffs that have one (a shield, a mark...), placed on the unit. Icons and objects come
    /// from the buff's graphics in the buff library; a buff without an icon prefab there uses the
    /// default icon set here.
    /// </summary>
    public class HUDBuff : MonoBehaviour
    {
        [SerializeField]
        private HUDBuffIcon prefabIconDefault;

        /// <summary>
        /// Parent of the icons; the bar itself when unset.
        /// </summary>
        [SerializeField]
        private Transform iconContainer;

        private readonly List<HUDBuffIcon> icons = new List<HUDBuffIcon>();
        private readonly List<WorldBuffObject> worldObjects = new List<WorldBuffObject>();

        private INodeBuffable nodeBuffable;

        /// <summary>
        /// Shows the buff of the unit; a copy of the buff already shown is not shown twice.
        /// </summary>
        public void Add(INodeBuffable nodeBuffable, Buff buff)
        {
            if (buff == null)
            {
                return;
            }

            this.nodeBuffable = nodeBuffable;
            CleanDestroyed();

            BuffGraphicData graphicData = GetGraphicData(buff);

            if (buff.ShowInUi() && FindIcon(buff) == null)
            {
                HUDBuffIcon prefab = graphicData != null && graphicData.prefabIconObject != null ? graphicData.prefabIconObject : prefabIconDefault;
                if (prefab != null)
                {
                    HUDBuffIcon icon = Instantiate(prefab, iconContainer != null ? iconContainer : transform);
                    icon.Setup(buff);
                    icon.Show();
                    icons.Add(icon);
                }
            }

            if (graphicData != null && graphicData.prefabWorldObject != null && FindWorldObject(nodeBuffable, buff) == null)
            {
                Transform parent = HUDManager.HUDWorld != null ? HUDManager.HUDWorld.transform : null;
                WorldBuffObject worldObject = parent != null ? Instantiate(graphicData.prefabWorldObject, parent) : Instantiate(graphicData.prefabWorldObject);
                worldObject.Setup(nodeBuffable, buff);
                worldObjects.Add(worldObject);
            }
        }

        /// <summary>
        /// Removes the icon and the world object of that copy of the buff.
        /// </summary>
        public void Remove(Buff buff)
        {
            if (buff == null)
            {
                return;
            }

            for (int i = icons.Count - 1; i >= 0; i--)
            {
                HUDBuffIcon icon = icons[i];
                if (icon == null)
                {
                    icons.RemoveAt(i);
                }
                else if (icon.Shows(buff))
                {
                    icons.RemoveAt(i);
                    icon.Remove();
                }
            }

            for (int i = worldObjects.Count - 1; i >= 0; i--)
            {
                WorldBuffObject worldObject = worldObjects[i];
                if (worldObject == null)
                {
                    worldObjects.RemoveAt(i);
                }
                else if (worldObject.Buff != null && worldObject.Buff == buff && worldObject.Buff.instanceNumber == buff.instanceNumber)
                {
                    worldObjects.RemoveAt(i);
                    worldObject.Remove();
                }
            }
        }

        public void RemoveAll()
        {
            foreach (HUDBuffIcon icon in icons)
            {
                if (icon != null)
                {
                    icon.Remove();
                }
            }
            icons.Clear();

            foreach (WorldBuffObject worldObject in worldObjects)
            {
                if (worldObject != null)
                {
                    worldObject.Remove();
                }
            }
            worldObjects.Clear();
        }

        /// <summary>
        /// Updates the turns left on the icons, and drops the icons and objects of buffs the unit
        /// no longer holds.
        /// </summary>
        public void Refresh()
        {
            CleanDestroyed();

            BuffContainer buffs = nodeBuffable != null ? nodeBuffable.GetBuffs() : null;
            foreach (HUDBuffIcon icon in icons.ToArray())
            {
                if (buffs != null && (icon.Buff == null || !buffs.Has(icon.Buff, icon.Buff.instanceNumber)))
                {
                    icons.Remove(icon);
                    icon.Remove();
                    continue;
                }
                icon.Refresh();
            }

            if (buffs == null)
            {
                return;
            }

            foreach (WorldBuffObject worldObject in worldObjects.ToArray())
            {
                if (worldObject.Buff == null || !buffs.Has(worldObject.Buff, worldObject.Buff.instanceNumber))
                {
                    worldObjects.Remove(worldObject);
                    worldObject.Remove();
                }
            }
        }

        private void OnDestroy()
        {
            // The world objects live outside the unit, so they go with it.
            foreach (WorldBuffObject worldObject in worldObjects)
            {
                if (worldObject != null)
                {
                    worldObject.Remove();
                }
            }
            worldObjects.Clear();
        }

        private HUDBuffIcon FindIcon(Buff buff)
        {
            foreach (HUDBuffIcon icon in icons)
            {
                if (icon != null && icon.Shows(buff))
                {
                    return icon;
                }
            }
            return null;
        }

        private WorldBuffObject FindWorldObject(INodeBuffable nodeBuffable, Buff buff)
        {
            foreach (WorldBuffObject worldObject in worldObjects)
            {
                if (worldObject != null && worldObject.Shows(nodeBuffable, buff))
                {
                    return worldObject;
                }
            }
            return null;
        }

        private void CleanDestroyed()
        {
            icons.RemoveAll(icon => icon == null);
            worldObjects.RemoveAll(worldObject => worldObject == null);
        }

        private static BuffGraphicData GetGraphicData(Buff buff)
        {
            BuffLibrary library = AssetLibrary.Get<BuffLibrary>();
            return library != null ? library.GetGraphicData(buff) : null;
        }
    }
}
