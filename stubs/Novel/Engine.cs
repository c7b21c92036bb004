// Stand-in for the visual-novel engine (namespace Novel) that the game runs on, which doesn't run
// here: only the members that src/ calls. callJoker keeps the scenario it was asked for, and the log
// keeps the lines that the host adds to getLogList().
using System.Collections.Generic;

namespace Novel
{
	// A tag of the story's script, such as [showlog]; the engine creates it and calls start().
	public abstract class AbstractComponent
	{
		protected List<string> arrayVitalParam;
		protected Dictionary<string, string> originalParam;

		public abstract void start ();
	}

	public class StatusManager
	{
		// Whether a click advances the story.
		public static bool enableEventClick = true;

		// The scenario file that the engine was asked to run next.
		public string scenario;

		public void callJoker (string file, string label)
		{
			scenario = file;
		}
	}

	public static class NovelSingleton
	{
		public static StatusManager StatusManager = new StatusManager ();
		public static GameManager GameManager = new GameManager ();
	}

	public class GameManager
	{
		public LogManager logManager = new LogManager ();
	}

	public class LogManager
	{
		List<string> logs = new List<string> ();

		public List<string> getLogList () => logs;
	}

	public static class GameSetting
	{
		public const string PATH_PREFAB = "novel/data/prefab/";
	}
}
