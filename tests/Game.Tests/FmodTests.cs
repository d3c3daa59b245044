/*
 * Tests the FMOD Studio event wrapper. Timed fades change the instance volume over engine steps,
 * and a restart must cancel a pending fade-out. The music helper's end callback must run when the
 * track stops by itself but not after StopMusic.
 */
using System.Reflection;
using FMOD.Studio;
using UnityEngine;
using ZenveVik.Utils.Fmod;
using Xunit;

namespace Game.Tests
{
    public class FmodTests : EngineTest
    {
        /// <summary>
        /// Reads the state from the FMOD Studio instance itself rather than through the wrapper.
        /// </summary>
        static PLAYBACK_STATE State(FmodEventInstance sound)
        {
            sound.eventInstance.getPlaybackState(out PLAYBACK_STATE state);
            return state;
        }

        static float Volume(FmodEventInstance sound)
        {
            sound.eventInstance.getVolume(out float volume, out float _);
            return volume;
        }

        [Fact]
        public void MenuMusicFadesInAndStopsOnlyAfterItsFadeOut()
        {
            // As the main menu plays and leaves its music.
            FmodEventInstance music = new FmodEventInstance("event:/Music/M_Music_MainMenu");
            music.Start(1f);
            Assert.Equal(PLAYBACK_STATE.PLAYING, State(music));
            Assert.Equal(0f, Volume(music));
            // A one-second fade-in should be complete by 1.1 s, which leaves a margin for step
            // size.
            EngineLoop.RunUntil(() => Time.time >= 1.1f);
            Assert.Equal(1f, Volume(music));

            music.Stop(1f);
            // Half a second into the one-second fade-out, the event is still playing at a middle
            // volume; only after the fade does it reach STOPPED.
            EngineLoop.RunUntil(() => Time.time >= 1.6f);
            Assert.Equal(PLAYBACK_STATE.PLAYING, State(music));
            Assert.InRange(Volume(music), 0.1f, 0.9f);
            EngineLoop.RunUntil(() => Time.time >= 2.2f);
            Assert.Equal(PLAYBACK_STATE.STOPPED, State(music));
        }

        [Fact]
        public void StartAgainDuringAFadeOutKeepsTheSoundPlaying()
        {
            FmodEventInstance ambiance = new FmodEventInstance("event:/Ambiance/M_Amb_deBase");
            ambiance.Start();
            ambiance.Stop(2f);
            EngineLoop.Run(10);
            // Ten steps into a two-second fade-out, a fade-in must cancel the pending stop and
            // bring the volume back to 1.
            ambiance.Start(1f);
            EngineLoop.RunUntil(() => Time.time >= 3f);

            Assert.Equal(PLAYBACK_STATE.PLAYING, State(ambiance));
            Assert.Equal(1f, Volume(ambiance));
        }

        [Fact]
        public void MusicEndCallbackRunsWhenTheTrackEndsButNotAfterStopMusic()
        {
            int ended = 0;
            FmodConfig.StartMusic("event:/Music/M_Music_Hub", () => ended++);
            EngineLoop.Run(3);
            Assert.Equal(0, ended);

            // The track comes to its end: its event stops.
            ((FmodEventInstance) typeof(FmodConfig).GetField("music", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null)).eventInstance.stop(STOP_MODE.IMMEDIATE);
            // The instance stopped above is held in a non-public static field of FmodConfig and
            // read by reflection; two steps later the callback has run exactly once.
            EngineLoop.Run(2);
            Assert.Equal(1, ended);

            FmodConfig.StartMusic("event:/Music/M_Music_Hub2", () => ended++);
            // A zero-length StopMusic must end the second track without invoking its callback.
            FmodConfig.StopMusic(0f);
            EngineLoop.Run(3);
            Assert.Equal(1, ended);
        }
    }
}
