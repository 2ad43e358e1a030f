/*
 * Each test drives the game through the host's text commands (click, wait, drag, show) on the
 * fresh scene that GameTest loads. It then checks the result through the game's singletons and
 * through what the console printed. Some tests call Restart partway through, so they can check
 * that coins, unlocks, removed ads, the sound setting and picture numbers outlast a new load.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test a job, played through the example host's scene as a player would.
/// </summary>
public class JobTest : GameTest
{
    [Fact]
    public void ChoosingAnUnlockedCharacterDressesItInItsDefaultOutfit()
    {
        Run("click play", "click character1");

        // The first character goes on in its default outfit: hair CD0101, dress CD0201 and shoe
        // CD0401.
        Assert.Equal(new[] { "CD0101", "CD0201", "CD0401" }, Worn());
        Assert.Contains("boss_1 [boss_1]", Said("show"));
    }

    [Fact]
    public void ChoosingALockedCharacterOpensTheUnlockPopupInstead()
    {
        // character3 is the third character config, whose characterLock is 1 in the bundled table
        // (see ResourceLoaderTest). So it opens the popup and the character is not shown.
        Run("click play", "click character3");

        Assert.True(UnlockPopup.Instance.panel.activeSelf);
        Assert.False(Character.gameObject.activeSelf);
    }

    [Fact]
    public void AFinishedVideoUnlocksTheCharacterForGood()
    {
        Run("click play", "click character3", "click video");

        Assert.False(UnlockPopup.Instance.panel.activeSelf);
        Assert.False(ChooseCharacter.Instance.lockIcons[2].activeSelf);
        // Restart reloads the scene over the same persistentDataPath, so the unlock must have been
        // written there. Afterwards, choosing character3 dresses it in its own default outfit
        // instead of opening the popup.
        Restart();
        Run("click play", "click character3");
        Assert.Equal(new[] { "CD0103", "CD0202", "CD0401" }, Worn());
    }

    [Theory]
    [InlineData(ShowResult.Skipped)]
    [InlineData(ShowResult.Failed)]
    public void ASkippedOrFailedVideoLeavesTheCharacterLocked(ShowResult _result)
    {
        Run("click play", "click character3");
        // The result is set after the popup opens and before the video is clicked, so the ad
        // reports it for this click.
        Advertisement.result = _result;
        Run("click video");

        Assert.True(ChooseCharacter.Instance.lockIcons[2].activeSelf);
        // lockIcons[2] and config index 2 both belong to character3. Its lock value stays at 1 in
        // the loader, not just on screen.
        Assert.Equal(1, ResourceLoader.Instance.GetCharacterConfigs()[2].characterLock);
    }

    [Fact]
    public void OpeningACategoryListsItsItemsLockedFirstAndOpeningItAgainDoesNothing()
    {
        Dress();
        Run("click C00002", "wait 1");

        // CD0203 is the one dress with componentLock 1, so it leads the list, ahead of CD0201 and
        // CD0202.
        Assert.Equal(new[] { "CD0203", "CD0201", "CD0202" }, ListBank.Instance.componentDetails.Select(x => x.componentDetailID));
        Assert.True(ListBank.Instance.surpriseButton.activeSelf);
        Assert.Contains("box3 [dress_2_s] \"3\"", Said("show"));
        // listBoxes[3] is the fourth box. It stays hidden because the category has only three
        // items.
        Assert.False(ListPositionCtrl.Instance.listBoxes[3].gameObject.activeSelf);
        var listed = ListBank.Instance.componentDetails;
        Run("click C00002", "click C00002", "wait 1");
        // Assert.Same checks reference identity: the componentDetails list must be the very same
        // object, not a rebuilt copy.
        Assert.Same(listed, ListBank.Instance.componentDetails);
    }

    [Fact]
    public void PickingAnItemFromTheListPutsItOn()
    {
        Dress();
        PutOn("C00002", 1);

        // box1 holds the first listed item, CD0203. It takes the dress's place in the worn order,
        // and hair and shoe are left as they were.
        Assert.Equal(new[] { "CD0101", "CD0203", "CD0401" }, Worn());
        Assert.Contains("dress [dress_3]", Said("show"));
    }

    [Fact]
    public void TheSurprisePickCostsTenCoinsAndPutsOnAnItemOfTheOpenCategory()
    {
        Dress();
        Run("click C00009", "wait 1", "click surprise");

        // The game starts with 100 coins, so the surprise pick costs 10 and leaves 90.
        Assert.Equal("90", ShopController.Instance.coinText.text);
        Assert.True(Character.IsComponentInCharacterWithID("C00009"));
    }

    [Fact]
    public void WithFewerThanTenCoinsTheSurprisePickChangesNothing()
    {
        Dress();
        // 100 − 95 leaves 5 coins, which is below the cost of 10. The empty history then shows
        // that the failed pick recorded nothing.
        ShopController.Instance.UseCoin(95);
        Run("click C00009", "wait 1", "click surprise");

        Assert.Equal("5", ShopController.Instance.coinText.text);
        Assert.False(Character.IsComponentInCharacterWithID("C00009"));
        Assert.Empty(ListBank.Instance.componentDetailHistory);
    }

    [Fact]
    public void UndoPutsTheLastLookBack()
    {
        Dress();
        PutOn("C00002", 1);
        Run("click replay");

        Assert.Equal(new[] { "CD0101", "CD0201", "CD0401" }, Worn());
        Assert.Contains("dress [dress_1]", Said("show"));
        PutOn("C00002", 1);
        // After going home without saving and choosing character2, undo leaves character2's
        // default outfit. The dress put on in the earlier round is not brought back.
        Run("click next", "click adsClose", "click home", "click no", "click play", "click character2", "click next", "click replay");
        Assert.Equal(new[] { "CD0102", "CD0701", "CD0801", "CD0402" }, Worn());
    }

    [Fact]
    public void AnExtraDragsOnlyWhileMoveDragIsOn()
    {
        Dress();
        PutOn("C00003", 1);
        Transform extra = Character.GetComponentInCharacterWithID("C00003").transform;

        // The screen is 1280 px high and the camera spans 10 units, so 128 px is 1.00 unit and 64
        // px is 0.50. The extra moves from the origin to (1.00, 0.50).
        Run("drag extra 128 64");
        Assert.Equal("(1.00, 0.50, 0.00)", extra.position.ToString());
        Character.DisableMoveDrag();
        Assert.Contains("nothing to drag named extra", Said("drag extra 128 64"));
        Assert.Equal("(1.00, 0.50, 0.00)", extra.position.ToString());
        Character.EnableMoveDrag();
        Run("drag extra 128 64");
        // With dragging on again, the same drag adds another (1.00, 0.50) to the earlier position.
        Assert.Equal("(2.00, 1.00, 0.00)", extra.position.ToString());
    }

    [Fact]
    public void FinishingTheLookShowsAnAdPlaysMagicAndAnimates()
    {
        Dress();
        string said = Said("click next");
        GameObject finalAnimation = GameController.Instance.finalAnimation;

        Assert.Contains("Chartboost shows an interstitial", said);
        Assert.Contains("AudioSource plays once magic", said);
        Assert.True(UnlockAdsPopup.Instance.panel.activeSelf);
        // The final animation is active 1.4 s after the look is finished and off again by 1.6 s.
        Run("wait 1.4");
        Assert.True(finalAnimation.activeSelf);
        Run("wait 0.2");
        Assert.False(finalAnimation.activeSelf);
        Run("click adsClose", "click prev", "click next");
        // Going back and forward to the final screen does not bring the ads popup up again.
        Assert.False(UnlockAdsPopup.Instance.panel.activeSelf);
    }

    [Fact]
    public void RemovedAdsStayRemovedAfterARestart()
    {
        AdsManager.Instance.SaveRemoveAds();
        Restart();
        Dress();

        Assert.DoesNotContain("Chartboost shows", Said("click next"));
    }

    [Fact]
    public void SavingWritesANumberedPictureAndASecondSaveAsksFirst()
    {
        Dress();
        Run("click next", "click adsClose", "click save", "wait 1");

        // Pictures are numbered from 0. A first save writes Screen0.PNG and shows the success
        // message without a No button.
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "Screen0.PNG")));
        Assert.Equal("Save your picture success!", Dialog.Instance.messageText.text);
        Assert.False(Dialog.Instance.noButton.gameObject.activeSelf);
        Run("click yes", "click save");
        Assert.Equal("Your picture already exists!\nDo you want to save it?", Dialog.Instance.messageText.text);
        Assert.True(Dialog.Instance.noButton.gameObject.activeSelf);
        // Screen1.PNG is only written after the overwrite question is answered with yes.
        Run("click no", "click share", "click no", "click save", "click yes", "wait 1");
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "Screen1.PNG")));
        Restart();
        Dress();
        Run("click next", "click save", "wait 1");
        // After a restart the numbering goes on at Screen2.PNG, so the count is kept between
        // loads.
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "Screen2.PNG")));
    }

    [Fact]
    public void SharingHandsThePictureToTheShareSheetAndHomeStillAsksToSave()
    {
        Dress();
        Run("click next", "click adsClose");

        // The share picture always goes to Share.PNG under persistentDataPath. The host reports
        // whether the file exists when the sheet opens.
        Assert.Contains("Share sheet: " + Path.Combine(Application.persistentDataPath, "Share.PNG") + " (exists)", Said("click share", "wait 1"));
        Run("click home");
        // Sharing does not count as saving, so going home still asks.
        Assert.Equal("Do you want to save your picture?", Dialog.Instance.messageText.text);
    }

    [Fact]
    public void GoingHomeWithoutSavingPutsTheFirstBackgroundBackAndShowsTheStartScreen()
    {
        Dress();
        PutOn("C00010", 1);
        // The background category's first box shows background_3, which replaces the starting
        // background.
        Assert.Equal("background_3", ListBank.Instance.background.sprite.name);
        Run("click next", "click adsClose", "click home", "click no");

        Assert.Equal("background_1", ListBank.Instance.background.sprite.name);
        string shown = Said("show");
        Assert.Contains("play \"play\"", shown);
        // The start screen's play button is shown and the game screen's home button is not.
        Assert.DoesNotContain("home", shown);
        Assert.False(Character.gameObject.activeSelf);
    }

    [Fact]
    public void CoinsAreKeptAndNeverGoBelowZero()
    {
        // 100 starting coins plus 50 bought gives 150, and a restart keeps that amount.
        ShopController.Instance.BuyCoin(50);
        Assert.Equal("150", ShopController.Instance.coinText.text);
        Restart();
        ShopController shop = ShopController.Instance;

        Assert.Equal("150", shop.coinText.text);
        // Spending more than the balance fails and leaves the count as it was. Spending exactly
        // 150 succeeds and reaches 0.
        Assert.False(shop.UseCoin(151));
        Assert.Equal("150", shop.coinText.text);
        Assert.True(shop.UseCoin(150));
        Assert.Equal("0", shop.coinText.text);
    }

    [Fact]
    public void TheSoundToggleStopsTheMusicForGoodAndButtonsPlayTheTouchSound()
    {
        Assert.Contains("AudioSource plays once touch", Said("click play"));
        Assert.Contains("AudioSource stops", Said("click sound"));
        // Once the sound toggle is clicked, buttons play no touch sound.
        Assert.DoesNotContain("AudioSource plays once", Said("click character1", "click next", "click next"));

        string said = Restart();
        Assert.DoesNotContain("AudioSource plays background", said);
        // The toggle stays on after a restart, and no background music plays, so here "on" stands
        // for sound off.
        Assert.True(SoundController.Instance.soundToggle.isOn);
    }

    [Fact]
    public void NextAndPrevMoveBetweenScreensAndTheItemsScreenStartsClear()
    {
        Dress();
        // This finds the dress category's toggle by object name among active objects. After going
        // back, it must be off, so the items screen opens with no category chosen.
        Toggle dresses = GameScene.root.GetComponentsInChildren<Toggle>(false).First(x => x.gameObject.name == "C00002");
        Run("click C00002", "wait 1", "click next");
        Assert.Contains("save \"save\"", Said("show"));
        Assert.False(ListBank.Instance.gameObject.activeSelf);

        Run("click prev");
        Assert.False(dresses.isOn);
        Assert.True(ListBank.Instance.gameObject.activeSelf);
        Run("click prev");
        Assert.Contains("character1 [boss_1]", Said("show"));
    }
}
