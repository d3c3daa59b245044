namespace ZenveVik.Utils.Fmod
{
	/// <summary>
	/// A sound handed to an animation event: the path of the event it plays, such as
	/// "event:/SFX/...".
	/// </summary>
	public interface IFmodSoundObject
	{
		string GetFmodEventName();
	}
}
