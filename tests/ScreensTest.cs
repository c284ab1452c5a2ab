/*
 * Walks the non-level screens: boot, language, menu, map, shop, options, gold and preloader. Each
 * fact presets Global values in the Open delegate, clicks screen coordinates or presses named
 * buttons, and checks the resulting scene name and Global fields. Facts reopen a scene between
 * cases so that one click's scene change does not reach the next case.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class ScreensTest : Game
{
    [Fact]
    public void Boot_GoesToLanguageOnTheFirstRunAndToMenuLater()
    {
        // On first run the preset Graphics 2 is reset to 0 and Ads becomes 1. With LANGUAGE set
        // and GOLD 5, boot goes to the menu with Ads 0.
        Open("start", () => Global.Graphics = 2);
        Assert.Equal("language", Level);
        Assert.Equal(1, Global.Ads);
        Assert.Equal(0, Global.Graphics);

        Open("start", () => { Global.LANGUAGE = 1; Global.GOLD = 5; });
        Assert.Equal("menu", Level);
        Assert.Equal(0, Global.Ads);
    }

    [Fact]
    public void Language_UpperIsEnglishLowerRussianEscapeQuits()
    {
        Open("language", () => Global.MONEY = 7);
        Host.Frame();
        Assert.Equal("7$", Find("money").GetComponent<GUIText>().text);
        // The upper click at y 280 picks LANGUAGE 2 and the lower click at y 440 picks 1; both
        // lead to the menu.
        Click(570, 280);
        Assert.Equal(2, Global.LANGUAGE);
        Assert.True(Played("check"));
        Assert.Equal("menu", Level);

        Open("language");
        Click(570, 440);
        Assert.Equal(1, Global.LANGUAGE);
        Assert.Equal("menu", Level);

        Open("language");
        Key(KeyCode.Escape);
        Assert.True(Host.Quitting);
    }

    [Fact]
    public void Menu_RaisesMoneyShowsEnglishPlaysMusicTurnsAdsOnAndLeads()
    {
        // Money of 3 is raised to 20.
        Open("menu", () => { Global.LANGUAGE = 2; Global.MONEY = 3; AdvertisementHandler.shown = false; });
        Assert.Equal(20, Global.MONEY);
        Assert.True(Shown("Menu_eng"));
        Assert.True(Played("music"));
        Assert.True(AdvertisementHandler.shown);

        foreach (var (x, y, scene) in new[] { (160, 200, "map"), (160, 350, "shop"), (230, 520, "options"), (1100, 60, "help") })
        {
            // With SFX set to 1, the menu plays no music.
            Open("menu", () => Global.SFX = 1);
            Assert.False(Played("music"));
            Click(x, y);
            Assert.Equal(scene, Level);
        }
        Open("menu");
        Click(100, 520);
        Assert.True(Host.Quitting);
    }

    [Fact]
    public void Map_LakeIsFreeSeaIsBoughtAsAPassThenShown()
    {
        Open("map", () => Global.MONEY = 20);
        // The lake at x 270 is free and sets GameType 1.
        Click(270, 250);
        Assert.Equal(1, Global.GameType);
        Assert.Equal("preloader", Level);

        Open("map", () => Global.MONEY = 20);
        // The sea at x 820 plays wrong with 20 money. With 100 it costs 90, leaving 10, and lic2
        // stores the current month.
        Click(820, 250);
        Assert.True(Played("wrong"));
        Assert.Equal("map", Level);
        Assert.Equal(20, Global.MONEY);

        Global.MONEY = 100;
        Click(820, 250);
        Assert.Equal(10, Global.MONEY);
        Assert.Equal(DateTime.Now.Month, Global.lic2);
        Assert.Equal(2, Global.GameType);
        Assert.Equal("preloader", Level);

        // With the pass stored, the reloaded map shows a1r and the sea opens without another
        // charge.
        Host.Load("map");
        Host.Frame();
        Assert.True(Shown("a1r"));
        Click(820, 250);
        Assert.Equal(10, Global.MONEY);
        Assert.Equal("preloader", Level);
    }

    [Fact]
    public void Shop_BuysWhatIsNotOwnedAndAffordableWithGoldAsTheFloor()
    {
        Open("shop", () => { Global.MONEY = 150; Global.GOLD = 120; });
        // The mask costs 30: 150 becomes 120.
        Click(590, 220);
        Assert.Equal(1, Global.Mask);
        Assert.Equal(120, Global.MONEY);
        Host.Frame();
        Assert.True(Shown("bru2"));

        Click(590, 220);
        // With money equal to gold at 120, the item at (200, 430) is refused and nothing changes.
        Click(200, 430);
        Assert.True(Played("wrong"));
        Assert.Equal(0, Global.Equipment);
        Assert.Equal(120, Global.MONEY);

        Click(570, 60);
        Assert.Equal("gold", Level);
    }

    [Fact]
    public void Options_ToggleAndShowTheirState()
    {
        Open("options");
        Click(130, 170);
        Click(320, 170);
        Click(545, 170);
        Click(780, 170);
        Click(1010, 320);
        Host.Frame();
        Assert.Equal(1, Global.blood);
        Assert.Equal(1, Global.LANGUAGE);
        Assert.Equal(1, Global.Vibration);
        Assert.Equal(1, Global.SFX);
        Assert.Equal(2, Global.Graphics);
        Assert.True(Shown("blood_off") && Shown("sound_off") && Shown("h1"));
        Assert.False(Shown("vibr_off") || Shown("l1"));
        Assert.Equal("On", Text("Text"));

        Press("ShowNotice");
        Assert.Equal("Off", Text("Text"));
        Assert.False(Find("Image").GetComponent<UnityEngine.UI.Image>().enabled);

        // With GOLD 1 the button at (1010, 170) stays on options; with 0 it leads to gold.
        Global.GOLD = 1;
        Click(1010, 170);
        Assert.Equal("options", Level);
        Global.GOLD = 0;
        Click(1010, 170);
        Assert.Equal("gold", Level);
    }

    [Fact]
    public void Gold_AClickBuysNothingAPaidPurchaseAddsItsPack()
    {
        Open("gold", () => { Global.MONEY = 20; Global.Ads = 1; });
        AdvertisementHandler.shown = true;
        Click(300, 190);
        Assert.Equal(0, Global.GOLD);

        // gold300 adds 300 gold and 300 money, so 20 becomes 320, and it turns the ad off; gold7
        // leaves gold at 300.
        GoogleIABManager.ReportPaidPurchaseForTest("gold300");
        Assert.Equal(300, Global.GOLD);
        Assert.Equal(320, Global.MONEY);
        Assert.False(AdvertisementHandler.shown);

        GoogleIABManager.ReportPaidPurchaseForTest("gold7");
        Assert.Equal(300, Global.GOLD);

        // From the menu scene, gold100 leaves gold at 300.
        Host.Load("menu");
        GoogleIABManager.ReportPaidPurchaseForTest("gold100");
        Assert.Equal(300, Global.GOLD);
    }

    [Fact]
    public void Preloader_LoadsTheChosenLevelAndGrowsTheBar()
    {
        // GameType 3 leads to 1blue after six frames, while the bar p2 grows and FPS becomes
        // positive.
        Open("preloader", () => Global.GameType = 3);
        Host.Frame();
        float first = Find("p2").transform.localScale.x;
        Frames(2);
        Assert.True(Find("p2").transform.localScale.x > first);
        Assert.True(Global.FPS > 0);
        Frames(3);
        Assert.Equal("1blue", Level);
    }
}
