/*
 * Game-flow singleton whose only visible work is a brief final animation: OnShowAnimation
 * activates finalAnimation and hides it again after 1.5 seconds.
 */
using UnityEngine;

public class GameController : MonoSingleton<GameController>
{
    public GameObject finalAnimation;

    private void GameInit()
    {

    }

    private void GameWin()
    {

    }

    private void GameLose()
    {

    }

    private void OnLoadPhotoContent()
    {
        PhotoViewer.Instance.OnLoadContent();
    }

    public void OnShowAnimation()
    {
        finalAnimation.SetActive(true);
        // Invoke finds the method by its name string, so renaming OnHideAnimation would stop the
        // hide from running, with no compile error.
        Invoke("OnHideAnimation", 1.5f);
    }

    private void OnHideAnimation()
    {
        finalAnimation.SetActive(false);
    }
}
