using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine stand-in's world is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	/// <summary>
	/// xUnit builds a new GameTests for every test, so each test gets its own Game over its own new
	/// temporary folder.
	/// </summary>
	readonly Game game = new Game(Directory.CreateTempSubdirectory().FullName);

	/// <summary>
	/// Character 0, shown as "Je"; the screen starts on it, so it is the current character until a
	/// test moves the screen.
	/// </summary>
	CharacterData Je
	{
		get { return game.data.characters[0]; }
	}

	[Fact]
	public void SaveThenLoadOnANewManagerRestoresProgressAndClearRemovesTheFile()
	{
		Je.gamesCompleted = 2;
		// Set(true) must mark both parts of level 1 finished, while level 0 stays untouched.
		Je.levelProgress[1].Set(true);
		Je.BanMarker("Marker1");
		CharacterDataManager.metrics.ShareCount = 3;
		CharacterDataManager.metrics.CommonScan = 4;
		CharacterDataManager.metrics.StickerButtonCount = 5;
		game.data.Save();

		// The second Game reads Application.persistentDataPath, where the first one saved, so its
		// values must come from the file and not from memory.
		Game loaded = new Game(Application.persistentDataPath);
		CharacterData je = loaded.data.characters[0];
		Assert.Equal(2, je.gamesCompleted);
		Assert.True(je.levelProgress[1].isFinishMiniGame && je.levelProgress[1].isFinishARScene);
		Assert.False(je.levelProgress[0].isFinishARScene);
		Assert.Equal("Marker1", Assert.Single(je.bannedMarkers).name);
		Assert.Equal(new[] { 3, 4, 5 }, new[] { CharacterDataManager.metrics.ShareCount, CharacterDataManager.metrics.CommonScan, CharacterDataManager.metrics.StickerButtonCount });

		// ClearSaveData must delete the file itself, not only reset the values.
		loaded.data.ClearSaveData();
		Assert.False(File.Exists(loaded.data.saveFilePath));
	}

	[Fact]
	public void CharacterScreenWrapsFillsProgressAndDropsPressesDuringTheSwap()
	{
		// Only the AR scene of level 0 is finished, which the bar shows as 0.5 for that level and
		// 0 for the other three.
		game.data.characters[3].levelProgress[0].isFinishARScene = true;
		// Two presses give index 3, not 2: the first wraps from 0 to the last index, 3, and the
		// second is dropped because the swap is still running.
		game.screen.OnPrevious();
		game.screen.OnPrevious();
		Assert.Equal("Tim", game.screen.nameObject.text);
		Assert.Same(game.data.characters[3], CharacterDataManager.CurrentCharacter);
		Assert.Equal(3, game.data.curInd);
		Assert.Equal(new[] { 0.5f, 0, 0, 0 }, game.progress.levelImages.Select(i => i.fillAmount));

		// Once the swap has settled, the next press counts: Next from 3 wraps round to 0.
		Game.Settle();
		game.screen.OnNext();
		Assert.Equal("Je", game.screen.nameObject.text);
		Assert.Equal(0, game.data.curInd);
	}

	[Fact]
	public void NextMinigameLoadsItsBundlesAndItsSceneOnceTheMusicIsLoaded()
	{
		// One completed game makes level 1 the next one, hence the name JeMinigame1.
		Je.gamesCompleted = 1;
		// Five clip names that the music loader must load before the scene is allowed to change.
		Je.levelProgress[1].AudioClipsList = Enumerable.Range(0, 5).Select(i => "Clip" + i).ToList();
		SceneManager.LoadScene("Menu");
		string minigame = game.screen.GetMGname();
		Assert.Equal("JeMinigame1", minigame);

		// The minigame name is set first, and only then is the object with the loading components
		// created.
		GoToMinigame.SetMinigameToLoad(minigame);
		new GameObject("LoadingScreen", typeof(LoadingScreen), typeof(MusicLoader), typeof(GoToMinigame));
		// Each 0.1 s frame must leave Menu active while music is still loading; the loop also ends
		// if RunFrame returns false.
		while (EngineLoop.RunFrame(0.1f) && MusicLoader.Instance.IsLoading)
		{
			Assert.Equal("Menu", SceneManager.GetActiveScene().name);
		}
		Game.Settle();
		Assert.Equal("JeMinigame1", SceneManager.GetActiveScene().name);
		Assert.Equal(5, MusicLoader.Instance.clips.Count);
		// Both the level bundle and its scene bundle, named in lower case, must be loaded.
		Assert.Contains(AssetBundle.GetAllLoadedAssetBundles(), b => b.name == "jelevel1");
		Assert.Contains(AssetBundle.GetAllLoadedAssetBundles(), b => b.name == "jelevel1_scene");

		// With four completed games there is no next minigame, so the name is empty.
		Je.gamesCompleted = 4;
		Assert.Empty(game.screen.GetMGname());
	}

	[Fact]
	public void TrophyOnAUsualLevelBansCompletesSavesAndShowsTheButtonElseOnlyCountsTheClip()
	{
		// On a Usual level, Trophy bans the tracked marker, finishes the AR scene of level 0,
		// saves, counts the scene's clip and shows the minigame button.
		LocalARScenesController.sceneType = SceneType.Usual;
		game.markers["Marker1"].ReportTracking(true);
		game.complete.Trophy();
		Assert.Equal("Marker1", Assert.Single(Je.bannedMarkers).name);
		Assert.True(Je.levelProgress[0].isFinishARScene);
		Assert.True(File.Exists(game.data.saveFilePath));
		Assert.Equal(1, CharacterDataManager.metrics.clipCounts["JeScene0Clip"]);
		Assert.True(game.ar.minigameButton.activeSelf);

		// On a Secret level no further marker is banned, and only the secret clip is counted.
		LocalARScenesController.sceneType = SceneType.Secret;
		game.complete.Trophy();
		Assert.Single(Je.bannedMarkers);
		Assert.Equal(1, CharacterDataManager.metrics.clipCounts["SecretSceneClip"]);

		// Walks every SceneType in declaration order; only the first two need the final popup. The
		// loop leaves sceneType at the last value.
		bool[] popups = Enum.GetValues<SceneType>().Select(type => { LocalARScenesController.sceneType = type; return game.complete.IsFinalPopupNeeded(); }).ToArray();
		Assert.Equal(new[] { true, true, false, false, false, false }, popups);
	}

	[Fact]
	public void RestartMakesTheSceneAnewUnderAResetContainerOnTheNextFrame()
	{
		LocalARScenesController.sceneType = SceneType.Usual;
		game.markers["Marker2"].ReportTracking(true);
		GameObject first = game.markers["Marker2"].sceneGameObject;
		// The container is scaled first so the test can show that Restart puts it back to one.
		SceneContainer.Instance.transform.localScale = new Vector3(2, 2, 2);
		// Restart only queues the rebuild, so the old scene object is still alive after the call.
		game.complete.Restart();
		Assert.True(first != null);

		EngineLoop.RunFrame(0.1f);
		GameObject made = game.markers["Marker2"].sceneGameObject;
		// The check uses == null, not Assert.Null: a destroyed object is still a live reference,
		// and only the engine's equality reports it as null.
		Assert.True(first == null && made != null);
		Assert.Same(SceneContainer.Instance.transform, made.transform.parent);
		Assert.Equal(Vector3.one, SceneContainer.Instance.transform.localScale);
	}

	[Fact]
	public void MarkerFoundMakesItCurrentCreatesItsSceneOnceAndShowsItUntilLost()
	{
		LocalARScenesController.sceneType = SceneType.Usual;
		// Finding Marker2 makes it the current handler and creates the first character's scene 0
		// as a clone.
		game.markers["Marker2"].ReportTracking(true);
		GameObject scene = game.markers["Marker2"].sceneGameObject;
		Assert.Same(game.markers["Marker2"], game.ar.CurrentARTrackableEventHandler);
		Assert.Equal("Marker2", game.ar.lastMarkerName);
		Assert.Equal("JeScene0(Clone)", scene.name);
		Assert.True(game.sceneRenderer.enabled);

		// Losing tracking only hides the renderers; finding the marker again reuses the same scene
		// object rather than creating a new one.
		game.markers["Marker2"].ReportTracking(false);
		Assert.False(game.sceneRenderer.enabled);
		game.markers["Marker2"].ReportTracking(true);
		Assert.Same(scene, game.markers["Marker2"].sceneGameObject);
		Assert.True(game.sceneRenderer.enabled);
	}

	[Fact]
	public void DonePanelShowsTheDescriptionOrTheDefaultOnlyWhenEveryGameIsCompleted()
	{
		// With no completed games the panel stays hidden.
		game.done.Show();
		Assert.False(game.done.gameObject.activeSelf);

		Je.gamesCompleted = 4;
		game.done.Show();
		Assert.True(game.done.gameObject.activeSelf);
		Assert.Equal("Je has done it all!", game.done.descriptionText.text);
		Assert.Same(Je.headSprite, game.done.headImage.sprite);

		// After moving to character 3 and completing its games, the panel shows the fixed default
		// text instead of a description.
		game.screen.OnPrevious();
		game.data.characters[3].gamesCompleted = 4;
		game.done.Show();
		Assert.Equal("Ты уже прокачался до максимума, прокачай другого персонажа", game.done.descriptionText.text);
	}

	[Fact]
	public void InfoElementSwitchShowsItAndHidesTheOthersThenTogglesIt()
	{
		InfoElementToggleEvent toggle = Game.Add<InfoElementToggleEvent>("Info");
		// The toggle is given an event object before any element calls Switch.
		toggle.CurrentElementChanged = new InfoElementUnityEvent();
		InfoElementCtrl[] elements = Enumerable.Range(0, 2).Select(i => Game.Add<InfoElementCtrl>("Element" + i)).ToArray();
		foreach (InfoElementCtrl element in elements)
		{
			element.gameObject.AddComponent<Animator>();
			// The elements are children of the toggle, which lets switching one of them reach the
			// other.
			element.transform.SetParent(toggle.transform);
		}
		Game.Settle();

		// Switching 1 and then 0 must leave only 0 active; switching 0 again turns it off.
		elements[1].Switch();
		elements[0].Switch();
		Assert.True(elements[0].Animator.GetBool("Active"));
		Assert.False(elements[1].Animator.GetBool("Active"));
		elements[0].Switch();
		Assert.False(elements[0].Animator.GetBool("Active"));
	}

	[Fact]
	public void HelperCamerasFollowTheARCameraWhetherAssignedOrFoundByTag()
	{
		Camera byTag = Game.Add<Camera>("TaggedHelper");
		byTag.gameObject.AddComponent<CopyPosOfARCamera>();
		game.arCamera.transform.position = new Vector3(1, 2, 3);
		game.arCamera.transform.rotation = Quaternion.Euler(new Vector3(0, 90, 0));
		game.arCamera.aspect = 1.5f;
		// A single frame copies the AR camera's position, rotation and aspect onto both helpers,
		// whether assigned or found by tag.
		EngineLoop.RunFrame(0.1f);

		foreach (Camera helper in new[] { game.helperCamera, byTag })
		{
			Assert.Equal(new Vector3(1, 2, 3), helper.transform.position);
			Assert.Equal(game.arCamera.transform.rotation, helper.transform.rotation);
			Assert.Equal(1.5f, helper.aspect);
		}
	}

	[Fact]
	public void StartupObjectsHideTheLoadingScreenRemoveDevObjectsAndDisableTheTaggedObject()
	{
		// Building the Game has already removed the dev objects and disabled the tagged object.
		Assert.Null(GameObject.Find("DevObject"));
		Assert.False(game.wtf.activeSelf);

		GameObject loading = new GameObject("LoadingScreen", typeof(LoadingScreen));
		// A MinigameScene object with HideLoadingScreenAtStart hides the loading screen on its
		// first frame.
		Game.Add<HideLoadingScreenAtStart>("MinigameScene");
		EngineLoop.RunFrame(0.1f);
		Assert.False(loading.activeSelf);
	}

	[Fact]
	public void LogShowsTheDataOnTheLogText()
	{
		LogManager.Log("hello");
		Assert.Equal("hello", GameObject.Find("Log").GetComponent<Text>().text);
	}

	[Fact]
	public void HelperAndExtensions()
	{
		// Console output is captured so the null-field report can be read. The button is destroyed
		// beforehand, so it counts as null.
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		UnityEngine.Object.Destroy(game.ar.minigameButton);
		Helper.CheckForNullFields(game.ar);
		Console.SetOut(console);
		Assert.Contains("minigameButton is null!", log.ToString());
		Assert.DoesNotContain("instance is null!", log.ToString());

		// Restart is found as an action; IsFinalPopupNeeded, which returns a value, gives none.
		Assert.Single(Helper.GetActionsFromGOWithName(game.complete.gameObject, "Restart"));
		Assert.Empty(Helper.GetActionsFromGOWithName(game.complete.gameObject, "IsFinalPopupNeeded"));

		// With a single navmesh point at (10,0,0), the query at (0,5,0), about 11.2 away, snaps to
		// it. The query at (100,0,0), 90 away, comes back unchanged.
		NavMesh.AddPoint(new Vector3(10, 0, 0));
		Assert.Equal(new Vector3(10, 0, 0), Helper.GetNearestPos(new Vector3(0, 5, 0)));
		Assert.Equal(new Vector3(100, 0, 0), Helper.GetNearestPos(new Vector3(100, 0, 0)));

		Helper.EnableAllChildrenRenderers(TrackedSceneWrapper.instance.gameObject);
		Assert.True(game.sceneRenderer.enabled);
		Helper.DisableAllChildrenRenderers(TrackedSceneWrapper.instance.gameObject);
		Assert.False(game.sceneRenderer.enabled);

		Transform child = new GameObject("Child").transform;
		child.SetParent(SceneContainer.Instance.transform);
		SceneContainer.Instance.transform.localScale = new Vector3(2, 2, 2);
		// With the parent scaled by 2, a global scale of 4 needs a local scale of 4 / 2 = 2 on
		// each axis.
		child.SetGlobalScale(new Vector3(4, 4, 4));
		Assert.Equal(new Vector3(2, 2, 2), child.localScale);

		List<int> list = new List<int> { 1, 2 };
		// Replace swaps the whole contents, leaving only 3.
		list.Replace(new List<int> { 3 });
		Assert.Equal(new[] { 3 }, list);
	}

	[Fact]
	public void LevelProgressCountsOnlyTheARSceneWhenTheMinigameIsIgnored()
	{
		// Each finished part is worth half: 0.5 for the minigame alone, 1 for both. With
		// ignoreMinigame only the AR scene counts, so the result drops to 0 once it is unset, even
		// though the minigame is finished.
		LevelProgress level = new LevelProgress { isFinishMiniGame = true };
		Assert.Equal(0.5f, level.GetProgress());
		level.isFinishARScene = true;
		Assert.Equal(1f, level.GetProgress());
		level.ignoreMinigame = true;
		Assert.Equal(1f, level.GetProgress());
		level.isFinishARScene = false;
		Assert.Equal(0f, level.GetProgress());
	}

	[Fact]
	public void LoadLeavesValuesWithoutAFileFallsBackOnBadJsonAndKeepsMarkersOnABadList()
	{
		// With no save file yet, Load leaves the in-memory value of 2 alone.
		Je.gamesCompleted = 2;
		game.data.Load();
		Assert.Equal(2, Je.gamesCompleted);

		// JSON that cannot be parsed makes Load fall back to defaults, so gamesCompleted becomes
		// 0.
		File.WriteAllText(game.data.saveFilePath, "{ not json");
		game.data.Load();
		Assert.Equal(0, Je.gamesCompleted);

		Je.BanMarker("Marker1");
		// A valid count next to a bad list: the count loads as 1, and the banned markers keep what
		// was in memory.
		File.WriteAllText(game.data.saveFilePath, "{\"jeGamesCompleted\":1,\"jeBannedMarkers\":\"not a list\"}");
		game.data.Load();
		Assert.Equal(1, Je.gamesCompleted);
		Assert.Equal("Marker1", Assert.Single(Je.bannedMarkers).name);
	}

	[Fact]
	public void GetCharacterMatchesNameOrNAME()
	{
		// A name matches as written or in upper case; an unknown name gives null.
		Assert.Same(game.data.characters[1], game.data.GetCharacter("Emma"));
		Assert.Same(game.data.characters[1], game.data.GetCharacter("EMMA"));
		Assert.Null(game.data.GetCharacter("Nobody"));
	}
}
