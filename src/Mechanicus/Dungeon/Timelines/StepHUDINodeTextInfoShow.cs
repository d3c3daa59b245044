using Mechanicus.Data.Constants;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.HUD;
using UnityEngine;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Shows lines of the floating text box of a node: plain lines, the predicted damage and the
    /// dead and friendly fire marks. Each line given is shown for maxTimer seconds, or until
    /// StepHUDINodeTextInfoForceHide when maxTimer is negative; lines not given are left as they
    /// are. Completes at once.
    /// </summary>
    public class StepHUDINodeTextInfoShow : StepItem<INode>
    {
        private const int LINE_COUNT = 3;

        private readonly float maxTimer;

        private readonly string[] lines = new string[LINE_COUNT];
        private readonly Color[] lineColors = new Color[LINE_COUNT];

        private string lineDamage;
        private DamageConstant.DAMAGE_TYPE damageType = DamageConstant.DAMAGE_TYPE.NONE;
        private bool? dead;
        private bool? friendlyFire;

        public StepHUDINodeTextInfoShow(INode node, float maxTimer = -1f) : base(node)
        {
            this.maxTimer = maxTimer;
        }

        public StepHUDINodeTextInfoShow SetLine1(string text, Color color)
        {
            return SetLine(0, text, color);
        }

        public StepHUDINodeTextInfoShow SetLine2(string text, Color color)
        {
            return SetLine(1, text, color);
        }

        public StepHUDINodeTextInfoShow SetLine3(string text, Color color)
        {
            return SetLine(2, text, color);
        }

        /// <summary>
        /// Puts the text on the first plain line still free; with all three taken the text is
        /// dropped. For example a damage preview can add "ignores armour" and then the armour
        /// break count, each on its own line.
        /// </summary>
        public StepHUDINodeTextInfoShow SetLine(string text, Color color)
        {
            for (int i = 0; i < LINE_COUNT; i++)
            {
                if (lines[i] == null)
                {
                    return SetLine(i, text, color);
                }
            }

            return this;
        }

        /// <summary>
        /// The predicted damage goes on the line of its type: health, physical armour or energetic
        /// armour. NONE shows nothing.
        /// </summary>
        public StepHUDINodeTextInfoShow SetLineDamage(string text, DamageConstant.DAMAGE_TYPE damageType)
        {
            lineDamage = text;
            this.damageType = damageType;
            return this;
        }

        public StepHUDINodeTextInfoShow SetDead(bool dead)
        {
            this.dead = dead;
            return this;
        }

        public StepHUDINodeTextInfoShow SetFriendlyFire(bool friendlyFire)
        {
            this.friendlyFire = friendlyFire;
            return this;
        }

        private StepHUDINodeTextInfoShow SetLine(int index, string text, Color color)
        {
            lines[index] = text ?? string.Empty;
            lineColors[index] = color;
            return this;
        }

        public override void Start()
        {
            if (item == null || item.Get() == null)
            {
                return;
            }

            HUDTextInfo hudTextInfo = item.Get().Hud.GetHud<HUDTextInfo>();
            if (hudTextInfo == null)
            {
                return;
            }

            if (lines[0] != null)
            {
                hudTextInfo.SetLine1(lines[0], lineColors[0]);
                hudTextInfo.ShowLine1(maxTimer);
            }
            if (lines[1] != null)
            {
                hudTextInfo.SetLine2(lines[1], lineColors[1]);
                hudTextInfo.ShowLine2(maxTimer);
            }
            if (lines[2] != null)
            {
                hudTextInfo.SetLine3(lines[2], lineColors[2]);
                hudTextInfo.ShowLine3(maxTimer);
            }

            if (lineDamage != null)
            {
                switch (damageType)
                {
                    case DamageConstant.DAMAGE_TYPE.HEALTH:
                        hudTextInfo.SetLineHealth(lineDamage, ColorConstant.health);
                        hudTextInfo.ShowLineDamageHealth(maxTimer);
                        break;
                    case DamageConstant.DAMAGE_TYPE.HEALTH_PHYSICAL:
                        hudTextInfo.SetLinePhysical(lineDamage, ColorConstant.armorPhysical);
                        hudTextInfo.ShowLineDamagePhysical(maxTimer);
                        break;
                    case DamageConstant.DAMAGE_TYPE.HEALTH_ENERGETIC:
                        hudTextInfo.SetLineEnergetic(lineDamage, ColorConstant.armorEnergeticText);
                        hudTextInfo.ShowLineDamageEnergetic(maxTimer);
                        break;
                }
            }

            if (dead.HasValue)
            {
                hudTextInfo.SetDead(dead.Value);
            }
            if (friendlyFire.HasValue)
            {
                hudTextInfo.SetFriendlyFire(friendlyFire.Value);
            }
        }

        public override bool Update(float deltaTime)
        {
            return true;
        }

        public override void End()
        {
        }

        public override string ToString()
        {
            return base.ToString() + " timer: " + maxTimer + " lines: " + string.Join(" | ", lines) + (lineDamage != null ? " damage: " + lineDamage : string.Empty);
        }
    }
}
