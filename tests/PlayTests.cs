/*
 * Drives the game through text commands ("click", "tap", "wait") and simulated time, then checks
 * the game's singletons and the text dump returned by Show(). Each test calls Begin() first and
 * usually enters play through Play or OpenLevel. The tests then assert on gold, score, lives, game
 * state, popups and the sound lines written to Output. Tests that change shared design data, such
 * as the wrong-tap penalty increase, a level's duration or a wave's customer limit, put the value
 * back in a finally block so later tests see it unchanged even when an assertion fails.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayTests : HostTest
{
    /// <summary>
    /// Builds the command from the customer's own ItemType through ItemName, so the tap is the item
    /// that customer is waiting for.
    /// </summary>
    private void Tap(Costumer costumer)
    {
        Do("tap " + ItemName(costumer.ItemType));
    }

    [Fact]
    public void TheApprenticePopupShowsThePricesAndStartsPlay()
    {
        Begin();
        OpenLevel(0, 0);
        var popup = Show();
        // The level opens with ShagerdPopup showing, and the Shagerd2 entry costs 50.
        Assert.Contains("ShagerdPopup <Open>", popup);
        Assert.Contains("Cost \"50\"", popup);
        Do("click Shagerd2\nwait 0.2");
        // 100 starting gold minus the cost of 50 leaves 50, and the same amount must appear in the
        // GoldAmount text.
        Assert.Equal(50, PlayerProfile.Instance.Gold);
        Assert.Equal(GameDesignData.ShagerdData.EShagerdType.Shagerd2, GameManager.Instance.ActiveShagerd);
        Assert.Equal(GameManager.EGameState.Play, GameManager.Instance.GameState);
        Assert.Contains("GoldAmount \"50\"", Show());
    }

    [Fact]
    public void AnApprenticeShortOfCoinsOffersTheCoinTab()
    {
        Begin();
        OpenLevel(0, 0);
        Do("click Shagerd3");
        // Shagerd3 costs more than the 100 gold in hand, so play does not start and no gold is
        // taken.
        Assert.Equal(GameManager.EGameState.Pause, GameManager.Instance.GameState);
        Assert.Equal(100, PlayerProfile.Instance.Gold);
        // Accepting the offer must land on the shop's gold panel.
        Do("click Yes\nwait 0.1");
        Assert.True(ShopPage.Instance.GoldPanel.activeSelf);
    }

    [Fact]
    public void AServedCustomerGetsTheItemAndPays()
    {
        Begin();
        var manager = Play();
        var costumer = WaitingCostumer();
        Tap(costumer);
        // A served customer is inactive at once, and one dummy object sits under
        // DummyObjectParrenTransform until the 1.5 second wait has passed.
        Assert.False(costumer.IsActive);
        Assert.Equal(1, manager.DummyObjectParrenTransform.childCount);
        // The wave's 5 coins, doubled in the first 20 seconds.
        Assert.Equal(110, PlayerProfile.Instance.Gold);
        Assert.Equal("1", manager.ScoreText.text);
        Player.Wait(1.5f);
        Assert.Equal(0, manager.DummyObjectParrenTransform.childCount);
        Assert.False(costumer.gameObject.activeSelf);
    }

    [Fact]
    public void WrongTapsBlockTappingForAGrowingPenalty()
    {
        Begin();
        // The argument is the number of lives, as the one-life game-over test shows, so customers
        // who leave cannot end this run.
        var manager = Play(100);
        var design = GameDesignData.Instance;
        float increase = design.WrongTapPenaltyIncrease;
        // With an increase of 10, the second penalty would pass the maximum, so the cap is what
        // the second block tests.
        design.WrongTapPenaltyIncrease = 10;
        try
        {
            for (int block = 0; block < 2; block++)
            {
                for (int i = 0; i < design.WrongTapLimit; i++)
                    Do("tap " + ItemName(Enumerable.Range(0, 25).First(t => manager.Costumers.All(c => !c.IsActive || c.ItemType != t))));
                Assert.False(manager.CanTap);
                Do("tap Milk");
                // A tap made while blocked is refused and turns on NoTapIndicator.
                Assert.True(manager.NoTapIndicator.activeSelf);
                // 3 seconds, then 3 + 10 capped at the maximum of 9.
                float penalty = block == 0 ? design.WrongTapPenaltyTime : design.WrongTapPenaltyMaxTime;
                // For the first 3 second block, CanTap is still false at 2.7 seconds and true
                // again by 2.9 seconds.
                Player.Wait(penalty - 0.3f);
                Assert.False(manager.CanTap);
                Player.Wait(0.2f);
                Assert.True(manager.CanTap);
                Assert.False(manager.NoTapIndicator.activeSelf);
            }
        }
        finally
        {
            design.WrongTapPenaltyIncrease = increase;
        }
    }

    [Fact]
    public void TheCandyFillsThePatienceOfEveryWaitingCustomer()
    {
        Begin();
        var manager = Play(100);
        Do("click Candy");
        // The first click comes while the candy is still cooling down, so it plays no sound.
        Assert.DoesNotContain("sound: Abnabat", Output.ToString());
        Player.Wait(GameDesignData.Instance.ShokolatDesignData.ShokolatCooldown);
        // After the cooldown CandyFill reads 0, and after a use it reads 1, compared to one
        // decimal place.
        Assert.Equal(0, CandyButton.Instance.CandyFill.fillAmount);
        WaitingCostumer();
        Player.Wait(1);
        // Takes the active customer whose timer bar is fullest, so that customer is still waiting
        // when the candy's effect is checked.
        var costumer = manager.Costumers.Where(c => c.IsActive).OrderByDescending(c => c.TimerBarImage.fillAmount).First();
        float before = costumer.TimerBarImage.fillAmount;
        Do("click Candy");
        Assert.Contains("sound: Abnabat", Output.ToString());
        Player.Wait(1.5f);
        Assert.True(costumer.IsActive);
        Assert.True(costumer.TimerBarImage.fillAmount > before);
        Assert.Equal(1, CandyButton.Instance.CandyFill.fillAmount, 1);
    }

    [Fact]
    public void TheApprenticeServesOnItsOwn()
    {
        Begin();
        Play();
        // A second load of the scene, as the next level is.
        MySceneManager.Instance.StartGame(Environments.Baghali);
        var manager = GameManager.Instance;
        // Lives is set on the manager of the reloaded scene, because Play's setup applied to the
        // earlier load.
        manager.Lives = 100;
        Do("click Shagerd1\nwait 0.2");
        Player.Wait(GameDesignData.Instance.ShagerdDatas[0].ShagerdCooldown);
        // A full ShagerdFill marks the cooldown as done, so the following click uses the Shagerd.
        Assert.Equal(1, manager.ShagerdFill.fillAmount);
        int gold = PlayerProfile.Instance.Gold;
        Do("click Shagerd");
        Assert.Contains("sound: ShagerdUse", Output.ToString());
        // WaitFor reports whether the condition held within the given seconds. Here gold must rise
        // from the Shagerd's own serving, with no taps made.
        Assert.True(WaitFor(() => PlayerProfile.Instance.Gold > gold, 10));
        Assert.True(WaitFor(() => manager.ShagerdFill.fillAmount == 0, 30));
        Player.Wait(2.5f);
        Assert.Contains("ShagerdHead <EndShagerd>", Show());
    }

    [Fact]
    public void ACustomerWhoLeavesCostsALife()
    {
        Begin();
        var manager = Play();
        var costumer = WaitingCostumer();
        // Nobody is served, so the customer must give up within 12 seconds and the lives text
        // drops to 2.
        Assert.True(WaitFor(() => !costumer.IsActive, 12));
        Assert.Equal("2", manager.LivesText.text);
        Assert.Contains("BrokenHeart <BreakHeart>", Show());
    }

    [Fact]
    public void WithNoLivesLeftTheGameIsOver()
    {
        Begin();
        var manager = Play(1);
        var costumer = WaitingCostumer();
        // With a single life, one customer leaving ends the game, and Ok leads to the level select
        // screen.
        Assert.True(WaitFor(() => manager.GameState == GameManager.EGameState.End, 12));
        Assert.Contains("Popup <Open>", Show());
        Do("click Ok\nwait 0.1");
        Assert.NotNull(Find<LevelSelectController>());
    }

    /// <summary>
    /// Plays world 1's first level shortened to the given seconds.
    /// </summary>
    private static void WithDuration(int seconds, System.Action play)
    {
        // The level object is changed in place and restored in finally even when play throws.
        var level = GameDesignData.Instance.world1[0];
        int duration = level.duration;
        level.duration = seconds;
        try
        {
            play();
        }
        finally
        {
            level.duration = duration;
        }
    }

    [Fact]
    public void ALevelPlayedToItsEndGivesItsStars()
    {
        Begin();
        WithDuration(15, () =>
        {
            var manager = Play();
            while (manager.GameState == GameManager.EGameState.Play)
            {
                // ToList fixes the set of customers before tapping changes their IsActive, and the
                // loop serves every waiting customer every half second until play ends.
                foreach (var costumer in manager.Costumers.Where(c => c.IsActive).ToList())
                    Tap(costumer);
                Player.Wait(0.5f);
            }
            Assert.Equal(3, GameDesignData.Instance.world1[0].Stars);
            Assert.Contains("Popup <Open>", Show());
            Do("click Ok\nwait 0.1");
            // Ok moves LevelIndex on to 1, and the levels page then marks the first slot Passed
            // and Slot1 Current.
            Assert.Equal(1, GameDesignData.Instance.LevelIndex);
            Assert.Equal(MySceneManager.EScene.MainScene, MySceneManager.Instance.ActiveSecne);
            MySceneManager.Instance.OpenLevelsPage();
            Player.Frame();
            var levels = Show();
            Assert.Contains("Slot (button) [Passed]", levels);
            Assert.Contains("Slot1 (button) [Current]", levels);
        });
    }

    [Fact]
    public void AWorseResultKeepsTheStarsBefore()
    {
        Begin();
        GameDesignData.Instance.world1[0].Stars = 3;
        // A one second level with no customers served ends within 2 seconds; the earlier 3 stars
        // must stay.
        WithDuration(1, () =>
        {
            var manager = Play();
            Assert.True(WaitFor(() => manager.GameState == GameManager.EGameState.End, 2));
            Assert.Equal(3, GameDesignData.Instance.world1[0].Stars);
        });
    }

    [Fact]
    public void NoMoreCustomersComeThanTheWaveAllows()
    {
        Begin();
        var wave = GameDesignData.Instance.Waves[0];
        wave.MaxNumCustomerAtOnce = 1;
        try
        {
            var manager = Play(100);
            int most = 0;
            // Tracks the highest count of active customer objects. WaitFor stops early only if
            // that count passes 1, so its result is ignored and most is checked instead.
            WaitFor(() => (most = Mathf.Max(most, manager.Costumers.Count(c => c.gameObject.activeSelf))) > 1, 30);
            Assert.Equal(1, most);
        }
        finally
        {
            wave.MaxNumCustomerAtOnce = 3;
        }
    }
}
