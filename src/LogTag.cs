/// <summary>
/// String tags for labelling log messages by area; the log configuration registers only SAVE among
/// them.
/// </summary>
public class LogTag
{
    // <summary>
    // AI
    // </summary>
    public const string TASK = "Task";
    public const string ACTION = "Action";
    public const string STEP = "Step";
    public const string AI = "AI";
    public const string HIT = "Hit";
    public const string SAVE = "Save";
    public const string INPUT = "Input";
    public const string SOUND = "Sound";
}
