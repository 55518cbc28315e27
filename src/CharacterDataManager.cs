/*
 * Keeps per-character progress and banned markers alive across scenes, and writes them with shared
 * usage counters to one JSON file under the app's persistent data path. The first instance
 * registers itself in Awake and creates the shared Metrics object. Start then loads the file into
 * the inspector-assigned characters array and selects its first entry. Save and Load reach each
 * character slot by casting a CharacterNames value to an array index, so the array order must
 * match that enum. Other scenes reach the data through the static instance and CurrentCharacter.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Newtonsoft.Json;

[System.Serializable]
public class BannedMarker {
	public string name;
	public DateTime addingTime = new DateTime();

	/// <summary>
	/// Parameterless constructor for deserialization; the time defaults to DateTime.MinValue.
	/// </summary>
	public BannedMarker() {
		name = string.Empty;
		addingTime = new DateTime();
	}

	public BannedMarker(string name, DateTime addingTime) {
		this.name = name;
		this.addingTime = addingTime;
	}
}

public class CharacterDataManager : MonoBehaviour
{
	/// <summary>
	/// Carried through save and load; this class does not change it otherwise.
	/// </summary>
	public static ulong NumOfScanningMarkers;
	public static Metrics metrics = null;
	public CharacterData[] characters;
	public string saveFileName;
	public string saveFileExtension;
	public bool isWarningAccepted;

	private FileStream file;
	public LevelProgress SecretLevel;
	public LevelProgress SyrirelLevel;
	/// <summary>
	/// -1 means no character has been picked on the character screen yet; it is kept out of Unity
	/// serialization, so it resets each run.
	/// </summary>
	[NonSerialized]
	public int curInd = -1;

	public static CharacterDataManager instance
	{
		get;
		private set;
	}

	private string _saveFilePath = string.Empty;

	public static CharacterData CurrentCharacter
	{
		get;
		set;
	}

	public string saveFilePath
	{
		get
		{
			// Built once and cached: with saveFileName "save" and extension "dat" the path is
			// persistentDataPath + "/save.dat". Later changes to either field are not picked up.
			if (string.IsNullOrEmpty(_saveFilePath))
			{
				_saveFilePath = Application.persistentDataPath + "/" + saveFileName + "." + saveFileExtension;
			}
			return _saveFilePath;
		}
	}

	/// <summary>
	/// Replace makes Newtonsoft put new collections in place on load instead of appending to ones
	/// the constructor already filled.
	/// </summary>
	private readonly JsonSerializerSettings jsonSettings = new JsonSerializerSettings { ObjectCreationHandling = ObjectCreationHandling.Replace };

	private int _charactersCount = -1;
	public int charactersCount
	{
		get
		{
			// Cached on first read, so a later change to the array length is not reflected.
			if (_charactersCount < 0)
			{
				_charactersCount = characters.Length;
			}
			return _charactersCount;
		}
	}

	public CharacterData GetCharacter(string name)
	{
		// Matches either name field and returns null when no character matches.
		return characters.ToList().Find(x => x.name == name || x.NAME == name);
	}

	void Awake()
	{
		// Only the first instance registers and survives scene loads; metrics is created here so
		// it exists before Start calls Load.
		if (null == instance)
		{
			instance = this;
			DontDestroyOnLoad(gameObject);
			metrics = new Metrics();
		}
	}

	public static LevelProgress GetSecretLevel()
	{
		return instance.SecretLevel;
	}

	public static LevelProgress GetSyrirelLevel()
	{
		return instance.SyrirelLevel;
	}

	public void Save()
	{
		SaveData saveData = new SaveData();

		saveData.jeGamesCompleted = characters[(int) CharacterNames.Je].gamesCompleted;
		saveData.CloneProgress(characters[(int) CharacterNames.Je].levelProgress, saveData.jeLevelProgress);
		// Banned markers are serialized to a string first and stored in a field, so the save file
		// holds JSON text inside JSON.
		saveData.jeBannedMarkers = JsonConvert.SerializeObject(characters[(int) CharacterNames.Je].bannedMarkers);
		saveData.emmaGamesCompleted = characters[(int)CharacterNames.Emma].gamesCompleted;
		saveData.CloneProgress(characters[(int) CharacterNames.Emma].levelProgress, saveData.emmaLevelProgress);
		saveData.emmaBannedMarkers = JsonConvert.SerializeObject(characters[(int) CharacterNames.Emma].bannedMarkers);
		saveData.gazGamesCompleted = characters[(int)CharacterNames.Gaz].gamesCompleted;
		saveData.CloneProgress(characters[(int) CharacterNames.Gaz].levelProgress, saveData.gazLevelProgress);
		saveData.gazBannedMarkers = JsonConvert.SerializeObject(characters[(int) CharacterNames.Gaz].bannedMarkers);
		saveData.timGamesCompleted = characters[(int)CharacterNames.Tim].gamesCompleted;
		saveData.CloneProgress(characters[(int) CharacterNames.Tim].levelProgress, saveData.timLevelProgress);
		saveData.timBannedMarkers = JsonConvert.SerializeObject(characters[(int) CharacterNames.Tim].bannedMarkers);

		saveData.sharedCount = metrics.ShareCount;
		saveData.commonScan = metrics.CommonScan;
		saveData.stickerCount = metrics.StickerButtonCount;
		saveData.numOfScanningMarkers = NumOfScanningMarkers;

		saveData.SendMetrics();

		// FileMode.Create truncates any existing save, so each Save replaces the whole file.
		file = new FileStream(saveFilePath, FileMode.Create);
		StreamWriter writer = new StreamWriter(file);
		writer.Write(JsonConvert.SerializeObject(saveData, jsonSettings));
		writer.Flush();
		file.Close();
	}

	public void Load()
	{
		// With no file, the inspector values stay as they are.
		if (!File.Exists(saveFilePath))
		{
			return;
		}
		Debug.Log("Save file path: " + saveFilePath);

		file = new FileStream(saveFilePath, FileMode.Open);
		SaveData saveData = new SaveData();

		try
		{
			StreamReader reader = new StreamReader(file);
			// A null result, as from an empty file, and a parse exception both fall back to a
			// default SaveData, so loading goes on with default values.
			saveData = JsonConvert.DeserializeObject<SaveData>(reader.ReadToEnd(), jsonSettings) ?? new SaveData();
		}
		catch (Exception)
		{
			saveData = new SaveData();
		}

		file.Close();

		NumOfScanningMarkers = saveData.numOfScanningMarkers;
		characters[(int)CharacterNames.Je].gamesCompleted = saveData.jeGamesCompleted;
		characters[(int)CharacterNames.Je].LoadLevelProgress(saveData.jeLevelProgress);
		// A malformed banned-marker string is ignored, and that character keeps its current list.
		try {
			characters[(int)CharacterNames.Je].bannedMarkers = JsonConvert.DeserializeObject<List<BannedMarker>>(saveData.jeBannedMarkers);
		}
		catch (Exception) {}
		characters[(int)CharacterNames.Emma].gamesCompleted = saveData.emmaGamesCompleted;
		characters[(int)CharacterNames.Emma].LoadLevelProgress(saveData.emmaLevelProgress);
		try {
			characters[(int)CharacterNames.Emma].bannedMarkers = JsonConvert.DeserializeObject<List<BannedMarker>>(saveData.emmaBannedMarkers);
		}
		catch (Exception) {}
		characters[(int) CharacterNames.Gaz].gamesCompleted = saveData.gazGamesCompleted;
		characters[(int) CharacterNames.Gaz].LoadLevelProgress(saveData.gazLevelProgress);
		try {
			characters[(int) CharacterNames.Gaz].bannedMarkers = JsonConvert.DeserializeObject<List<BannedMarker>>(saveData.gazBannedMarkers);
		} catch (Exception) {}
		characters[(int) CharacterNames.Tim].gamesCompleted = saveData.timGamesCompleted;
		characters[(int) CharacterNames.Tim].LoadLevelProgress(saveData.timLevelProgress);
		try {
			characters[(int)CharacterNames.Tim].bannedMarkers = JsonConvert.DeserializeObject<List<BannedMarker>>(saveData.timBannedMarkers);
		}
		catch (Exception) {}

		// Metrics counters are restored last; metrics must already exist, which Awake ensures for
		// the registering instance.
		metrics.CommonScan = saveData.commonScan;
		metrics.ShareCount = saveData.sharedCount;
		metrics.StickerButtonCount = saveData.stickerCount;
	}

	public void ClearSaveData()
	{
		// Only the file is removed; the loaded values in memory stay unchanged.
		if (!File.Exists(saveFilePath))
		{
			return;
		}

		File.Delete(saveFilePath);
	}

	void Start()
	{
		// Load runs before the first character is selected, so CurrentCharacter points at data
		// that is already loaded.
		Load();
		CurrentCharacter = characters[0];
	}
}
