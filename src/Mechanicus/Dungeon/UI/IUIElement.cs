namespace Mechanicus.Dungeon.UI
{
    /// <summary>
    /// A part of the dungeon screen found by UIManager under its object, inactive ones included.
    /// Each one is initialized and then hidden when the UIManager wakes, and can be fetched by type
    /// with UIManager.GetUI.
    /// </summary>
    public interface IUIElement
    {
        void Initialize();

        void Hide();
    }
}
