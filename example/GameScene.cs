// The game's scene, built in code as loading it in the engine would: its objects, the game's
// components on them with their inspector fields, and the buttons' inspector wiring.
using ChartboostSDK;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the whole scene in code and then starts it. Every inspector field is assigned before
/// Engine.StartScene, because the components' Awake methods read those fields, as ListPositionCtrl
/// does with listBoxes.
/// </summary>
public static class GameScene
{
    /// <summary>The UI root, under which everything that the player sees and taps lies.</summary>
    public static Transform root;

    /// <summary>Ends any scene before it, then builds and starts this one.</summary>
    public static void Load()
    {
        // Clears the previous scene's objects, Invoke timers and coroutines, then raises
        // sceneEnded, which resets static ad state such as Chartboost's events and cached flag.
        Engine.LoadScene();
        // StatusMenuTween's Awake reads Camera.main to find the bottom screen edge, so a camera
        // has to exist before Awake is sent.
        new GameObject("Main Camera").AddComponent<Camera>();
        // Its Start raises didInitialize(true), but only if something has subscribed by then.
        new GameObject("Chartboost").AddComponent<Chartboost>();

        // These components sit outside the canvas, so Program's commands, which search under root,
        // never see them; other code reaches them through MonoSingleton<T>.Instance.
        GameObject manager = new GameObject("GameManager");
        manager.AddComponent<ResourceLoader>();
        ShopController shop = manager.AddComponent<ShopController>();
        manager.AddComponent<AdsManager>();
        GameController gameController = manager.AddComponent<GameController>();

        GameObject canvas = new GameObject("Canvas");
        // Click, Drag and Show in Program all search under this transform.
        root = canvas.transform;
        SoundController sound = canvas.AddComponent<SoundController>();
        sound.audioSource = canvas.AddComponent<AudioSource>();
        // The clips carry names only, which is all that AudioSource's log lines print.
        sound.touchSound = new AudioClip { name = "touch" };
        sound.backGroundSound = new AudioClip { name = "background" };
        sound.magicSound = new AudioClip { name = "magic" };

        GameObject gameStart = AddChild(canvas, "GameStart");
        GameObject gamePlay = AddChild(canvas, "GamePlay");
        // Because gamePlay starts inactive, nothing under it gets Awake or OnEnable until the play
        // button turns it on and the next frame's Wake runs.
        gamePlay.SetActive(false);
        AddButton(gameStart, "play").onClick.AddListener(() =>
        {
            gameStart.SetActive(false);
            gamePlay.SetActive(true);
        });

        Image background = AddChild(gamePlay, "background").AddComponent<Image>();
        background.sprite = Resources.Load<Sprite>("cloths/background/background_1");
        Character character = AddChild(gamePlay, "character").AddComponent<Character>();
        // Stays hidden until ChooseCharacter turns it on for an unlocked character.
        character.gameObject.SetActive(false);

        GameObject listPanel = AddChild(gamePlay, "ListBank");
        listPanel.AddComponent<RectTransform>().rect = new Rect(0, 0, 3, 10);
        ListBank listBank = listPanel.AddComponent<ListBank>();
        listBank.character = character;
        listBank.background = background;
        listBank.surpriseButton = AddButton(listPanel, "surprise").gameObject;
        ListPositionCtrl list = AddChild(listPanel, "list").AddComponent<ListPositionCtrl>();
        // Ten boxes, named box1 to box10; InitialContent shows only as many as ListBank's list
        // length.
        list.listBoxes = new Button[10];
        for (int i = 0; i < list.listBoxes.Length; i++)
        {
            list.listBoxes[i] = AddButton(list.gameObject, "box" + (i + 1));
            // InitialContent sets both this Image's sprite and the Text that AddButton adds, so
            // each box needs both.
            list.listBoxes[i].gameObject.AddComponent<Image>();
        }

        GameObject statusBar = AddChild(gamePlay, "StatusBar");
        // StatusMenuTween records this as its visible position; its hidden y is the bottom world
        // edge minus the rect height of 1.
        statusBar.transform.localPosition = new Vector3(0, -4.5f, 0);
        statusBar.AddComponent<RectTransform>().rect = new Rect(0, 0, 5.6f, 1);
        StatusMenuTween status = statusBar.AddComponent<StatusMenuTween>();
        sound.soundToggle = AddToggle(statusBar, "sound");
        shop.coinText = AddChild(statusBar, "coin").AddComponent<Text>();

        gameController.finalAnimation = AddChild(gamePlay, "FinalAnimation");
        gameController.finalAnimation.AddComponent<Text>().text = "* sparkles *";
        gameController.finalAnimation.SetActive(false);

        // Each time this object is enabled, it switches to screens[0], the character selection.
        ScrollbarViewUI scrollbarView = AddChild(gamePlay, "Screens").AddComponent<ScrollbarViewUI>();
        ItemMenuTween select = AddMenuScreen(scrollbarView, "SelectCharacter", ItemMenuType.TM_SL_CHARACTER, status);
        ChooseCharacter chooseCharacter = select.gameObject.AddComponent<ChooseCharacter>();
        // Eight slots, so a character table with more than eight rows leaves the extra rows
        // without a button.
        chooseCharacter.characterButtons = new Button[8];
        chooseCharacter.lockIcons = new GameObject[8];
        for (int i = 0; i < chooseCharacter.characterButtons.Length; i++)
        {
            chooseCharacter.characterButtons[i] = AddButton(select.gameObject, "character" + (i + 1));
            chooseCharacter.characterButtons[i].gameObject.AddComponent<Image>();
            // The lock icon is a child of its button, so hiding an unused button hides its icon
            // too.
            chooseCharacter.lockIcons[i] = AddChild(chooseCharacter.characterButtons[i].gameObject, "lock" + (i + 1));
            chooseCharacter.lockIcons[i].AddComponent<Text>().text = "locked";
        }
        select.nextButton = AddButton(select.gameObject, "next").gameObject;

        ItemMenuTween items = AddMenuScreen(scrollbarView, "Items", ItemMenuType.TM_GAME_PLAY_1, status);
        GameObject categories = AddChild(items.gameObject, "Categories");
        categories.AddComponent<ToggleGroup>();
        for (int i = 1; i <= 10; i++)
        {
            // i.ToString("00") pads to two digits: i = 3 gives "C00003" and i = 10 gives "C00010".
            // componentID is declared inside the loop body, so each listener keeps its own ID
            // rather than the last one.
            string componentID = "C000" + i.ToString("00");
            AddToggle(categories, componentID).onValueChanged.AddListener(_isOn =>
            {
                // A toggle that is turned off is ignored; only turning one on loads that
                // category's list.
                if (_isOn)
                    listBank.AddListComponentDetails(componentID);
            });
        }
        items.prevButton = AddButton(items.gameObject, "prev").gameObject;
        items.nextButton = AddButton(items.gameObject, "next").gameObject;
        items.replayButton = AddButton(items.gameObject, "replay").gameObject;

        ItemMenuTween end = AddMenuScreen(scrollbarView, "End", ItemMenuType.TM_GAME_END, status);
        end.prevButton = AddButton(end.gameObject, "prev").gameObject;
        end.saveButton = AddButton(end.gameObject, "save").gameObject;
        end.shareButton = AddButton(end.gameObject, "share").gameObject;
        end.homeButton = AddButton(end.gameObject, "home").gameObject;
        end.gameStart = gameStart;
        end.gamePlay = gamePlay;
        // This order is the one NextScreen and PrevScreen step through.
        scrollbarView.screens = new[] { select, items, end };
        // Only the selection screen starts active; OnShowScreen switches the active screen by
        // index from then on.
        items.gameObject.SetActive(false);
        end.gameObject.SetActive(false);

        Dialog dialog = AddChild(canvas, "Dialog").AddComponent<Dialog>();
        dialog.panel = AddChild(dialog.gameObject, "DialogPanel");
        dialog.messageText = AddChild(dialog.panel, "message").AddComponent<Text>();
        dialog.yesButton = AddButton(dialog.panel, "yes");
        dialog.noButton = AddButton(dialog.panel, "no");

        UnlockPopup unlockPopup = AddChild(canvas, "UnlockPopup").AddComponent<UnlockPopup>();
        unlockPopup.panel = AddChild(unlockPopup.gameObject, "UnlockPanel");
        unlockPopup.panel.AddComponent<Text>().text = "Watch a video to unlock this character";
        unlockPopup.videoButton = AddButton(unlockPopup.panel, "video");
        unlockPopup.closeButton = AddButton(unlockPopup.panel, "unlockClose");

        UnlockAdsPopup unlockAdsPopup = AddChild(canvas, "UnlockAdsPopup").AddComponent<UnlockAdsPopup>();
        unlockAdsPopup.panel = AddChild(unlockAdsPopup.gameObject, "UnlockAdsPanel");
        unlockAdsPopup.panel.AddComponent<Text>().text = "Remove ads";
        unlockAdsPopup.closeButton = AddButton(unlockAdsPopup.panel, "adsClose");

        // Sends Awake, OnEnable and Start to the components that are active now. Anything under
        // gamePlay waits for a later frame.
        Engine.StartScene();
    }

