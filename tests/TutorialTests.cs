// Tutorial: the tutorial map's hints, bullet time while each shows, the first run's sign, the opt-out.
using UnityEngine;
using Xunit;

public class TutorialTests
{
    /// <summary>
    /// Spots and Goals pair by index, so Spots[k] is entered before Goals[k]; the hint loop uses
    /// pairs 0 and 1, and pair 2 finishes the round.
    /// </summary>
    static readonly string[] Spots = { "GAS STATION", "BANK", "JEWELER" }, Goals = { "FARM", "MOTEL", "DOCKS" };

    static void ToTutorial()
    {
        // Moves the title menu selection down eight times before confirming, then asserts the
        // scene is "tutorial".
        for (int i = 0; i < 8; i++) Play.Keys("DownArrow");
        Play.Keys("Return", "wait 60", "Mouse0", "wait 30");
        Assert.Equal("tutorial", Host.activeScene);
    }

    static void DriveInto(string place)
    {
        // Puts the player straight onto the named object's position instead of driving there, then
        // waits so the game can react to it.
        GameManager.Instance.getPlayerTransform().position = GameObject.Find(place).transform.position;
        Play.Keys("wait 10");
    }

    [Fact]
    public void AFirstRunStepsThroughTheHintsWithTheBoundKeysInBulletTimeAndACompleteTutorialEndsIt()
    {
        Play.ToTitle();
        Assert.Contains("NEW? PLAY THE TUTORIAL", Play.Screen());
        ToTutorial();
        Assert.Contains("MOVING AROUND: BASICS\nDRIVE YOUR CAR WITH KEYS: [W], [S], [A], [D]\nCONTINUE...", Play.Screen());
        // While a hint is up, time runs at the game manager's bullet-time scale; once the opening
        // hints are gone it is 1 again.
        Assert.Equal(GameManager.Instance.getBulletTimeScale(), Time.timeScale);
        Play.Keys("wait 200");
        Assert.Contains("MOVING AROUND: ADVANCED\nUSE TURBO BY PRESSING [LEFT SHIFT] \nAND HANDBRAKE BY PRESSING [SPACE]", Play.Screen());
        Play.Keys("wait 210");
        Assert.Contains("FIND A ROBBERY", Play.Screen());
        Play.Keys("wait 210");
        Assert.DoesNotContain("CONTINUE...", Play.Screen());
        Assert.Equal(1f, Time.timeScale);
        string[] hints = { "TRANSPORT ROBBERS TO THEIR GOAL", "HEIST FINISHED!", "TRANSPORT ROBBERS TO THEIR GOAL", "MULTIPLIER INCREASED!" };
        for (int i = 0; i < 4; i++)
        {
            // For example, i=0 enters Spots[0], i=1 Goals[0], i=2 Spots[1] and i=3 Goals[1], and
            // hints[i] must show after each.
            DriveInto(i % 2 == 0 ? Spots[i / 2] : Goals[i / 2]);
            Assert.Contains(hints[i], Play.Screen());
            Play.Keys("wait 210");
        }
        // The escape hint 3 s after the last one; no more hints in the round.
        Play.Keys("wait 100");
        Assert.Contains("ESCAPE THE AREA", Play.Screen());
        Play.Keys("wait 210");
        DriveInto(Spots[2]);
        DriveInto(Goals[2]);
        Assert.DoesNotContain("CONTINUE...", Play.Screen());
        // After the third heist the first run counts as done, so the title no longer offers the
        // tutorial.
        Assert.True(GameManager.Instance.isFirstRunDone());
        Play.Keys("Escape", "wait 5", "DownArrow", "DownArrow", "Return", "wait 10");
        Assert.Equal("title", Host.activeScene);
        Assert.DoesNotContain("NEW? PLAY THE TUTORIAL", Play.Screen());
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void FreerideBeforeTheTutorialIsCompletePlaysItAnywayAndOnceCompleteTheTutorialStaysOff()
    {
        Play.ToTitle();
        // Even after ToggleOmegaMan, the tutorial's first hint still shows while tutorial_complete
        // is unset.
        GameManager.Instance.ToggleOmegaMan();
        ToTutorial();
        Assert.Contains("MOVING AROUND: BASICS", Play.Screen());
        PlayerPrefsX.SetBool("tutorial_complete", true);
        // Two restarts check that the stored flag keeps the tutorial off on every later run.
        for (int run = 0; run < 2; run++)
        {
            Play.Restart();
            ToTutorial();
            Assert.True(Tutoriaali.Instance == null);
            Assert.Equal(1f, Time.timeScale);
            Assert.DoesNotContain("MOVING AROUND", Play.Screen());
        }
    }
}
