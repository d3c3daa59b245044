using Mechanicus.Dungeon.Helpers;

namespace Mechanicus.Dungeon.Entities
{
	/// <summary>
	/// A unit that collects tactical points from collectables in reach, within a per-turn limit.
	/// </summary>
	public interface INodeHacker
	{
		ITargetResearcher GetTargetResearcher();

		float GetRadiusMax();

		INodeControllable GetINodeControllable();

		bool CanCollect();

		void Collect(int nb);

		int GetNbCollect();

		void ResetCollect();

		int GetMaxCollectPerTurn();
	}
}
