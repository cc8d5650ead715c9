/*
 * Runs the tutorial for a new player by pressing whichever tutorial button is active every quarter
 * second until ShagerdPopup opens. Along the way it records each new dialog text. The recorded
 * texts must match the tutorial's dialogs after ArabicFixer.Fix, and the sound log must show the
 * served customers and the ready Shagerd. A second test checks that a player who has finished the
 * tutorial goes straight to the popup.
 */
using System.Collections.Generic;
using System.Linq;
using ArabicSupport;
using UnityEngine;
using Xunit;

public class TutorialTests : HostTest
{
    [Fact]
    public void ANewPlayerIsWalkedThroughToTheApprenticePopup()
    {
        // Begin(false) leaves the tutorial unfinished, which turns on TutorialMode.
        Begin(false);
        OpenLevel(0, 0);
        Assert.True(GameManager.TutorialMode);
        var tutorial = Tutorial.Instance;
        var dialogs = new List<string>();
        // The step cap bounds the loop at 250 simulated seconds if the popup never opens.
        for (int step = 0; step < 1000 && !Show().Contains("ShagerdPopup <Open>"); step++)
        {
            var dialog = ShowInstructions.Instance.Text.text;
            // Records a text only when it differs from the last one recorded and is not empty, so
            // repeats and blank gaps collapse.
            if (dialogs.LastOrDefault() != dialog && dialog != "")
                dialogs.Add(dialog);
            if (tutorial.FullScreenButton.gameObject.activeSelf)
                Do("click FullScreen");
            else if (tutorial.InteractButton.gameObject.activeSelf)
                Do("click Interact");
            Player.Wait(0.25f);
        }
        Assert.Equal(tutorial.dialogs.Select(ArabicFixer.Fix), dialogs);
        var log = Output.ToString();
        // Exactly six customers are served during the tutorial.
        Assert.Equal(6, log.Split('\n').Count(l => l == "sound: CostomerThanks"));
        Assert.Contains("sound: ShagerdReady", log);
        Assert.True(PlayerProfile.Instance.IsTutorialFinished);
        Assert.False(GameManager.TutorialMode);
        Assert.Contains("ShagerdPopup <Open>", Show());
    }

    [Fact]
    public void AFinishedTutorialIsNotShownAgain()
    {
        Begin();
        OpenLevel(0, 0);
        Assert.False(GameManager.TutorialMode);
        Assert.Contains("ShagerdPopup <Open>", Show());
        Player.Wait(4);
        // Four seconds after the level opens, no instruction text has appeared.
        Assert.Equal("", ShowInstructions.Instance.Text.text);
    }
}
