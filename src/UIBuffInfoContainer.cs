/*
 * Lists a node's buffs and passive skills as UIBuffInfo rows and wires gamepad navigation between
 * them. Populate shows the container and clears old rows. It then adds a row for each buff that
 * reports ShowInUi and, when the node is an IEquipable, a row for each equipped passive skill that
 * passes the display filters. Rows wrap their source in UIBuffBuff or UIBuffSkill and are pushed
 * into the UIPrefabContainer. RefreshNavigation runs through CoroutineUtils and gives each row's
 * gamepad selectable explicit up, down, left and right targets, picked by distance from weapon and
 * buff-row selectables.
 */
#region


using System.Linq;
using ZenveVik.Utils;
using Mechanicus.Config;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.UI;
using Sirenix.Utilities;

using UnityEngine;
using UnityEngine.UI;

#endregion

public class UIBuffInfoContainer : UIPrefabContainer, Mechanicus.Dungeon.UI.IUIElement
{
    public UIBuffInfo prBuffInfo;

    private void Awake()
    {
        // Clears any rows the prefab instance holds before it is first populated.
        Clear();
    }

    public void Initialize()
    {
        gameObject.SetActive(false);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void Populate(INodeBuffable nodeBuffable)
    {
        gameObject.SetActive(true);

        Clear();

        // A null node leaves the container visible but empty.
        if (nodeBuffable == null) return;

        foreach (var buff in nodeBuffable.GetBuffs().Gets())
        {
            if (!buff.ShowInUi()) continue;

            var uiBuffInfo = Instantiate(prBuffInfo);
            uiBuffInfo.SetBuff(new UIBuffBuff(buff));
            Push(uiBuffInfo.transform);
        }

        if (!(nodeBuffable is Mechanicus.Data.Entities.IEquipable equipable))
            return;

        // A skill is kept when it is passive and not NOT_DISPLAYED; NOT_DISPLAYED_IN_DUNGEON
        // removes it only outside the meta state.
        equipable.GetEquipedSkills()
            .Where(skill => skill.GetBehaviourType().Is(SkillBehaviourType.TYPE.PASSIVE))
            .Where(skill => !skill.GetBehaviourType().Is(SkillBehaviourType.TYPE.NOT_DISPLAYED))
            .Where(skill =>
            {
                if (GameStateConfig.InMeta())
                    return true;
                if (skill.GetBehaviourType().Is(SkillBehaviourType.TYPE.NOT_DISPLAYED_IN_DUNGEON))
                    return false;

                return true;
            })
            .ForEach(skill =>
            {
                var uiBuffInfo = Instantiate(prBuffInfo);
                uiBuffInfo.SetBuff(new UIBuffSkill(skill));
                Push(uiBuffInfo.transform);
            });
    }

    public void RefreshNavigation()
    {
        // The scan is passed to CoroutineUtils.InvokeFunction with 1 instead of running inline,
        // and positions are read when that callback runs.
        CoroutineUtils.InvokeFunction(this, () =>
        {
            // Unity's list of active, enabled selectables at the moment the callback runs.
            var allSelectables = Selectable.allSelectables;

            foreach (var buffInfo in GetComponentsInChildren<UIBuffInfo>())
            {
                var currentSelectable = buffInfo.btnGamepad.GetComponent<Selectable>();
                if (currentSelectable == null) continue;

                Selectable bestFloor = null;
                Selectable bestMelee = null;
                Selectable bestRanged = null;
                Selectable bestCeil = null;

                float floorDist = float.MaxValue;
                float meleeDist = float.MaxValue;
                float rangedDist = float.MaxValue;
                float ceilDist = float.MaxValue;

                foreach (var selectable in allSelectables)
                {
                    if (!selectable.interactable) continue;
                    if (selectable.transform.parent == null) continue;

                    // Candidates are weapon selectables and buttons whose parent is a buff row.
                    // The row itself qualifies, but at distance 0 with equal coordinates it never
                    // wins a direction.
                    if (selectable.GetComponent<UIWeapon>() == null &&
                        selectable.transform.parent.GetComponent<UIBuffInfo>() == null)
                    {
                        continue;
                    }

                    var dist = Vector3.Distance(selectable.transform.position,
                        currentSelectable.transform.position);

                    // Up and down only link to targets closer than 3 world units; e.g. a row 2
                    // units below becomes the down target, while one 4 units below can still be
                    // left or right if its x differs.
                    if (dist < 3)
                        if (selectable.transform.position.y <
                            currentSelectable.transform.position.y && dist < floorDist)
                        {
                            floorDist = dist;
                            bestFloor = selectable;
                        }

                    // Left and right take the nearest candidate with a smaller or greater x, with
                    // no distance limit.
                    if (selectable.transform.position.x <
                        currentSelectable.transform.position.x && dist < meleeDist)
                    {
                        meleeDist = dist;
                        bestMelee = selectable;
                    }

                    if (selectable.transform.position.x >
                        currentSelectable.transform.position.x && dist < rangedDist)
                    {
                        rangedDist = dist;
                        bestRanged = selectable;
                    }

                    if (dist < 3)
                        if (selectable.transform.position.y >
                            currentSelectable.transform.position.y && dist < ceilDist)
                        {
                            ceilDist = dist;
                            bestCeil = selectable;
                        }
                }

                // Explicit mode replaces automatic navigation; a direction with no candidate gets
                // null and leads nowhere.
                currentSelectable.navigation = new Navigation()
                {
                    mode = Navigation.Mode.Explicit,
                    selectOnDown = bestFloor,
                    selectOnLeft = bestMelee,
                    selectOnRight = bestRanged,
                    selectOnUp = bestCeil
                };
            }
        }, 1);
    }
}
