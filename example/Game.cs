// The start: the engine's part that the scenes and the player would play. It sets up in code
// the objects that the scenes would hold, runs frames, and turns each line of standard input into
// the event that a tap or the tracker would send.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Meldalix.WonderChildren.View;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Game
{
	public CharacterDataManager data;
	public CharacterScreenManager screen;
	public ProgressView progress;
	public DoneTaskManager done;
	public LocalARScenesController ar;
	public CompleteARScene complete;
	public Renderer sceneRenderer;
	public Camera arCamera, helperCamera;
	public GameObject wtf;
	public Dictionary<string, CustomTrackableEventHandler> markers = new Dictionary<string, CustomTrackableEventHandler>();

	/// <summary>
	/// Prints the starting screen, then runs one command per line of standard input until it ends;
	/// a first argument, if given, becomes the persistent data folder.
	/// </summary>
	public static void Main(string[] args)
	{
		Game game = new Game(args.Length > 0 ? args[0] : Directory.GetCurrentDirectory());
		Console.WriteLine(game.Screen());
		Console.WriteLine("Helper camera aspect " + game.helperCamera.aspect + " (the AR camera's); WTF object active: " + game.wtf.activeSelf);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			Console.WriteLine("> " + line);
			// Each command is caught on its own, so a bad line, such as an unknown scene type
			// after ar, prints an error and the loop goes on.
			try
			{
				Console.WriteLine(game.Command(line));
			}
			catch (Exception e)
			{
				Console.WriteLine("Error: " + e.Message);
			}
		}
	}

	public Game(string folder)
	{
		// Empties the engine's shared object and coroutine lists, so each Game starts from an
		// empty world.
		EngineLoop.Clear();
		// Set before any component is added, since Add runs Awake at once; the streaming assets
		// path keeps the working directory, as it was fixed when Application was first touched.
		Application.persistentDataPath = folder;
		// Add runs Awake before the fields below it are set; Start waits for Settle at the end,
		// when every object and field is in place.
		data = Add<CharacterDataManager>("CharacterDataManager");
		data.saveFileName = "save";
		data.saveFileExtension = "json";
		// Four characters in CharacterNames order, Je, Emma, Gaz, Tim, since that enum indexes
		// this array.
		data.characters = Enumerable.Range(0, 4).Select(i => Character(((CharacterNames) i).ToString())).ToArray();
		// Both extra levels ignore the minigame, so TryToShowMinigameButton never shows the button
		// while one of them is the level.
		data.SecretLevel = Level("SecretScene", true);
		data.SyrirelLevel = Level("SyrirelScene", true);

		screen = Add<CharacterScreenManager>("CharacterScreen");
		screen.swapTime = 0.5f;
		screen.swapCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
		screen.nameObject = Add<Text>("Name");
		screen.characterImageObject = new GameObject("CharacterImage", typeof(RectTransform), typeof(Image));
		screen.otherCharacterImageObject = new GameObject("OtherCharacterImage", typeof(RectTransform), typeof(Image));
		progress = Add<ProgressView>("Progress");
		// One image per level; ProgressView.Setup reads levelProgress at each image index, so
		// there must be no more images than levels.
		progress.levelImages = Enumerable.Range(0, 4).Select(i => Add<Image>("Level" + i)).ToArray();
		Inspector(screen, "progressView", progress);
		done = Add<DoneTaskManager>("DonePanel");
		done.headImage = Add<Image>("Head");
		done.descriptionText = Add<Text>("Description");
		done.nameDescriptionPairs = new List<NameDescriptionPair> { new NameDescriptionPair { name = "Je", description = "Je has done it all!" }, new NameDescriptionPair { name = "Emma", description = "Emma has done it all!" } };
		done.gameObject.SetActive(false);
		// Found by name in the log command; GameObject.Find skips inactive objects, so this one
		// must stay active.
		Add<Text>("Log");

		ar = Add<LocalARScenesController>("ARScenesController");
		ar.minigameButton = new GameObject("MinigameButton");
		ar.minigameButton.SetActive(false);
		SceneContainer container = Add<SceneContainer>("SceneContainer");
		container.transform.SetParent(Add<TrackedSceneWrapper>("TrackedSceneWrapper").transform);
		// The renderer under the tracked wrapper, disabled at start; found and lost report whether
		// it ended up enabled.
		sceneRenderer = container.gameObject.AddComponent<Renderer>();
		sceneRenderer.enabled = false;
		markers["Marker1"] = Add<CustomTrackableEventHandler>("Marker1");
		markers["Marker2"] = Add<CustomTrackableEventHandler>("Marker2");
		Add<QueueActions>("QueueActions");
		complete = Add<CompleteARScene>("CompleteARScene");
		arCamera = Add<Camera>("ARCamera");
		arCamera.gameObject.tag = "ARCamera";
		arCamera.aspect = 0.75f;
		helperCamera = Add<Camera>("HelperCamera");
		// The component's Awake has already run when this field is set, so the camera transform is
		// there only from Start on.
		Inspector(helperCamera.gameObject.AddComponent<CopyPosOfARCamera>(), "cameraTransform", arCamera.transform);
		Add<DevObjectBehaviour>("DevObject");
		Add<DisableGameObj>("DisableGameObj");
		wtf = new GameObject("WTFObject");
		wtf.tag = "WTF";
		Settle();
	}

	static CharacterData Character(string name)
	{
		CharacterData character = new CharacterData { name = name, NAME = name.ToUpper(), image = new Sprite { name = name }, headSprite = new Sprite { name = name + "Head" } };
		// The empty fourth name leaves the last level without a minigame, which Level marks with
		// ignoreMinigame; IsGamesCompleted still counts all four names.
		character.mgName = new[] { name + "Minigame0", name + "Minigame1", name + "Minigame2", string.Empty };
		// One lower-case bundle per minigame name: Character("Emma") gives emmalevel0 to
		// emmalevel3.
		character.bundleName = character.mgName.Select((mg, i) => (name + "level" + i).ToLower()).ToArray();
		character.levelProgress = Enumerable.Range(0, 4).Select(i => Level(name + "Scene" + i, i == 3)).ToList();
		return character;
	}

	static LevelProgress Level(string arSceneName, bool ignoreMinigame)
	{
		// Names derive from the scene name: Level("SecretScene", true) gets metric SecretSceneClip
		// and one music entry, SecretSceneMusic.
		return new LevelProgress { ARSceneName = arSceneName, metric = arSceneName + "Clip", AudioClipsList = new List<string> { arSceneName + "Music" }, ignoreMinigame = ignoreMinigame };
	}

	public static T Add<T>(string name) where T : Component
	{
		return new GameObject(name).AddComponent<T>();
	}

	// What the engine's Inspector does for a private serialized field.
	public static void Inspector(object target, string field, object value)
	{
		// These flags find only fields declared on the target's own type; a wrong name makes
		// GetField return null, so SetValue throws a NullReferenceException.
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
	}

	// Runs frames until no coroutine is left running, 60 a second.
	public static void Settle()
	{
		// RunFrame is called before the cap is checked, so at least one frame always runs and at
		// most 6001 do, about 100 seconds of game time.
		for (int frames = 0; EngineLoop.RunFrame(1f / 60) && frames < 6000; frames++)
		{
		}
	}

	public string Screen()
	{
		return "Character " + screen.nameObject.text + ", level progress " + string.Join(" ", progress.levelImages.Select(i => i.fillAmount));
	}

	public string Command(string line)
	{
		// Splits at the first space only: "ar Secret" gives command ar and argument Secret; an
		// empty line falls to the unknown-command case.
		string[] words = line.Trim().Split(' ', 2);
		string argument = words.Length > 1 ? words[1] : string.Empty;
		switch (words[0])
		{
			case "next":
				screen.OnNext();
				Settle();
				return Screen();
			case "prev":
				screen.OnPrevious();
				Settle();
				return Screen();
			case "play":
				return Play();
			case "done":
				done.Show();
				return done.gameObject.activeSelf ? "Done panel: " + done.descriptionText.text : "The done panel stays hidden";
			case "ar":
				LocalARScenesController.sceneType = Enum.Parse<SceneType>(argument);
				return "AR scene type " + LocalARScenesController.sceneType;
			case "found":
			case "lost":
				if (!markers.ContainsKey(argument))
				{
					return "Unknown marker " + argument;
				}
				markers[argument].ReportTracking(words[0] == "found");
				Settle();
				return "AR scene " + (sceneRenderer.enabled ? "shows " + markers[argument].sceneGameObject?.name : "hidden");
			case "trophy":
				complete.Trophy();
				Settle();
				return "Final popup needed: " + complete.IsFinalPopupNeeded() + "; minigame button shown: " + ar.minigameButton.activeSelf
					+ "; banned markers: " + string.Join(", ", LocalARScenesController.instance.CurrentCharacter.bannedMarkers.Select(m => m.name));
			case "restart":
				complete.Restart();
				Settle();
				return "AR scene made anew: " + ar.CurrentARTrackableEventHandler?.sceneGameObject?.name;
			case "log":
				LogManager.Log(argument);
				return "Log: " + GameObject.Find("Log").GetComponent<Text>().text;
			case "clear":
				data.ClearSaveData();
				return "Save data cleared";
			default:
				return "Unknown command " + line;
		}
	}

	string Play()
	{
		// A null or empty name means no minigame; nothing is created or loaded.
		string minigame = screen.GetMGname();
		if (string.IsNullOrEmpty(minigame))
		{
			return "No minigame to play on this level";
		}
		GoToMinigame.SetMinigameToLoad(minigame);
		// The three components wake here; Settle runs their Start and keeps running frames until
		// coroutines such as MusicLoader's clip loading have ended.
		GameObject loadingScene = new GameObject("LoadingScreen", typeof(LoadingScreen), typeof(MusicLoader), typeof(GoToMinigame));
		Settle();
		string loaded = "Minigame scene loaded: " + SceneManager.GetActiveScene().name + ", after loading " + MusicLoader.Instance.clips.Count + " clip(s)";
		GameObject minigameScene = new GameObject("MinigameScene", typeof(HideLoadingScreenAtStart));
		Settle();
		loaded += "; loading screen shown: " + loadingScene.activeSelf;
		// Back to the menu: the engine unloads the loading and minigame scenes.
		UnityEngine.Object.Destroy(loadingScene);
		UnityEngine.Object.Destroy(minigameScene);
		return loaded;
	}
}
