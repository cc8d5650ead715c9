/*
 * Checks the menu pages: the main menu, the world pages and the level pages of a fresh save. Each
 * test calls Begin, drives the player with typed actions through Do, then checks either the text
 * that Show prints or the objects found in the scene. The "wait" steps give page transitions and
 * delayed actions time to finish before the next click or check.
 */
using System.Linq;
using ArabicSupport;
using UnityEngine;
using Xunit;

public class MenuTests : HostTest
{
    [Fact]
    public void MainMenuShowsTheStartCoins()
    {
        Begin();
        var menu = Show();
        Assert.Contains("MainMenu", menu);
        // A new save starts with 100 coins on the main menu.
        Assert.Contains("GoldAmount \"100\"", menu);
        Assert.Contains("Play (button)", menu);
    }

    [Fact]
    public void NextAndPrevMoveBetweenTheWorlds()
    {
        Begin();
        Do("click Play\nwait 0.1");
        // On the first world there is no earlier world, so Prev is shown off.
        Assert.Contains("Prev (button, off)", Show());
        Do("click Next\nclick Next");
        var worlds = Show();
        Assert.Contains("Image [World3]", worlds);
        // The label holds the third environment name in the form that ArabicFixer.Fix gives, so
        // the expected text goes through the same call.
        Assert.Contains("\"" + ArabicFixer.Fix(GameDesignData.Instance.EnvironmentNames[2]) + "\"", worlds);
        Assert.Contains("Next (button, off)", worlds);
        Do("click Prev");
        Assert.Contains("Image [World2]", Show());
    }

    [Fact]
    public void TheClosedWorldShowsItsMessage()
    {
        Begin();
        // Two Next clicks reach world 3, which is not open on a fresh save, so Start shows the
        // message and does not open its levels.
        Do("click Play\nwait 0.1\nclick Next\nclick Next\nclick Start");
        Assert.True(GameObject.Find("Message").activeSelf);
        Do("click Message/Close\nwait 1.1");
        Assert.Null(GameObject.Find("Message"));
        Assert.NotNull(Find<WorldSelectController>());
    }

    [Fact]
    public void BackGoesToThePageBefore()
    {
        Begin();
        Do("click Play\nwait 0.1\nclick Start\nwait 1.1\nclick Back\nwait 1.1");
        Assert.NotNull(Find<WorldSelectController>());
        Do("click Back\nwait 1.1");
        Assert.NotNull(GameObject.Find("MainMenu"));
    }

    [Fact]
    public void ANewPlayerHasOnlyTheFirstLevelOpen()
    {
        Begin();
        Do("click Play\nwait 0.1\nclick Start\nwait 1.1");
        var levels = Show();
        Assert.Contains("Slot (button) [Current]", levels);
        Assert.Contains("Slot99 (button) [Locked]", levels);
        // Slot through Slot99 make 100 slots, and only the first is not locked, so 99 lines carry
        // the Locked tag.
        Assert.Equal(99, levels.Split('\n').Count(l => l.Contains("[Locked]")));
        Do("click Slot5");
        Assert.True(GameObject.Find("Message").activeSelf);
    }

    [Fact]
    public void CheatGivesTwoStarsToTheFirst45Levels()
    {
        Begin();
        Do("menu cheat\nclick Play\nwait 0.1\nclick Start\nwait 1.1");
        var levels = Show();
        // The cheat rates levels 0 to 44. That makes Slot45, the 46th level, the current one, and
        // gives 45 times 2, or 90, full stars.
        Assert.Equal(45, levels.Split('\n').Count(l => l.Contains("[Passed]")));
        Assert.Contains("Slot45 (button) [Current]", levels);
        Assert.Equal(90, levels.Split('\n').Count(l => l.Contains("Star") && l.Contains("[FullStar]")));
    }

    [Fact]
    public void ALevelOpensTheGameSceneOfItsWorld()
    {
        Begin();
        OpenLevel(1, 0);
        Assert.Equal(Environments.MiveForooshi, MySceneManager.Instance.CurrentEnv);
        Assert.Equal(MySceneManager.EScene.MainScene, MySceneManager.Instance.ActiveSecne);
        Assert.Equal(0, GameDesignData.Instance.LevelIndex);
        Assert.Equal(GameDesignData.Instance.ItemDesignsMiveForooshi.Length, SceneInterface.Instance.ShopItems.Length);
    }

    [Fact]
    public void GenerateWorldRebuildsItsLevels()
    {
        Begin();
        var before = GameDesignData.Instance.world2;
        Do("menu Generate World 2");
        var world = GameDesignData.Instance.world2;
        Assert.NotSame(before, world);
        Assert.Equal(100, world.Length);
        // Each generated duration must lie between 120 and 220 inclusive, and the level indexes
        // must run 0 to 99 in order.
        Assert.All(world, l => Assert.InRange(l.duration, 120, 220));
        Assert.Equal(Enumerable.Range(0, 100), world.Select(l => l.levelIndex));
    }

    [Fact]
    public void ALevelAfterAnUnratedOneIsLockedAndAfterARatedOneCurrent()
    {
        Begin();
        // Level 0 gets one star and level 2 gets three, leaving levels 1 and 3 unrated.
        GameDesignData.Instance.world1[0].Stars = 1;
        GameDesignData.Instance.world1[2].Stars = 3;
        Do("click Play\nwait 0.1\nclick Start\nwait 1.1");
        var levels = Show();
        Assert.Contains("Slot (button) [Passed]", levels);
        // Each slot after a rated level is current and each slot after an unrated one is locked. A
        // rated level shows as passed even when the level before it is unrated.
        Assert.Contains("Slot1 (button) [Current]", levels);
        Assert.Contains("Slot2 (button) [Passed]", levels);
        Assert.Contains("Slot3 (button) [Current]", levels);
        Assert.Contains("Slot4 (button) [Locked]", levels);
    }
}
