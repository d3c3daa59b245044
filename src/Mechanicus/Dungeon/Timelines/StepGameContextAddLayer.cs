/*
 * Pushes a game context as an extra layer onto a context slot, MAIN by default, through
 * GameContextSystem.AddLayer when the step starts. It completes on the first Update, and End
 * leaves the layer in place; StepGameContextRemoveLayer is the step that calls RemoveLayer.
 */
using ZenveVik.GameSystems.Contexts;
using UnityEngine;


namespace Mechanicus.Dungeon.Timelines
{
    public class StepGameContextAddLayer : Step
    {
        readonly IGameContext gameContext;
        readonly GameContextSystem.INDEX index;

        public StepGameContextAddLayer(IGameContext gameContext, GameContextSystem.INDEX index = GameContextSystem.INDEX.MAIN)
        {
            this.gameContext = gameContext;
            this.index = index;
        }

        public override void Start()
        {
            GameContextSystem.AddLayer(gameContext, index);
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
