/*
 * Drives the character selection screen. Next and previous buttons step a wrapping index into the
 * shared CharacterDataManager array, update the name label, the progress view and
 * CurrentCharacter, and play a swap animation between two overlapping images. The chosen index is
 * written back to the manager's curInd, so reopening the screen restores the last selection. A
 * lock set while the animation runs makes further presses do nothing until it ends. GetMGname and
 * GetBundleNames pick the minigame and asset bundles for the selected character from its
 * gamesCompleted count.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Meldalix.WonderChildren.View;

public class CharacterScreenManager : MonoBehaviour 
{
    public static CharacterScreenManager instance { get; private set; }

    [Header("Preferences")]
    public float swapTime;
    public AnimationCurve swapCurve;

    /// <summary>
    /// True while CharacterSwap animates; OnNext and OnPrevious return early meanwhile.
    /// </summary>
    private bool locked = false;

    [Header("References")]
    public Text nameObject;
    [Space]
    public Image charImage;
    [Space]
    public Image star1;
    public Image star2;
    public Image star3;
    public Image star4;
    [Space]
    public GameObject characterImageObject;
    public GameObject otherCharacterImageObject;

	[SerializeField]
	private ProgressView progressView;

	/// <summary>
	/// White with zero alpha, the fade target for the swap images.
	/// </summary>
	private Color none = new Color(1, 1, 1, 0);
	private RectTransform _characterImageRectTransform;
	/// <summary>
	/// This and the following getters look their component up once on first use and cache it.
	/// </summary>
	private RectTransform characterImageRectTransform {
		get {
			if (null == _characterImageRectTransform) {
				_characterImageRectTransform = characterImageObject.GetComponent<RectTransform>();
			}
			return _characterImageRectTransform;
		}
	}
	private RectTransform _otherCharacterImageRectTransform;
	private RectTransform otherCharacterImageRectTransform {
		get {
			if (null == _otherCharacterImageRectTransform) {
				_otherCharacterImageRectTransform = otherCharacterImageObject.GetComponent<RectTransform>();
			}
			return _otherCharacterImageRectTransform;
		}
	}
	private Image _characterImageSprite;
	private Image characterImageSprite {
		get {
			if (null == _characterImageSprite) {
				_characterImageSprite = characterImageObject.GetComponent<Image>();
			}
			return _characterImageSprite;
		}
	}
	private Image _otherCharacterImageSprite;
	private Image otherCharacterImageSprite {
		get {
			if (null == _otherCharacterImageSprite) {
				_otherCharacterImageSprite = otherCharacterImageObject.GetComponent<Image>();
			}
			return _otherCharacterImageSprite;
		}
	}

	void Awake()
	{
		if (null == instance)
		{
			instance = this;
		}
	}

	public ProgressView ProgressView
	{
		get { return progressView; }
	}

	private int _currentIndex;
	private int currentIndex
	{
		get
		{
			return _currentIndex;
		}
		set
		{
			// Wraps one step either way: with 4 characters, -1 becomes 3 and 4 becomes 0. It
			// expects values no lower than minus the count. Each set also applies the character
			// info and records curInd.
			_currentIndex = 0 > value ? charactersCount + value : value % charactersCount;
			ApplyCharacterInfo();
			CharacterDataManager.instance.curInd = currentIndex;
		}
	}

	private CharacterData[] characters
	{
		get
		{
			return CharacterDataManager.instance.characters;
		}
	}

	private int charactersCount
	{
		get
		{
			return CharacterDataManager.instance.charactersCount;
		}
	}

	private void ApplyCharacterInfo()
	{
		nameObject.text = characters[currentIndex].name;
		CharacterDataManager.CurrentCharacter = characters[currentIndex];
		ProgressView.Setup(characters[currentIndex]);
	}

	public void OnNext()
	{
		if (locked)
		{
			return;
		}

		currentIndex++;
		// StartCoroutine runs CharacterSwap up to its first yield at once, so locked is already
		// set when this returns.
		StartCoroutine(CharacterSwap());
	}

	public void OnPrevious()
	{
		if (locked)
		{
			return;
		}

		currentIndex--;
		StartCoroutine(CharacterSwap(true));
	}

	void Start()
	{
		// Uses the manager's remembered index when there is one, otherwise the first character;
		// the setter already applies the character info.
		currentIndex = null != CharacterDataManager.instance && 0 <= CharacterDataManager.instance.curInd ?
			CharacterDataManager.instance.curInd : 
			0;
		// Seeds the visible image, since no swap animation runs on entry.
		characterImageSprite.sprite = characters[currentIndex].image;
		ApplyCharacterInfo();
	}

	public string GetMGname()
	{
		string mgName = string.Empty;

		// From four completed games on there is no next minigame, and an empty name is returned.
		if (4 > characters[currentIndex].gamesCompleted)
		{
			mgName = characters[currentIndex].mgName[characters[currentIndex].gamesCompleted];
			// Bundle loading starts only when the slot holds a name, so calling this has that side
			// effect.
			if (!string.IsNullOrEmpty(mgName))
			{
				StartCoroutine(BundleSceneLoader.LoadSceneAsync(GetBundleNames()[0]));	
				StartCoroutine(BundleSceneLoader.LoadSceneAsync(GetBundleNames()[1]));	
			}
		}

		return mgName;
	}

	public string[] GetBundleNames()
	{
		string[] bundleNames = new string[2];
		bundleNames[0] = characters[currentIndex].bundleName[characters[currentIndex].gamesCompleted];
		// For example, bundle "abc" pairs with scene bundle "abc_scene".
		bundleNames[1] = bundleNames[0] + "_scene";
		return bundleNames;
	}

	IEnumerator CharacterSwap(bool back = false)
	{
		// If the curve does not end at 1, no animation plays; the index and info have already
		// changed, and the lock is never set.
		if (!Mathf.Approximately(1, swapCurve.Evaluate(1)))
		{
			yield break;
		}

		locked = true;

		// Undoes the step just taken: after OnNext from 3 to 0 with 4 characters, -1 wraps to 3.
		int previousIndex = back ? currentIndex + 1 : currentIndex - 1;
		previousIndex = 0 > previousIndex ? charactersCount + previousIndex : previousIndex % charactersCount;
		characterImageSprite.sprite = characters[previousIndex].image;
		characterImageSprite.color = Color.white;
		characterImageRectTransform.rotation = Quaternion.identity;
		// The outgoing image turns 90 degrees one way, while the incoming one starts 90 degrees
		// the other way and turns to upright.
		Quaternion euler = Quaternion.Euler(new Vector3(0, 0, back ? -90 : 90));

		Quaternion otherEuler = Quaternion.Euler(new Vector3(0, 0, back ? 90 : -90));
		otherCharacterImageSprite.sprite = characters[currentIndex].image;
		otherCharacterImageSprite.color = none;
		otherCharacterImageRectTransform.rotation = otherEuler;
		float lerpT = 0;
		while (1 > lerpT)
		{
			yield return null;

			// Advances by 1/swapTime per second, so swapTime 0.5 ends after about half a second;
			// the clamp makes the last step land exactly on 1.
			lerpT += Time.deltaTime * (1 / swapTime);
			lerpT = Mathf.Clamp01(lerpT);
			characterImageRectTransform.rotation = Quaternion.Lerp(Quaternion.identity, euler, swapCurve.Evaluate(lerpT));
			characterImageSprite.color = Color.Lerp(Color.white, none, swapCurve.Evaluate(lerpT));

			otherCharacterImageRectTransform.rotation = Quaternion.Lerp(otherEuler, Quaternion.identity, swapCurve.Evaluate(lerpT));
			otherCharacterImageSprite.color = Color.Lerp(none, Color.white, swapCurve.Evaluate(lerpT));
		}

		locked = false;
	}
}
