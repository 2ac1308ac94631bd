// Stand-in for the AudioController audio toolkit (not here): nothing is heard; it holds the music
// playing and the sounds played, in order, so a host can read what the game asked for.
using System.Collections.Generic;
using UnityEngine;

public static class AudioController
{
	/// <summary>Name of the music playing, null when none.</summary>
	public static string CurrentMusic;
	/// <summary>Every sound played since the last reset, in order.</summary>
	public static readonly List<string> PlayedSounds = new List<string>();

	static AudioController()
	{
		EngineHost.Resetting += () =>
		{
			CurrentMusic = null;
			PlayedSounds.Clear();
		};
	}

	public static string LastSound
	{
		get { return PlayedSounds.Count > 0 ? PlayedSounds[PlayedSounds.Count - 1] : null; }
	}

	public static void PlayMusic(string audioID)
	{
		CurrentMusic = audioID;
	}

	public static void PlayMusic(string audioID, float volume, float delay, float startTime)
	{
		CurrentMusic = audioID;
	}

	public static void StopMusic()
	{
		CurrentMusic = null;
	}

	public static void Play(string audioID)
	{
		PlayedSounds.Add(audioID);
	}

	public static void Play(string audioID, float volume, float delay, float startTime)
	{
		PlayedSounds.Add(audioID);
	}
}
