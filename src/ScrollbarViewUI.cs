/*
 * Switches between the menu screens by index, keeping one active at a time. OnShowScreen ignores
 * any index outside the array, so "next" on the last screen (index 2 of 3) does nothing. Before
 * switching, it ends and hides the current screen, then activates the new one and starts it.
 * AddButtons wires the next and previous buttons and skips any that are null.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The menu screens in order, one shown at a time; the first is reached each time game play opens.
/// </summary>
public class ScrollbarViewUI : MonoBehaviour
{
    public ItemMenuTween[] screens;
    private int screenIndex;

    void OnEnable()
    {
        OnShowScreen(0);
    }

    public void AddButtons(GameObject _nextButton, GameObject _prevButton)
    {
        if (_nextButton != null)
        {
            _nextButton.GetComponent<Button>().onClick.AddListener(NextScreen);
        }
        if (_prevButton != null)
        {
            _prevButton.GetComponent<Button>().onClick.AddListener(PrevScreen);
        }
    }

    public void NextScreen()
    {
        OnShowScreen(screenIndex + 1);
    }

    private void PrevScreen()
    {
        OnShowScreen(screenIndex - 1);
    }

    private void OnShowScreen(int _index)
    {
        if (_index < 0 || _index >= screens.Length)
        {
            return;
        }
        // The old screen's OnEndMenu runs while that screen is still active, before it is hidden.
        screens[screenIndex].OnEndMenu();
        screens[screenIndex].gameObject.SetActive(false);
        screenIndex = _index;
        screens[screenIndex].gameObject.SetActive(true);
        screens[screenIndex].OnStartMenu();
    }
}
