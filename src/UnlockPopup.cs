using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shown for a locked character; its video button unlocks that character through a rewarded video.
/// </summary>
public class UnlockPopup : MonoSingleton<UnlockPopup>
{
    public GameObject panel;
    public Button videoButton, closeButton;
    private CharacterConfig characterConfig;

    void Awake()
    {
        videoButton.onClick.AddListener(OnVideoClickHandle);
        closeButton.onClick.AddListener(() => panel.SetActive(false));
        panel.SetActive(false);
    }

    public void OnShowDialog(CharacterConfig _characterCF)
    {
        characterConfig = _characterCF;
        panel.SetActive(true);
    }

    private void OnVideoClickHandle()
    {
        // The product ID names the boss by its 1-based row, as unlock_boss_3 names the third.
        int _bossNumber = MonoSingleton<ResourceLoader>.Instance.GetCharacterConfigs().IndexOf(characterConfig) + 1;
        MonoSingleton<AdsManager>.Instance.UnlockByVideoAds("unlock_boss_" + _bossNumber);
    }

    /// <summary>
    /// The unlock is saved to the character table at once, so it survives a restart.
    /// </summary>
    public void OnUnlockBuyIAPSuccess()
    {
        characterConfig.characterLock = 0;
        MonoSingleton<ResourceLoader>.Instance.SaveCharacterConfigData();
        panel.SetActive(false);
        MonoSingleton<ChooseCharacter>.Instance.OnEnable();
    }
}
