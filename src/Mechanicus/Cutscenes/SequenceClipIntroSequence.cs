using ZenveVik.Utils.Fmod;

namespace Mechanicus.Cutscenes
{
	/// <summary>
	/// Base of the clips of the introduction. The text music and its loop are static so that one
	/// clip can start them and a later clip fade them out.
	/// </summary>
	public abstract class SequenceClipIntroSequence : SequenceClip<IntroSequence>
	{
		/// <summary>
		/// Created by the first clip; stopped with a fade by the dialog clips.
		/// </summary>
		public static FmodEventInstance musicCinematicTxt;

		/// <summary>
		/// Ambience loop that follows the text music; stopped by the character dialog clip.
		/// </summary>
		public static FmodEventInstance musicCinematicTxtLoop;

		/// <summary>
		/// Instances that no longer play are let go, so a replayed introduction builds new ones
		/// and a later clip does not stop a finished one again. Playing instances are kept for the
		/// clips that still fade them out.
		/// </summary>
		protected override void OnDestroyed()
		{
			if (musicCinematicTxt != null && !musicCinematicTxt.IsPlaying())
			{
				musicCinematicTxt = null;
			}

			if (musicCinematicTxtLoop != null && !musicCinematicTxtLoop.IsPlaying())
			{
				musicCinematicTxtLoop = null;
			}
		}
	}
}
