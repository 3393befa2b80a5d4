using UnityEngine;
using Xunit;

public class JobTests : Level
{
    // The start's round, one line a job.
    static string[] round = [.. new Level().Round()];

    [Fact]
    public void PlayerRunsWithOwnKeys()
    {
        Assert.EndsWith("(2, 1)", round[0]);
        Frame(KeyCode.A, KeyCode.RightArrow);
        Assert.Equal((-2f, -1f), Run());
        // Both side keys: standing, facing right.
        Frame(KeyCode.A, KeyCode.D);
        Assert.Equal((0f, 1f), Run());
    }

    [Fact]
    public void PlayerClimbsLadderWithGravityOff()
    {
        Assert.EndsWith("(2, 0, True)", round[1]);
        // Off a ladder the climb keys do nothing.
        Frame(KeyCode.W);
        Assert.Equal((0f, 1f, false), Climb());
        OnLadder();
        Frame(KeyCode.S);
        Assert.Equal((-2f, 0f, true), Climb());
        // No vertical key: gravity stays, the climb pose ends.
        Frame();
        Assert.Equal((-2f, 1f, false), Climb());
        // A side key held skips climbing.
        Frame(KeyCode.D, KeyCode.W);
        Assert.Equal((-2f, 1f, false), Climb());
    }

    [Fact]
    public void PlayerTakesBrick() => Assert.EndsWith("(True, True), point empty True", round[2]);

    [Fact]
    public void SpawnerKeepsOneBrick() => Assert.Equal("spawn: 1 brick", round[3]);

    [Fact]
    public void OwnWallTakesBrick()
    {
        Assert.EndsWith("1, (False, False)", round[4]);
        // Empty-handed, nothing is built; the rival's wall takes no brick.
        Contact(player1, wall1);
        TakeBrick();
        Contact(player1, wall2);
        Assert.Equal((0, 0, true), (Built(wall1), Built(wall2), player1.hasBrick));
    }

    [Fact]
    public void BearTurnsBackAtBorder() => Assert.Equal($"bear turns at the border: {-2.5f}", round[5]);

    [Fact]
    public void BearPunchesBrickCarrier()
    {
        Assert.EndsWith("(False, False), hit, sound True", round[6]);
        // The bear passes an empty-handed player.
        Contact(bear, player1);
        Assert.Empty(bear.GetComponent<Animator>().triggers);
    }

    [Fact]
    public void FifthBrickWins() => Assert.EndsWith("True, keys held give 0, 0", round[7]);

    [Fact]
    public void MenuLoadsSceneByName() => Assert.EndsWith("Game", round[8]);

    [Fact]
    public void MenuQuits() => Assert.EndsWith("True", round[9]);
}
