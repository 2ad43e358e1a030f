using UnityEngine;
using UnityEngine.UI;

public class Dialog : MonoSingleton<Dialog>
{
    public GameObject panel;
    public Text messageText;
    public Button yesButton, noButton;
    private System.Action<ResultOption> callback;

    void Awake()
    {
        yesButton.onClick.AddListener(() => OnResult(ResultOption.DR_YES));
        noButton.onClick.AddListener(() => OnResult(ResultOption.DR_NO));
        panel.SetActive(false);
    }

    /// <summary>
    /// The No button shows for DO_YES_NO only. A press hides the panel and calls back with its result.
    /// </summary>
    public void OnShowDialog(string _message, DialogOption _option, System.Action<ResultOption> _callback)
    {
        messageText.text = _message;
        noButton.gameObject.SetActive(_option == DialogOption.DO_YES_NO);
        callback = _callback;
        panel.SetActive(true);
    }

    private void OnResult(ResultOption _result)
    {
        panel.SetActive(false);
        if (callback != null)
        {
            callback(_result);
        }
    }
}
