namespace ZenveVik.GameSystems.Contexts
{
    /// <summary>
    /// The empty context: setting it on an index ends whatever context was active there.
    /// </summary>
    public class GameContextNone : GameContext<GameContextNone>
    {
    }
}
