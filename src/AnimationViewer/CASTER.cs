/*
 * Explicitly numbered action categories; reordering members keeps each stored value.
 */
namespace AnimationViewer {
	public enum CASTER {
		NONE = 0,
		ATTACK_MELEE = 1,
		ATTACK_RANGE = 2,
		HURT_MELEE = 3,
		HURT_RANGE = 4,
		ATTACK_MELEE_DODGE = 5,
		SHOW_RANGE = 6,
		SHOW_MELEE = 7
	}
}
