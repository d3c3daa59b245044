using System;
using Mechanicus.Data.Entities;
using Mechanicus.Saves;
using UnityEngine;
using ZenveVik.Utils.I2Localization;

namespace Mechanicus.Dungeon.Entities
{
	/// <summary>
	/// State of a necron device of the level: its life, whether it still stands and whether a
	/// techpriest has scanned it. Set on the prefab; the life starts full.
	/// </summary>
	[Serializable]
	public class NodeNecronPropsData : ISavedInjectable
	{
		#region Fields
		public Player player;

		[I2.Loc.TermsPopup("Units/")]
		public string unitName;

		public EntityLife life = new EntityLife();

		public EntityControllableDataBase.ARMOR_TYPE armorType = EntityControllableDataBase.ARMOR_TYPE.NONE;

		public bool isActive = true;

		public bool isScanned;

		public bool hasBeenInMainNoosphere;

		public int revivedTimes;

		public int reviveCountdown;

		public Sprite sprAvatar;

		public Sprite sprAvatarDisabled;

		public Material matAvatar;

		[FMODUnity.EventRef]
		public string sfxSelection;
		#endregion

		void ISavedInjectable.Inject(ISavedInjectable oldObj, ISavedInjectable newObj)
		{
			NodeNecronPropsData oldData = oldObj as NodeNecronPropsData;
			NodeNecronPropsData newData = newObj as NodeNecronPropsData;
			if (oldData == null || newData == null)
			{
				return;
			}

			if (newData.player == null)
			{
				newData.player = oldData.player;
			}
		}

		public void Initialize()
		{
			if (life == null)
			{
				life = new EntityLife();
			}
			life.Reset();
		}

		public string GetName()
		{
			return I2LocalizationManager.TranslateAndFormat(unitName);
		}

		/// <summary>
		/// The armour the device starts with, 0 without armour.
		/// </summary>
		public int GetArmor()
		{
			switch (armorType)
			{
				case EntityControllableDataBase.ARMOR_TYPE.PHYSICAL:
					return life.GetMax(EntityLife.TYPE.ARMOR_PHYSICAL);
				case EntityControllableDataBase.ARMOR_TYPE.ENERGETIC:
					return life.GetMax(EntityLife.TYPE.ARMOR_ENERGETIC);
			}
			return 0;
		}
	}
}
