// Stand-in for the engine's video playback (UnityEngine.Video): a VideoPlayer "plays" its clip for the clip's length in game time,
// then raises loopPointReached; a VideoClip is its length. No picture or sound is produced.
using System.Collections.Generic;

namespace UnityEngine.Video
{
    public sealed class VideoPlayer : Behaviour
    {
        public delegate void EventHandler(VideoPlayer source);

        static readonly List<VideoPlayer> running = new List<VideoPlayer>();
        static bool hooked;

        bool preparing;
        bool playing;
        double playedTime;
        RenderTexture frame;

        public event EventHandler loopPointReached;

        public VideoClip clip { get; set; }

        /// <summary>True once Prepare has run for a frame (or playback has started).</summary>
        public bool isPrepared { get; private set; }

        /// <summary>The picture the player draws into, the size of the screen.</summary>
        public Texture texture
        {
            get
            {
                if (!isPrepared)
                    return null;
                if (frame == null)
                    frame = new RenderTexture(null) { width = Screen.width, height = Screen.height };
                return frame;
            }
        }

        /// <summary>Gets the clip ready; isPrepared turns true on the next frame.</summary>
        public void Prepare()
        {
            if (isPrepared)
                return;
            preparing = true;
            Track();
        }

        /// <summary>Starts (or resumes) playback; after the clip's length in game time loopPointReached is raised and playback stops.
        /// A player with no clip reaches its end on the next frame.</summary>
        public void Play()
        {
            isPrepared = true;
            preparing = false;
            if (playing)
                return;
            playing = true;
            Debug.Log("VideoPlayer.Play " + (clip != null ? clip.name : "(no clip)"));
            Track();
        }

        void Track()
        {
            if (!hooked)
            {
                hooked = true;
                EngineLoop.AddUpdater(Tick);
            }
            if (!running.Contains(this))
                running.Add(this);
        }

        static void Tick()
        {
            foreach (VideoPlayer player in running.ToArray())
            {
                if (player == null)
                {
                    running.Remove(player);
                    continue;
                }
                player.Advance();
            }
        }

        void Advance()
        {
            if (preparing)
            {
                preparing = false;
                isPrepared = true;
            }
            if (!playing)
            {
                running.Remove(this);
                return;
            }
            if (!isActiveAndEnabled)
                return;
            playedTime += Time.deltaTime;
            double length = clip != null ? clip.length : 0.0;
            if (playedTime >= length)
            {
                playing = false;
                playedTime = 0.0;
                running.Remove(this);
                Debug.Log("VideoPlayer end of " + (clip != null ? clip.name : "(no clip)"));
                loopPointReached?.Invoke(this);
            }
        }
    }

    public sealed class VideoClip : Object
    {
        /// <summary>Length in seconds.</summary>
        public double length { get; set; }
    }
}
