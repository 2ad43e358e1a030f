using UnityEngine;

/// <summary>
/// The status bar at the bottom of the screen: it moves down out of view and back up into it.
/// </summary>
public class StatusMenuTween : MonoBehaviour
{
    private Vector3 positionBegin, positionEnd;
    private System.Action moveDownComplete;

    void Awake()
    {
        // The bar ends fully below the bottom edge of the screen.
        Vector3 _minWorldPos = Camera.main.ScreenToWorldPoint(new Vector2(0, 0));
        positionBegin = transform.localPosition;
        positionEnd = new Vector3(positionBegin.x, _minWorldPos.y - GetComponent<RectTransform>().rect.height, positionBegin.z);
    }

    public void OnMoveUp()
    {
        iTween.MoveTo(gameObject, iTween.Hash("time", 0.4f, "islocal", true, "position", positionBegin, "easetype", iTween.EaseType.linear));
    }

    public void OnMoveDown()
    {
        OnMoveDown(null);
    }

    /// <summary>
    /// The callback runs once the bar is out of view.
    /// </summary>
    public void OnMoveDown(System.Action _callback)
    {
        moveDownComplete = _callback;
        iTween.MoveTo(gameObject, iTween.Hash("time", 0.4f, "islocal", true, "position", positionEnd, "easetype", iTween.EaseType.linear, "oncomplete", "OnMoveDownComplete"));
    }

    void OnMoveDownComplete()
    {
        if (moveDownComplete != null)
        {
            moveDownComplete();
        }
    }
}
