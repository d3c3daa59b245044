/*
 * Asks GameContextSystem to remove the layer of a given context when the step starts, and finishes
 * on its first Update. Unlike the add step it takes no slot index; only the context object is
 * passed.
 */
using ZenveVik.GameSystems.Contexts;
using UnityEngine;


namespace Mechanicus.Dungeon.Timelines
{
    public class StepGameContextRemoveLayer : Step
    {
        readonly IGameContext gameContext;

        public StepGameContextRemoveLayer(IGameContext gameContext)
        {
            this.gameContext = gameContext;
        }

        public override void Start()
        {
            GameContextSystem.RemoveLayer(gameContext);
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
