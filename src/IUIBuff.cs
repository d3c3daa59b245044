/*
 * Read-only view of a buff's name, description, icon, decrease behaviour and turns.
 */
using Mechanicus.Dungeon.Data.Buffs;
using UnityEngine;

public interface IUIBuff {
	string GetName();

	string GetDescription();

	Sprite GetIcon();

	Buff.DECREASE_BEHAVIOUR GetDecreaseBehaviour();

	int GetNbTurn();
}
