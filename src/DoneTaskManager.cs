/*
 * Shows a panel for the currently selected character with its head sprite and a description, but
 * only once that character's games are completed; Hide just deactivates the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class DoneTaskManager : MonoBehaviour
{
    [SerializeField] public Image headImage;
    [SerializeField] public Text descriptionText;

    [SerializeField] public List<NameDescriptionPair> nameDescriptionPairs;

    public CharacterData CurrentCharacter 
    {
        // Re-read on every access, so it follows changes to the shared manager's curInd.
        get { return CharacterDataManager.instance.characters[CharacterDataManager.instance.curInd]; }
    }

    public void Show()
    {
        if (!CurrentCharacter.IsGamesCompleted)
            return;

        headImage.sprite = CurrentCharacter.headSprite;
        descriptionText.text = GetDescription(CurrentCharacter.name);
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    string GetDescription(string name)
    {
        // Takes the first pair whose name matches; ?. gives null when none matches, which selects
        // the fallback text below.
        string description = nameDescriptionPairs.Find(x => x.name == name)?.description;
        if (description == null)
        {
            description = "Ты уже прокачался до максимума, прокачай другого персонажа";
        }
        return description;
    }
}
