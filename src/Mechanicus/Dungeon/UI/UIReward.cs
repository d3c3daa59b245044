/*
 * Setup and every public SetReward method end in one call of Set with an icon, an amount text, a
 * label and a colour. Set hides whichever part is empty, so an entry shows only what it has. In
 * most methods the sign of the amount comes from a flag or from the kind of reward, not from the
 * caller's number, and Signed adds a plus only to positive values. Most icons come from the
 * UIDungeonLibrary asset through LibraryIcon; the kinds it does not hold use sprites set on this
 * component. Show plays a short scale pop and Hide resets the scale, both after killing the
 * transform's tweens.
 */
using System.Globalization;
using ZenveVik.AssetLibrary;
using ZenveVik.GameSystems.Contexts;
using ZenveVik.GameSystems.Ui;
using ZenveVik.Utils.I2Localization;
using DG.Tweening;
using I2.Loc;
using Mechanicus.Data.Canticles;
using Mechanicus.Data.Customizations;
using Mechanicus.Data.DungeonEvents;
using Mechanicus.Data.Entities;
using Mechanicus.Data.Libraries;
using Mechanicus.Data.Missions;
using Mechanicus.Dungeon.Data.Equipments;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Entities;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Mechanicus.Dungeon.UI
{
    /// <summary>
    /// One entry of a reward list, in mission details, on the results screen and under a dungeon
    /// event: an icon, an amount and a label. Gains are drawn in the bonus colour and losses in the
    /// malus colour. Each SetReward method fills the entry for one kind of reward.
    /// </summary>
    public class UIReward : MonoBehaviour
    {
        [SerializeField]
        private Image imgIcon;
        [SerializeField]
        private TextMeshProUGUI txtValue;
        [SerializeField]
        private TextMeshProUGUI txtLabel;
        /// <summary>
        /// Optional; SetGameContext does nothing without it.
        /// </summary>
        [SerializeField]
        private GameObject gamepadButton;

        /// <summary>
        /// The chosen colour is applied to the amount text only; the label keeps its own colour.
        /// </summary>
        [SerializeField]
        private Color colorBonus = new Color(0.1764706f, 0.7294118f, 0f);
        [SerializeField]
        private Color colorMalus = new Color(0.68235296f, 0f, 0f);
        [SerializeField]
        private Color colorNeutral = Color.white;

        /// <summary>
        /// An entry whose sprite is left unassigned here shows no icon.
        /// </summary>
        [Header("Icons not held by the libraries")]
        [SerializeField]
        private Sprite iconDamage;
        [SerializeField]
        private Sprite iconCartography;
        [SerializeField]
        private Sprite iconObjective;
        [SerializeField]
        private Sprite iconPosition;
        [SerializeField]
        private Sprite iconTargetKill;

        /// <summary>
        /// Lets the gamepad button of the entry work only while that context is on.
        /// </summary>
        public void SetGameContext(IGameContext context)
        {
            if (gamepadButton == null)
            {
                return;
            }

            // The context is passed on only when the button carries a UiButtonConstraintContext.
            UiButtonConstraintContext constraint = gamepadButton.GetComponent<UiButtonConstraintContext>();
            if (constraint != null)
            {
                constraint.SetGameContext(context);
            }
        }

        /// <summary>
        /// Fills the entry from a mission reward. A blackstone amount is read with the final flag,
        /// which asks for the amount actually granted rather than the announced one.
        /// </summary>
        public void Setup(MissionReward reward, bool final)
        {
            // With all three parts empty, Set hides the icon, amount and label, leaving the entry
            // blank.
            if (reward == null)
            {
                Set(null, string.Empty, string.Empty, colorNeutral);
                return;
            }

            // Only MissionRewardData rewards are drawn as blackstone amounts; any other reward
            // shows its own icon and name with no amount.
            MissionRewardData rewardData = reward as MissionRewardData;
            if (rewardData != null)
            {
                // With the sign shown, a quantity of 50 reads "+50" in the bonus colour and -10
                // reads "-10" in the malus colour.
                SetRewardBlackstone(rewardData.GetQuantity(final), true);
                return;
            }

            Set(reward.GetIcon(), string.Empty, reward.GetName(), colorNeutral);
        }

        public void SetRewardBlackstone(int value, bool showSign)
        {
            // Zero counts as a gain: Signed gives "0" and the colour is the bonus one, since only
            // values below zero take the malus colour.
            Set(LibraryIcon(l => l.iconEventActionRewardBlackstone), Signed(value, showSign), string.Empty, value < 0 ? colorMalus : colorBonus);
        }

        public void SetRewardCognition(int value, bool malus)
        {
            // The sign of value is ignored and malus alone sets it: 3 or -3 gives "-3" in the
            // malus colour with malus, "+3" in the bonus colour without.
            Set(LibraryIcon(l => l.iconEventActionRewardCognition), Signed(malus ? -Mathf.Abs(value) : Mathf.Abs(value), true), string.Empty, malus ? colorMalus : colorBonus);
        }

        /// <summary>
        /// The amount is the change of the awakening gauge; malus marks a rise, which harms the
        /// player.
        /// </summary>
        public void SetRewardAwakening(int value, bool malus)
        {
            // Signs run the other way from cognition: with malus, 2 reads "+2" in the malus
            // colour; without, it reads "-2" in the bonus colour.
            Set(LibraryIcon(l => l.iconEventActionRewardAwakeningLevel), Signed(malus ? Mathf.Abs(value) : -Mathf.Abs(value), true), ScriptLocalization.HUB.AwakeningLevel, malus ? colorMalus : colorBonus);
        }

        public void SetRewardAwakeningReset()
        {
            // A reset is drawn as a gain, with a bare 0 and no sign.
            Set(LibraryIcon(l => l.iconEventActionRewardAwakeningLevel), "0", ScriptLocalization.HUB.AwakeningLevel, colorBonus);
        }

        public void SetRewardInitiative(int value, bool malus)
        {
            Set(LibraryIcon(l => l.iconEventActionRewardInitiative), Signed(malus ? -Mathf.Abs(value) : Mathf.Abs(value), true), string.Empty, malus ? colorMalus : colorBonus);
        }

        public void SetRewardHeal(int value, INodeDestroyable nodeDestroyable)
        {
            // Heals always read positive, e.g. -4 gives "+4"; the label is the target's name, or
            // hidden when no target is given.
            Set(LibraryIcon(l => l.iconEventActionRewardLifeUnit), Signed(Mathf.Abs(value), true), nodeDestroyable != null ? nodeDestroyable.GetName() : string.Empty, colorBonus);
        }

        public void SetRewardHealAll(int value)
        {
            Set(LibraryIcon(l => l.iconEventActionRewardLifeTp), Signed(Mathf.Abs(value), true), string.Empty, colorBonus);
        }

        public void SetRewardDamage(int value, INodeDestroyable nodeDestroyable)
        {
            // Damage always reads negative, e.g. 5 gives "-5", and uses the component's own damage
            // sprite rather than a library icon.
            Set(iconDamage, Signed(-Mathf.Abs(value), true), nodeDestroyable != null ? nodeDestroyable.GetName() : string.Empty, colorMalus);
        }

        public void SetRewardDamageAll(int value)
        {
            Set(iconDamage, Signed(-Mathf.Abs(value), true), string.Empty, colorMalus);
        }

        public void SetRewardBlueprint(Blueprint blueprint)
        {
            // The library blueprint icon is the fallback; it is replaced when the blueprint's
            // equipment has an EquipmentBehaviourIcon with a sprite.
            Sprite icon = LibraryIcon(l => l.iconEventActionRewardBlueprint);
            if (blueprint != null)
            {
                Equipment equipment = blueprint.GetEquipment();
                EquipmentBehaviourIcon behaviourIcon = equipment != null ? equipment.Get<EquipmentBehaviourIcon>() : null;
                if (behaviourIcon != null && behaviourIcon.icon != null)
                {
                    icon = behaviourIcon.icon;
                }
            }
            // No amount or label, so only the icon shows.
            Set(icon, string.Empty, string.Empty, colorBonus);
        }

        public void SetRewardCanticle(Canticle canticle)
        {
            // The canticle's name goes through the I2 translation before being shown.
            Set(canticle != null ? canticle.icon : null, string.Empty, canticle != null ? I2LocalizationManager.TranslateAndFormat(canticle.canticleName) : string.Empty, colorBonus);
        }

        /// <summary>
        /// NONE reveals nothing and shows an empty amount; NEIGHBORS and ALL show how far the reveal
        /// goes.
        /// </summary>
        public void SetRewardCartography(DungeonEventDialogAction.ROOMTILE_REVEAL reveal)
        {
            string value;
            switch (reveal)
            {
                case DungeonEventDialogAction.ROOMTILE_REVEAL.ALL:
                    value = "*";
                    break;
                case DungeonEventDialogAction.ROOMTILE_REVEAL.NEIGHBORS:
                    value = "+1";
                    break;
                default:
                    value = string.Empty;
                    break;
            }
            // Only NONE takes the neutral colour; any other value, even one that falls to the
            // empty default, is drawn in the bonus colour.
            Set(iconCartography, value, string.Empty, reveal == DungeonEventDialogAction.ROOMTILE_REVEAL.NONE ? colorNeutral : colorBonus);
        }

        public void SetRewardObjectiveUpdate()
        {
            Set(iconObjective, string.Empty, ScriptLocalization.DlcHeretek.RwdObjectiveUpdated, colorNeutral);
        }

        public void SetRewardPositionUpdate()
        {
            Set(iconPosition, string.Empty, ScriptLocalization.DlcHeretek.RwdPositionUpdated, colorNeutral);
        }

        /// <summary>
        /// Shows the portrait of the kind of unit to kill when it has a config, with the number to
        /// kill.
        /// </summary>
        public void SetRewardTargetKilled(EntityDataBase.TYPE targetType, int number)
        {
            Sprite icon = iconTargetKill;
            // Types without a config in the necrons config of MechanicusLibrary, or with no avatar
            // sprite, keep iconTargetKill.
            EntityControllableDataBase config = AssetLibrary.Get<MechanicusLibrary>().necronsConfig.GetConfig(targetType);
            if (config != null && config.sprAvatar != null)
            {
                icon = config.sprAvatar;
            }
            // The count has no sign and invariant digits, e.g. 3 gives "x3".
            Set(icon, "x" + number.ToString(CultureInfo.InvariantCulture), ScriptLocalization.DlcHeretek.RwdTargetKilled, colorNeutral);
        }

        public void Show()
        {
            gameObject.SetActive(true);
            // Killing earlier tweens first stops a pop still running from fighting the new one
            // over the scale.
            transform.DOKill();
            // The entry appears at 125% of its size and shrinks to normal in a quarter second.
            transform.localScale = Vector3.one * 1.25f;
            transform.DOScale(1f, 0.25f);
        }

        public void Hide()
        {
            transform.DOKill();
            // Puts back the scale a pop cut off mid-way may have left.
            transform.localScale = Vector3.one;
            gameObject.SetActive(false);
        }

        private void Set(Sprite icon, string value, string label, Color color)
        {
            if (imgIcon != null)
            {
                // An empty part is switched off rather than left blank: a null icon hides the
                // image, and a null or empty string hides its text.
                imgIcon.gameObject.SetActive(icon != null);
                imgIcon.sprite = icon;
            }

            if (txtValue != null)
            {
                txtValue.gameObject.SetActive(!string.IsNullOrEmpty(value));
                // Null text is stored as an empty string.
                txtValue.text = value ?? string.Empty;
                txtValue.color = color;
            }

            if (txtLabel != null)
            {
                txtLabel.gameObject.SetActive(!string.IsNullOrEmpty(label));
                txtLabel.text = label ?? string.Empty;
            }
        }

        private static string Signed(int value, bool showSign)
        {
            // Invariant culture keeps digits and the minus sign apart from the player's locale;
            // with the sign shown, 7 gives "+7", 0 gives "0" and -4 gives "-4".
            string text = value.ToString(CultureInfo.InvariantCulture);
            return showSign && value > 0 ? "+" + text : text;
        }

        private static Sprite LibraryIcon(System.Func<UIDungeonLibrary, Sprite> select)
        {
            // When the library asset is not found, every library icon is null and entries relying
            // on it show no icon.
            UIDungeonLibrary library = AssetLibrary.Get<UIDungeonLibrary>();
            return library != null ? select(library) : null;
        }
    }
}
