/*
 * Spawns a HUD element from a prefab inside a HUD container, placed by a world position and a
 * camera and registered under an id. It then fills the element's HUDTextInfo with up to two lines
 * of coloured text. SetColor can be chained after construction and only takes effect if it runs
 * before Start; StepHUDTextInfoRemove uses the same id to take the element away.
 */
using UnityEngine;
using ZenveVik.PathFinding;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.UI;
using Mechanicus.Dungeon.HUD;
namespace Mechanicus.Dungeon.Timelines
{
    public class StepHUDTextInfoAdd : Step
    {
        GameObject prefab;
        UIHudContainer hudContainer;
        Vector3 targetToFollow;
        Camera hudCamera;
        object id;
        string line1;
        string line2;
        Color? color;

        public StepHUDTextInfoAdd(GameObject prefab, UIHudContainer hudContainer, Vector3 targetToFollow, Camera hudCamera, object id, string line1, string line2 = null)
        {
            this.prefab = prefab;
            this.hudContainer = hudContainer;
            this.targetToFollow = targetToFollow;
            this.hudCamera = hudCamera;
            this.id = id;
            this.line1 = line1;
            this.line2 = line2;
        }

        public StepHUDTextInfoAdd SetColor(Color color)
        {
            this.color = color;
            return this;
        }

        public override void Start()
        {
            // An unset colour becomes white here, so the color.Value reads below cannot throw.
            if(color == null)
            {
                color = Color.white;
            }

            UIHud hud = hudContainer.Add(prefab, targetToFollow, hudCamera, id);
            HUDTextInfo hudTextInfo = hud.GetComponent<HUDTextInfo>();          
            if (hudTextInfo != null)
            {                
                // The text info is hidden first, so a line that is null or empty stays hidden
                // while only non-empty lines are set and shown.
                hudTextInfo.Hide();
                if (!string.IsNullOrEmpty(line1))
                {
                    hudTextInfo.SetLine1(line1, color.Value);
                    hudTextInfo.ShowLine1(-1);
                }
                if (!string.IsNullOrEmpty(line2))
                {
                    hudTextInfo.SetLine2(line2, color.Value);
                    hudTextInfo.ShowLine2(-1);
                }
            }
        }

        public override bool Update(float deltaTime)
        {
            return true;
        }

        public override void End()
        {
            
        }
    }
}
