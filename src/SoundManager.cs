/*
 * Plays effects through two AudioSources created together on first use: one for short effects, and
 * one looping source for long effects, which StopLongFX halts.
 */
using UnityEngine;

public static class SoundManager
{
		internal static AudioSource fx;
		internal static AudioSource longFx;

		// the clip is a blank placeholder named after the effect
		public static void PlayFX (string name, bool is_long = false, float volume = 1f, float pitch = 1f)
		{
				// Unity's bool check on fx is also false once its object is destroyed, so both
				// sources are created again in that case.
				if (!fx) {
						GameObject go = new GameObject ("SoundManager");
						fx = go.AddComponent<AudioSource> ();
						longFx = go.AddComponent<AudioSource> ();
						longFx.loop = true;
				}
				AudioSource source = is_long ? longFx : fx;
				source.clip = new AudioClip { name = name };
				source.volume = volume;
				source.pitch = pitch;
				source.Play ();
		}

		public static void StopLongFX ()
		{
				if (longFx) {
						longFx.Stop ();
				}
		}
}
