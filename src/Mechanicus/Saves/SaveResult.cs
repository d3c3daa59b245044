/*
 * Outcome of a save-system operation: a success or failure flag plus an optional message.
 */
namespace Mechanicus.Saves
{
    public struct SaveResult
    {
        public SaveResult.STATE state;

        public string error;

        public SaveResult(SaveResult.STATE state, string error = null)
        {
            this.state = state;
            this.error = error;
        }

        public enum STATE
        {
            SUCCESS,
            FAIL
        }
    }
}
