/*
 * Installs a game context into a context slot through the static GameContextSystem when the step
 * starts, then finishes on its first Update. The slot defaults to INDEX.MAIN when the caller gives
 * none.
 */
using ZenveVik.GameSystems.Contexts;
using UnityEngine;


namespace Mechanicus.Dungeon.Timelines
{
    public class StepGameContext : Step
    {
        readonly IGameContext gameContext;
        readonly GameContextSystem.INDEX index;

        public StepGameContext(IGameContext gameContext, GameContextSystem.INDEX index = GameContextSystem.INDEX.MAIN)
        {
            this.gameContext = gameContext;
            this.index = index;
        }

        public override void Start()
        {
            GameContextSystem.SetContext(gameContext, index);
        }

        public override bool Update(float deltaTime)
        {
            return true;
        }

        public override void End()
        {

        }

    }
}
