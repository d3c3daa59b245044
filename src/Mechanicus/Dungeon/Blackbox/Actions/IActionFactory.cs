namespace Mechanicus.Dungeon.Blackbox.Actions
{
    /// <summary>
    /// An action that stands for another one chosen when it is added: the task adds the action
    /// GetAction gives in its place, so only that one changes the game and queues steps.
    /// </summary>
    public interface IActionFactory
    {
        Action GetAction();
    }
}
