namespace ZenveVik.GameSystems.Contexts
{
    /// <summary>
    /// One piece of work of a context: Enable when the context becomes active on an index, Disable
    /// when it is replaced or covered by a layer, RemoveLayer when its layer leaves the stack.
    /// </summary>
    public abstract class GameContextBehaviour
    {
        public abstract void Enable(GameContextSystem.INDEX index);
        public abstract void Disable(GameContextSystem.INDEX index);
        public abstract void RemoveLayer();
    }
}