    /// <summary>
    /// Creates a menu screen under the scroll view and links it to its menu type, the status bar
    /// and the scroll view.
    /// </summary>
    private static ItemMenuTween AddMenuScreen(ScrollbarViewUI _scrollbarView, string _name, ItemMenuType _itemMenuType, StatusMenuTween _statusMenuTween)
    {
        ItemMenuTween screen = AddChild(_scrollbarView.gameObject, _name).AddComponent<ItemMenuTween>();
        screen.itemMenuType = _itemMenuType;
        screen.statusMenuTween = _statusMenuTween;
        screen.scrollbarView = _scrollbarView;
        return screen;
    }

    /// <summary>
    /// A plain GameObject parented under _parent; it gets no RectTransform unless the caller adds
    /// one.
    /// </summary>
    private static GameObject AddChild(GameObject _parent, string _name)
    {
        GameObject child = new GameObject(_name);
        child.transform.SetParent(_parent.transform);
        return child;
    }

    /// <summary>A button labelled with its name.</summary>
    private static Button AddButton(GameObject _parent, string _name)
    {
        // The object name is what Program's Click matches on, and the Text is what Show prints.
        GameObject button = AddChild(_parent, _name);
        button.AddComponent<Text>().text = _name;
        return button.AddComponent<Button>();
    }

    /// <summary>
    /// Made like AddButton. Click flips isOn, which is what the category listeners react to.
    /// </summary>
    private static Toggle AddToggle(GameObject _parent, string _name)
    {
        GameObject toggle = AddChild(_parent, _name);
        toggle.AddComponent<Text>().text = _name;
        return toggle.AddComponent<Toggle>();
    }
}
