// Stand-in for the game's audio: the clip lists and what was last asked to play; nothing is heard.
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace DiskCardGame
{
    public enum MixerGroup
    {
        None,
        TableObjectsSFX
    }

    public class AudioParams
    {
        public class Pitch
        {
            public enum Variation
            {
                Small
            }

            public Pitch(Variation variation)
            {
            }
        }

        public class Repetition
        {
        }

        public class Randomization
        {
        }

        public class Distortion
        {
        }
    }

    public class AudioController : Singleton<AudioController>
    {
        public enum FadeType
        {
            LINEAR_TO_TARGET
        }

        public List<AudioClip> SFX = new List<AudioClip>();
        public List<AudioClip> Loops = new List<AudioClip>();

        public AudioClip CurrentLoop { get; private set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public AudioClip GetAudioClip(string soundId)
        {
            return SFX.Find(x => x.name == soundId);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public AudioClip GetLoopClip(string loopId)
        {
            return Loops.Find(x => x.name == loopId);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public AudioClip GetLoop(string loopName)
        {
            return Loops.Find(x => x.name == loopName);
        }

        /// <summary>
        /// Only the current loop is recorded here, while the game also starts it playing. A name
        /// not in Loops gives a null CurrentLoop.
        /// </summary>
        public void SetLoopAndPlay(string loopName, int sourceIndex = 0, bool swapIfPlaying = true, bool fadeIn = false)
        {
            CurrentLoop = GetLoop(loopName);
        }

        /// <summary>
        /// Volume changes are ignored here, unlike the game, which fades the loop's volume.
        /// </summary>
        public void SetLoopVolume(float volume, float duration, FadeType fadeType = FadeType.LINEAR_TO_TARGET, bool resetVolumeAfter = false)
        {
        }

        public void FadeOutLoop(float fadeTime, params int[] sourceIndices)
        {
        }

        public void PlaySound3D(string soundId, MixerGroup mixerGroup, Vector3 position, float volume = 1f, float skipToTime = 0f, AudioParams.Pitch pitch = null, AudioParams.Repetition repetition = null, AudioParams.Randomization randomization = null, AudioParams.Distortion distortion = null, bool looping = false)
        {
            GetAudioClip(soundId);
        }
    }
}
