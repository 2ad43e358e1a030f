/*
 * Hides its panel on Awake and on a close tap; OnShowDialog shows it again.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnlockAdsPopup : MonoSingleton<UnlockAdsPopup>
{
    public GameObject panel;
    public Button closeButton;

    void Awake()
    {
        closeButton.onClick.AddListener(() => panel.SetActive(false));
        panel.SetActive(false);
    }

    public void OnShowDialog()
    {
        panel.SetActive(true);
    }
}
