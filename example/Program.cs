// The host's part, which Unity's player and the story engine do in the game: builds a scene as the
// editor's scene and prefab files would hold it, runs its frames, feeds the player's clicks and
// prints what the screen then holds.
// dotnet run --project example -- SCENE STEP...   (see README.md)
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using Novel;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
	const float frame = 1f / 60;

	public static int Main (string[] args)
	{
		try {
			Console.Write (run (args));
			return 0;
		} catch (ArgumentException e) {
			Console.Error.WriteLine (e.Message + "\nusage: dotnet run --project example -- search|shoot|credits|log STEP...");
			return 1;
		}
	}

	public static string run (params string[] args)
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		MonoBehaviour.ClearScene ();
		NovelSingleton.StatusManager = new StatusManager ();
		NovelSingleton.GameManager = new GameManager ();
		StatusManager.enableEventClick = true;
		addPrefabs ();
		var root = add ("Root");
		switch (args.FirstOrDefault ()) {
		case "search":
			var clickObject = root.AddComponent<ClickObject> ();
			clickObject.text = "Something was thrown away in here.";
			clickObject.life = 3;
			add ("Background1", root).AddComponent<CanvasGroup> ();
			add ("SampahTutup", root).AddComponent<Button> ().onClick.AddListener (clickObject.clickedFunction);
			add ("Life", root);
			break;
		case "shoot":
			root.AddComponent<Shooting> ();
			var crosshair = add ("Crosshair", root);
			crosshair.AddComponent<HitCheck> ();
			crosshair.AddComponent<CanvasGroup> ();
			foreach (var part in new[] { "Criminal", "CriminalCrit" }) {
				var criminal = add (part, root);
				criminal.AddComponent<CanvasGroup> ();
				criminal.transform.localPosition = new Vector3 (0, -200, 0);
			}
			break;
		case "credits":
			root.AddComponent<End> ().speed = 400;
			add ("Credit", root).transform.localPosition = new Vector3 (0, -800, 0);
			add ("Background1", root);
			break;
		// The words are lines that the story has shown; the engine then runs [showlog].
		case "log":
			root.name = root.tag = "CanvasLog";
			root.AddComponent<Canvas> ().enabled = false;
			add ("Content", add ("ScrollView", root));
			NovelSingleton.GameManager.logManager.getLogList ().AddRange (args.Skip (1));
			new ShowlogComponent ().start ();
			return screen ();
		default:
			throw new ArgumentException ("unknown scene: " + args.FirstOrDefault ());
		}
		foreach (var step in args.Skip (1))
			play (step);
		return screen ();
	}

	// One step of the command line: seconds of frames, or what the player does.
	static void play (string step)
	{
		var words = step.Split (':');
		switch (words [0]) {
		case "click":
			MonoBehaviour.RunFrame (frame, true);
			if (words.Length > 1)
				find (words [1]).GetComponent<Button> ().onClick.Invoke ();
			break;
		// What Unity's 2D physics sends when the crosshair starts or stops touching an object.
		case "enter":
		case "exit":
			var message = words [0] == "enter" ? "OnCollisionEnter2D" : "OnCollisionExit2D";
			find ("Crosshair").SendMessage (message, new Collision2D { gameObject = find (words [1]) });
			break;
		default:
			if (!float.TryParse (step, out var seconds))
				throw new ArgumentException ("unknown step: " + step);
			for (int i = 0; i < Math.Round (seconds / frame); i++)
				MonoBehaviour.RunFrame (frame, false);
			break;
		}
	}

	static GameObject find (string tag) => GameObject.FindWithTag (tag) ?? throw new ArgumentException ("nothing is tagged " + tag);

	// An object of the scene; its tag is its name.
	static GameObject add (string name, GameObject parent = null)
	{
		var gameObject = new GameObject (name) { tag = name };
		gameObject.transform.SetParent (parent?.transform);
		return gameObject;
	}

	// A prefab, loaded from GameSetting.PATH_PREFAB; its tag is its name.
	static GameObject prefab (string name)
	{
		var prefab = add (name);
		Resources.Add (GameSetting.PATH_PREFAB + name, prefab);
		return prefab;
	}

	static void addPrefabs ()
	{
		var typeWriter = prefab ("TypeWriterText");
		typeWriter.tag = "TypeWriter";
		typeWriter.AddComponent<Text> ();
		prefab ("LifeCount").AddComponent<Text> ();
		prefab ("LogContent").AddComponent<Text> ();
		prefab ("Found").AddComponent<Text> ().text = "Found it: blood on the lid";
		prefab ("Fail").AddComponent<Text> ().text = "Failed\nYou ran out of lives";
		prefab ("End").AddComponent<Text> ().text = "The End";
		prefab ("Background2").AddComponent<CanvasGroup> ();
		prefab ("BloodButton").AddComponent<Button> ();
		prefab ("ChangeScene").AddComponent<Button> ();
		prefab ("Life");
		prefab ("Blood");
	}

	static string screen ()
	{
		var text = new StringBuilder ();
		foreach (var root in GameObject.FindObjectsOfType<GameObject> ().Where (gameObject => gameObject.transform.parent == null))
			print (text, root.transform, "");
		text.AppendLine ("clicks advance the story: " + (StatusManager.enableEventClick ? "yes" : "no"));
		text.AppendLine ("scenario asked for: " + (NovelSingleton.StatusManager.scenario ?? "none"));
		return text.ToString ();
	}

	static void print (StringBuilder text, Transform transform, string indent)
	{
		var gameObject = transform.gameObject;
		text.Append ($"{indent}{gameObject.tag} ({transform.localPosition.x:0.##}, {transform.localPosition.y:0.##})");
		if (transform.localScale.x != 1)
			text.Append ($" scale {transform.localScale.x:0.##}");
		if (gameObject.GetComponent<Text> () is Text label)
			text.Append ($" \"{label.text.Replace ("\n", " / ")}\"");
		if (gameObject.GetComponent<CanvasGroup> () is CanvasGroup group)
			text.Append ($" alpha {group.alpha}");
		if (gameObject.GetComponent<Canvas> () is Canvas canvas)
			text.Append (canvas.enabled ? " shown" : " hidden");
		text.AppendLine ();
		foreach (Transform child in transform)
			print (text, child, indent + "  ");
	}
}
