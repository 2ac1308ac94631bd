// Stand-in for the publisher's promotion and rate-me services (not here): nothing opens, nothing
// is sent. The buttons count how often they were opened; the rate-me dialog closes at once and
// calls back.
using System;
using UnityEngine;

public static class MoreGameButton
{
	public static int opened;

	static MoreGameButton()
	{
		EngineHost.Resetting += () => opened = 0;
	}

	public static void OpenMoreGames(bool flag, string source)
	{
		opened++;
	}
}

public static class FaceBookButton
{
	public static int opened;

	static FaceBookButton()
	{
		EngineHost.Resetting += () => opened = 0;
	}

	public static void OpenFacebook()
	{
		opened++;
	}
}

public static class TwitterButton
{
	public static int opened;

	static TwitterButton()
	{
		EngineHost.Resetting += () => opened = 0;
	}

	public static void OpenTwitter()
	{
		opened++;
	}
}

public class RatemeLevelHandler
{
	static RatemeLevelHandler single;

	static RatemeLevelHandler()
	{
		EngineHost.Resetting += () => single = null;
	}

	public static RatemeLevelHandler GetInstance()
	{
		if (single == null)
			single = new RatemeLevelHandler();
		return single;
	}

	/// <summary>No dialog here: it counts as closed at once, so the callback runs now.</summary>
	public void CompleteLevel(string level, Action onClosed)
	{
		if (onClosed != null)
			onClosed();
	}
}
