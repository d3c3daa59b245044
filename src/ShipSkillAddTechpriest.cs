using Mechanicus.ArkMechanicus.Entities;
using Mechanicus.Data.Entities;
using Mechanicus.Saves;
using Sirenix.OdinInspector;
using UnityEngine;

/// <summary>
/// Ship upgrade that recruits a new techpriest into the team, on top of the usual ship bonuses.
/// </summary>
[CreateAssetMenu(menuName = "Config/Customization/ShipSkillAddTechpriest")]
public class ShipSkillAddTechpriest : ShipSkill
{
    [AssetsOnly]
    public TechpriestDataBase techpriest;

    /// <summary>
    /// A skill without a techpriest asset only applies the ship bonuses.
    /// </summary>
    public override void Execute()
    {
        base.Execute();

        if (techpriest == null)
        {
            return;
        }

        TechpriestData techpriestData = EntityData.Create(techpriest) as TechpriestData;
        if (techpriestData != null)
        {
            SaveManager.Get().dataArk.team.AddTechpriest(techpriestData);
        }
    }
}
