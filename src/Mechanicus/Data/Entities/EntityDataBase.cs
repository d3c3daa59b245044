using System;
using Sirenix.OdinInspector;
using UnityEngine;
using Random = UnityEngine.Random;
using ZenveVik.Utils;

namespace Mechanicus.Data.Entities
{
	/// <summary>
	/// Data asset shared by every kind of entity: its name term, prefab and portraits. OnCreated
	/// runs once per asset instance, when it is loaded or copied, to build the runtime objects the
	/// asset describes.
	/// </summary>
	public abstract class EntityDataBase : SerializedScriptableObject
	{
		#region Nested Types
		public enum TYPE
		{
			TECHPRIEST,
			SERVITOR,
			SKITARII_RANGER,
			SKITARII_RANGER_MELEE,
			SKITARII_VANGUARD,
			SKITARII_VANGUARD_MELEE,
			KATAPHRON,
			KASTELAN_ROBOT,
			SICARIAN_INFILTRATOR,
			SICARIAN_RUSTALKER,
			SERVOSKULL,
			TACTICAL_POINT,
			NECRON_WARRIOR,
			NECRON_IMMORTAL,
			NECRON_FLAYED_ONE,
			NECRON_DEATHMARK,
			NECRON_DESTROYER,
			NECRON_DESTROYER_HEAVY,
			NECRON_WRAITH,
			NECRON_PRAETORIAN,
			NECRON_LYCHGUARD,
			NECRON_CRYPTEK,
			NECRON_SPYDER,
			NECRON_ACANTHRITE,
			NECRON_SCARABS,
			NECRON_SCARABS_TRAP,
			NECRON_VARGARD,
			NECRON_TURRET,
			NECRON_PROPS,
			NECRON_SARCOPHAGUS,
			NECRON_THRONE,
			NECRON_LORD,
			NECRON_LORD_AGROLEKH,
			NECRON_LORD_EKROPIS,
			NECRON_LORD_UBJAO,
			NECRON_LORD_MHELOB,
			NECRON_LORD_NEFTUSK,
			NECRON_LORD_SZAREGON,
			NECRON_CTAN,
			XENARITE_BOSS,
			XENARITE_SERVITOR,
			XENARITE_TECHPRIEST
		}
		#endregion

		#region Constants
		/// <summary>
		/// The rank and file a mission can throw at the player; lords, the C'tan and the scenery
		/// units are left out.
		/// </summary>
		private static readonly TYPE[] randomEnemies =
		{
			TYPE.NECRON_WARRIOR,
			TYPE.NECRON_IMMORTAL,
			TYPE.NECRON_FLAYED_ONE,
			TYPE.NECRON_DEATHMARK,
			TYPE.NECRON_DESTROYER,
			TYPE.NECRON_DESTROYER_HEAVY,
			TYPE.NECRON_WRAITH,
			TYPE.NECRON_PRAETORIAN,
			TYPE.NECRON_LYCHGUARD,
			TYPE.NECRON_CRYPTEK,
			TYPE.NECRON_SPYDER,
			TYPE.NECRON_SCARABS
		};
		#endregion

		#region Properties
		[BoxGroup("Description")]
		[I2.Loc.TermsPopup("Units/")]
		public string unitName;

		[BoxGroup("Description")]
		[AssetsOnly]
		public GameObject prefabEntity;

		[BoxGroup("Description")]
		public Sprite sprAvatar;

		[BoxGroup("Description")]
		public Sprite sprAvatarDisabled;

		[BoxGroup("Description")]
		public Material matAvatar;

		[NonSerialized]
		private bool created;
		#endregion

		#region Methods
		private void OnEnable()
		{
			EnsureCreated();
		}

		/// <summary>
		/// Runs OnCreated the first time only. Copies made with Instantiate start again with the flag
		/// down, so each copy builds its own runtime objects.
		/// </summary>
		public void EnsureCreated()
		{
			if (created)
			{
				return;
			}
			created = true;
			OnCreated();
		}

		protected virtual void OnCreated()
		{
		}

		public abstract TYPE GetEntityType();

		public abstract bool IsTroop();

		/// <summary>
		/// A random common enemy type, for example to fill a debug mission report.
		/// </summary>
		public static TYPE GetRandomEnemy()
		{
			return randomEnemies.GetRandom();
		}
		#endregion
	}
}
