/*
 * Fills the character buttons from ResourceLoader's character configs each time the screen is
 * enabled. Row i gets the sprite "boss/" plus the trimmed characterName, and its lock icon shows
 * when characterLock is nonzero. Buttons past the table's row count are hidden. A tap looks up the
 * same row again: a locked row opens UnlockPopup, and an unlocked one shows ListBank's character,
 * resets it and initialises it from that config. UnlockPopup calls OnEnable again after an unlock
 * to refresh the icons.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// One button per row of the character table, in table order; lockIcons[i] marks the i-th as locked.
/// </summary>
public class ChooseCharacter : MonoSingleton<ChooseCharacter>
{
    public Button[] characterButtons;
    public GameObject[] lockIcons;

    void Awake()
    {
        for (int _index = 0; _index < characterButtons.Length; _index++)
        {
            // A copy per iteration, so each listener keeps its own row instead of the loop's final
            // value.
            int _row = _index;
            characterButtons[_index].onClick.AddListener(() => OnChooseCharacter(_row));
        }
    }

    public void OnEnable()
    {
        List<CharacterConfig> _characterCFS = MonoSingleton<ResourceLoader>.Instance.GetCharacterConfigs();
        for (int _index = 0; _index < characterButtons.Length; _index++)
        {
            bool _isShow = _index < _characterCFS.Count;
            characterButtons[_index].gameObject.SetActive(_isShow);
            if (_isShow)
            {
                characterButtons[_index].GetComponent<Image>().sprite = Resources.Load<Sprite>("boss/" + _characterCFS[_index].characterName.Trim());
                lockIcons[_index].SetActive(_characterCFS[_index].characterLock != 0);
            }
        }
    }

    private void OnChooseCharacter(int _row)
    {
        CharacterConfig _characterCF = MonoSingleton<ResourceLoader>.Instance.GetCharacterConfigs()[_row];
        if (_characterCF.characterLock != 0)
        {
            MonoSingleton<UnlockPopup>.Instance.OnShowDialog(_characterCF);
        }
        else
        {
            ListBank.Instance.character.gameObject.SetActive(true);
            ListBank.Instance.character.OnReset();
            ListBank.Instance.InitCharacter(_characterCF);
        }
    }
}
