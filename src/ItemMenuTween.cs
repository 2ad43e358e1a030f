/*
 * Drives one menu screen. On entry it prepares the shared list panel and the character according
 * to itemMenuType, and it wires the save, share, replay and home buttons. Saving and sharing both
 * go through OnSaveImageClickHandle, which slides the status menu down and passes
 * CaptureScreenShot to OnMoveDown as a callback. CaptureScreenShot starts the OnSaveImage
 * coroutine, which writes the screenshot and then either shares it or confirms the save. The
 * sharing flag marks the capture in progress as a share, and saveComplete decides whether the save
 * and home buttons ask first.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.IO;
using System.Linq;

public class ItemMenuTween : MonoBehaviour
{
	public StatusMenuTween statusMenuTween;
	public ScrollbarViewUI scrollbarView;
	/// <summary>
	/// Any of the four action buttons may be left unassigned, and AddButtonsToScrollView skips
	/// those that are null; gameStart and gamePlay decide what the home button shows and hides.
	/// </summary>
	public GameObject nextButton, prevButton, saveButton, replayButton, reloadPopup, homeButton, shareButton, gameStart, gamePlay;
	public ItemMenuType itemMenuType;
	/// <summary>
	/// The capture size for OnTakeAPhoto is read from Screen once, when the component is created;
	/// imageIndex numbers saved screenshots and is persisted under the ImageIndex key.
	/// </summary>
	private int resWidth = Screen.width, resHeight = Screen.height, imageIndex;
    /// <summary>
    /// saveComplete turns true once a non-share capture has started; sharing stays true from the
    /// share click until that capture finishes or is declined.
    /// </summary>
    private bool saveComplete, sharing;

	private void Awake() {
		AddButtonsToScrollView ();
		// Restores the screenshot counter so numbering continues across sessions, starting at 0
		// when no key exists.
		imageIndex = PlayerPrefs.HasKey ("ImageIndex") ? PlayerPrefs.GetInt ("ImageIndex") : 0;
    }
	
	public void OnStartMenu()
	{
		// Each branch prepares the shared ListBank and character for this screen type; the last
		// two branches differ only by a debug log.
		if (itemMenuType.Equals (ItemMenuType.TM_SL_CHARACTER)) {
			ListBank.Instance.character.gameObject.SetActive(false); 
			ListBank.Instance.DeActive();
			MonoSingleton<ChooseCharacter>.Instance.OnEnable();
			
		} else if (itemMenuType.Equals (ItemMenuType.TM_GAME_END)) {
            // Reset so a new end screen saves without the overwrite prompt, and the home button
            // asks to save again.
            saveComplete = false;
			MonoSingleton<AdsManager>.Instance.ShowInterstitialChartboost ();
			MonoSingleton<SoundController>.Instance.MagicSound();
			ListBank.Instance.DeActive();
			MonoSingleton<GameController>.Instance.OnShowAnimation();
			// The unlock popup appears only once, because the FirstCharacter key is written and
			// saved right after it.
			if (!PlayerPrefs.HasKey("FirstCharacter"))
			{
				MonoSingleton<UnlockAdsPopup>.Instance.OnShowDialog();
				PlayerPrefs.SetInt("FirstCharacter", 1);
				PlayerPrefs.Save();
			}
		} else if (itemMenuType.Equals (ItemMenuType.TM_GAME_PLAY_1)) {
			Debug.Log ("Da vao day");
			ListBank.Instance.Active();
			ToggleGroup toggle = GetComponentInChildren<ToggleGroup>();
			toggle.SetAllTogglesOff();
		} else {
			ListBank.Instance.Active();
			ToggleGroup toggle = GetComponentInChildren<ToggleGroup>();
			toggle.SetAllTogglesOff();
		}

		if (statusMenuTween) {
			statusMenuTween.OnMoveUp ();
		}
	}
	
	public void OnEndMenu()
	{
		if (statusMenuTween) {
			statusMenuTween.OnMoveDown ();
		}
	}
	
	public void OnNextMenuShow()
	{
		scrollbarView.NextScreen ();
	}

	private void AddButtonsToScrollView() {
		scrollbarView.AddButtons (nextButton, prevButton);
		if (saveButton != null) {
			saveButton.GetComponent<Button>().onClick.AddListener(() => OnSaveImageClickHandle());
		}
		if (replayButton != null) {
			replayButton.GetComponent<Button>().onClick.AddListener(() => OnReplayClickHandle());
		}
		if (homeButton != null) {
			homeButton.GetComponent<Button>().onClick.AddListener(() => OnHomeClickHandle());
		}
		if (shareButton != null) {
			shareButton.GetComponent<Button>().onClick.AddListener(() => OnShareClickHandle());
		}
	}

	private void OnShareClickHandle() {
		// Setting the flag before the save flow sends the capture to Share.PNG and leaves
		// saveComplete unchanged.
		sharing = true;
		OnSaveImageClickHandle ();
	}

	private void OnReplayClickHandle() {
		ListBank.Instance.ReAddComponentToCharacter ();
	}

	private void OnSaveImageClickHandle() {
        // A picture was already saved, so confirm first; declining also clears sharing so a later
        // save is not treated as a share.
        if (saveComplete) {
            MonoSingleton<Dialog>.Instance.OnShowDialog("Your picture already exists!\nDo you want to save it?", DialogOption.DO_YES_NO, delegate (ResultOption _rs) {
                if (_rs == ResultOption.DR_YES) {
                    if (statusMenuTween) {
                        statusMenuTween.OnMoveDown(CaptureScreenShot);
                    }
                } else {
                    sharing = false;
                }
            });
        } else {
            // When statusMenuTween is not assigned, no capture is started.
            if (statusMenuTween) {
                statusMenuTween.OnMoveDown(CaptureScreenShot);
            }
        }
	}
	
	private IEnumerator OnSaveImage() {
        // Example: imageIndex 3 gives Screen3.PNG, and ImageIndex is then stored as 4; shares
        // always overwrite Share.PNG yet still advance the counter.
        string path = "Screen" + imageIndex + ".PNG";
        if(sharing)
            path = "Share.PNG";
		Application.CaptureScreenshot (path);
		// Waits one frame after requesting the capture before storing the counter and showing the
		// result.
		yield return null;
		PlayerPrefs.SetInt ("ImageIndex", ++imageIndex);
        PlayerPrefs.Save();
        if(sharing){
            sharing = false;
            GameConfig.ShareImage(Application.persistentDataPath + "/Share.PNG", GameConfig.SHARE_SUBJECT, GameConfig.SHARE_TITLE, GameConfig.SHARE_MESSAGE);
        }else
		    MonoSingleton<Dialog>.Instance.OnShowDialog ("Save your picture success!", DialogOption.DO_YES, delegate(ResultOption _resultObject) {
			    Debug.Log ("Ket qua: " + _resultObject);
		    });
	}

    private void OnHomeClickHandle() {
        // Answering yes only starts the save flow and does not leave the screen, so the user
        // presses home again afterwards.
        if (!saveComplete) {
            MonoSingleton<Dialog>.Instance.OnShowDialog("Do you want to save your picture?", DialogOption.DO_YES_NO, delegate (ResultOption _rs) {
                if (_rs == ResultOption.DR_YES) {
                    OnSaveImageClickHandle();
                } else {
                    if (gameStart != null) {
                        // Leaving to the start screen resets the background to the first detail of
                        // component C00010, loaded from cloths/<component name>/<detail path>.
                        ComponentDetailConfig _componentDC = MonoSingleton<ResourceLoader>.Instance.GetComponentDetailConfigs("C00010").FirstOrDefault();
                        ComponentConfig _componentCF = MonoSingleton<ResourceLoader>.Instance.GetComponentConfig(_componentDC.componentID);
                        string _path = "cloths/" + _componentCF.componentName.Trim() + "/";
                        _path += _componentDC.componentDetailPath.Trim();
                        Sprite _sprite = Resources.Load<Sprite>(_path);
                        ListBank.Instance.background.sprite = _sprite;
                        gameStart.SetActive(true);
                    }
                    if (gamePlay != null) {
                        OnEndMenu();
                        ListBank.Instance.character.gameObject.SetActive(false);
                        gamePlay.SetActive(false);
                    }
                }
            });
        } else {
            if (gameStart != null) {
                ComponentDetailConfig _componentDC = MonoSingleton<ResourceLoader>.Instance.GetComponentDetailConfigs("C00010").FirstOrDefault();
                ComponentConfig _componentCF = MonoSingleton<ResourceLoader>.Instance.GetComponentConfig(_componentDC.componentID);
                string _path = "cloths/" + _componentCF.componentName.Trim() + "/";
                _path += _componentDC.componentDetailPath.Trim();
                Sprite _sprite = Resources.Load<Sprite>(_path);
                ListBank.Instance.background.sprite = _sprite;
                gameStart.SetActive(true);
            }
            if (gamePlay != null) {
                OnEndMenu();
                ListBank.Instance.character.gameObject.SetActive(false);
                gamePlay.SetActive(false);
            }
        }
    }

    private void CaptureScreenShot() {
        // Share captures leave saveComplete alone, so a later save of the same picture is not
        // prompted.
        if(!sharing)
            saveComplete = true;
        // The coroutine is started by its name as a string, so renaming OnSaveImage breaks this
        // call without a compile error.
        StartCoroutine("OnSaveImage");
    }

    public static string ScreenShotName(int width, int height) {
		// Example: width 1080 and height 1920 give persistentDataPath/screen_1080x1920_ followed
		// by the current time in yyyy-MM-dd_HH-mm-ss form.
		return string.Format ("{0}/screen_{1}x{2}_{3}.png", 
		                      Application.persistentDataPath, 
		                      width, height, 
		                      System.DateTime.Now.ToString ("yyyy-MM-dd_HH-mm-ss"));
	}

	private void OnTakeAPhoto() {
		// Renders the main camera off-screen into a render texture of the stored size with a
		// 24-bit depth buffer, then copies the result into an RGB24 texture.
		RenderTexture _renderTexture = new RenderTexture (resWidth, resHeight, 24);
		Camera.main.targetTexture = _renderTexture;
		Texture2D _screenShot = new Texture2D (resWidth, resHeight, TextureFormat.RGB24, false);
		Camera.main.Render ();
		// ReadPixels copies from the active render texture, so it is set before reading and
		// cleared afterwards along with the camera target.
		RenderTexture.active = _renderTexture;
		_screenShot.ReadPixels (new Rect (0, 0, resWidth, resHeight), 0, 0);
		_screenShot.Apply ();
		Camera.main.targetTexture = null;
		RenderTexture.active = null;
		Destroy (_renderTexture);
		byte[] _bytes = _screenShot.EncodeToPNG ();
		string _fileName = ScreenShotName (resWidth, resHeight);
		File.WriteAllBytes (_fileName, _bytes);
	}
}
