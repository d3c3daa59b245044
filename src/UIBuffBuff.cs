/*
 * Adapts a Buff to IUIBuff by forwarding each member to the wrapped buff's name, description,
 * icon, decrease behaviour and turn count.
 */
#region

using Mechanicus.Dungeon.Data.Buffs;
using UnityEngine;

#endregion

public class UIBuffBuff : IUIBuff
{
    private readonly Buff buff;

    public UIBuffBuff(Buff buff)
    {
        this.buff = buff;
    }

    string IUIBuff.GetName()
    {
        return buff.GetName();
    }

    string IUIBuff.GetDescription()
    {
        return buff.GetDescription();
    }

    Sprite IUIBuff.GetIcon()
    {
        return buff.GetIcon();
    }

    Buff.DECREASE_BEHAVIOUR IUIBuff.GetDecreaseBehaviour()
    {
        return buff.decreaseBehaviour;
    }

    int IUIBuff.GetNbTurn()
    {
        return buff.nbTurn;
    }
}
