// One test for each job of the game, played through the scenes as a player would.
using System.Linq;
using UnityEngine;
using Xunit;

public class JobTests : Play
{
    [Fact]
    public void MainMenuFreesTheCursorStartsARunAndQuits()
    {
        // The run that Play's constructor started is paused first, so this Quit goes from the
        // pause menu to the main menu.
        Run("Escape");
        Assert.StartsWith("MainMenu | [Menu]", Run("click Quit"));
        // The cursor is locked by hand so that one main-menu step has to free it.
        Cursor.lockState = CursorLockMode.Locked;
        Run("1");
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Assert.StartsWith("Runner | [MainCanvas]", Run("click Start"));
        // Escape and Quit end the second run, and Quit on the main menu then ends the host.
        Run("Escape");
        Run("click Quit");
        Run("click Quit");
        Assert.True(host.Quit);
    }

    [Fact]
    public void KeysPushAlongTheLookAndTheMouseTurnsIt()
    {
        // Holding W with floor contact for 20 steps must build forward speed above 1 and carry the
        // player past z 0.2.
        Run("W Floor 20");
        Assert.True(Body.linearVelocity.z > 1 && At("Player").position.z > 0.2f);
        // An X of 450 must give a yaw of 45, and the far larger Y must stop the pitch at exactly
        // 90.
        Run("MouseX=450 MouseY=-20000");
        Assert.Equal(45, At("Orientation").eulerAngles.y, 2);
        Assert.Equal(90, At("Camera").eulerAngles.x, 1);
        // Speed is cleared so D alone moves the body; at yaw 45 the right side points to +x and
        // -z, which both checks read.
        Body.linearVelocity = Vector3.zero;
        Run("D 5");
        Assert.True(Body.linearVelocity.x > 0 && Body.linearVelocity.z < 0);
    }

    [Fact]
    public void JumpsOnlyFromTheGroundThenWaits()
    {
        Run("Floor Space 2");
        float jump = Body.linearVelocity.y;
        Assert.True(jump > 3);
        // An instant second jump must not beat the first, and after 15 steps without contact Space
        // must not jump at all.
        Run("Floor Space 2");
        Assert.True(Body.linearVelocity.y < jump);
        Run("15");
        Run("Space 2");
        Assert.True(Body.linearVelocity.y < jump);
        Run("Floor Space 2");
        Assert.True(Body.linearVelocity.y > jump);
    }

    [Fact]
    public void CrouchHalvesAndLowersAndSlidesForwardOnTheGround()
    {
        float height = At("Player").position.y;
        // Holding LeftShift halves the scale y and lowers the player by 0.5; a step without it, or
        // a pause and resume, undoes both.
        Run("LeftShift");
        Assert.Equal(0.5f, At("Player").localScale.y);
        Assert.Equal(height - 0.5f, At("Player").position.y, 2);
        Run("1");
        Assert.Equal(1, At("Player").localScale.y);
        Assert.Equal(height, At("Player").position.y, 2);
        Run("LeftShift");
        Run("Escape");
        Run("Escape");
        Assert.Equal(1, At("Player").localScale.y);
        Assert.Equal(height, At("Player").position.y, 2);
        // At 5 forward on the floor, crouching must slide the body past 6.5.
        Body.linearVelocity = new Vector3(0, 0, 5);
        Run("Floor");
        Run("Floor LeftShift 2");
        Assert.True(Body.linearVelocity.z > 6.5f);
    }

    [Fact]
    public void AWallJumpPushesAwayFromTheWall()
    {
        // SideWall counts as both wall and ground, and jumping from it throws the body to -x and
        // up.
        Run("SideWall");
        Assert.True(Movement.onWall && Movement.grounded);
        Run("SideWall Space 2");
        Assert.True(Body.linearVelocity.x < -2.5f && Body.linearVelocity.y > 4);
    }

    [Fact]
    public void HudShowsTimeSpeedDistanceAndRoomsEveryStep()
    {
        // The whole HUD line is matched: Time reads 1 after 50 steps, and no rooms are counted
        // yet.
        Assert.Matches(@"^Runner \| \[MainCanvas\] \| Time: 1 \| Speed: [\d.]+ \| Distance: \d+ \| Rooms: 0$", Run("W Floor 50"));
        Body.linearVelocity = Vector3.zero;
        // With speed cleared, z 12.6 reads 13 and z -12 reads 0 rather than a negative distance.
        At("Player").position = new Vector3(0, 1, 12.6f);
        Assert.Contains("Distance: 13 ", Run("1"));
        At("Player").position = new Vector3(0, 1, -12);
        Assert.Contains("Distance: 0 ", Run("1"));
    }

    [Fact]
    public void EscapePausesAndResumesThePlayerTheWallAndTheHud()
    {
        Run("W Floor 20");
        var wall = Get<Rigidbody>("Wall");
        // Giving the wall speed 5 shows that pausing zeroes it and resuming restores it.
        wall.linearVelocity = new Vector3(0, 0, 5);
        Assert.Equal("Runner | [PauseMenu]", Run("Escape"));
        var speed = Body.linearVelocity;
        var place = At("Player").position;
        Run("W 10");
        Assert.Equal(place, At("Player").position);
        Assert.Equal(Vector3.zero, wall.linearVelocity);
        Assert.StartsWith("Runner | [MainCanvas] | Time:", Run("Escape"));
        Assert.Equal(speed, Body.linearVelocity);
        Assert.Equal(5, wall.linearVelocity.z);
        Run("Escape");
        Assert.StartsWith("MainMenu", Run("click Quit"));
    }

    [Fact]
    public void RRestartsWhilePausedOrDeadAndTheSaveLivesOn()
    {
        var save = GameObject.FindGameObjectWithTag("save");
        var player = GameObject.Find("Player");
        Run("Escape");
        Assert.Equal("Runner | [MainCanvas]", Run("R"));
        Assert.NotSame(player, GameObject.Find("Player"));
        // Touching Wall kills, so this R restarts from death; the save object outlives both
        // restarts.
        Run("Wall");
        Assert.Equal("Runner | [MainCanvas]", Run("R"));
        Assert.Same(save, GameObject.FindGameObjectWithTag("save"));
    }

    [Fact]
    public void PassingARoomSpawnsTheNextAndCountsItOnce()
    {
        Run("1");
        // The first Room touch moves the spawner from 20 to 60, and a second touch neither moves
        // it nor counts another room.
        Run("Room");
        Assert.Equal(60, At("Spawner").position.z);
        Assert.Contains("Rooms: 1", Run("Room"));
        Assert.Equal(60, At("Spawner").position.z);
        var rooms = Object.FindObjectsOfType<MoveRoom>().Select(r => r.gameObject).ToList();
        Assert.Equal(2, rooms.Count);
        Assert.Matches(@"^Room Start \d+\(Clone\)$", rooms[1].name);
    }

    [Fact]
    public void TheWallFollowsKillsAndDropsOnce()
    {
        Run("1");
        // A player speed of 10 gives a wall speed of 9; from z 60 at -4 it gives 7.5.
        Body.linearVelocity = new Vector3(0, 0, 10);
        Run("Room");
        Assert.Equal(9, Get<Rigidbody>("Wall").linearVelocity.z, 3);
        At("Player").position = new Vector3(0, 1, 60);
        Body.linearVelocity = new Vector3(0, 0, -4);
        Run("Room");
        Assert.Equal(7.5f, Get<Rigidbody>("Wall").linearVelocity.z, 3);
        // DropWall drops the wall to y -9 once, and a second touch leaves it there.
        Run("DropWall");
        Assert.Equal(-9, At("Wall").position.y);
        Run("DropWall");
        Assert.Equal(-9, At("Wall").position.y);
        Assert.Contains("You died", Run("Wall"));
    }

    [Fact]
    public void LavaKillsUnlessRockBootsAreOn()
    {
        Movement.upgrade("Rock Boots");
        Assert.DoesNotContain("You died", Run("Lava"));
        Movement.EndUpgrade();
        Assert.Contains("You died", Run("Lava"));
    }

    [Fact]
    public void APowerUpGivesAPowerNamedForThreeSecondsAndKeptForTen()
    {
        Run("1");
        // Sixteen direct spawns make the last one a PowerUp, which RuleTests shows at call index
        // 15.
        for (int room = 0; room < 16; room++) Get<RoomSpawn>("Spawner").SpawnRoom();
        string shown = Run("PowerUp");
        var power = new[] { "Speed Up", "Jump Up", "Slide dash", "Rock Boots" }.Single(shown.EndsWith);
        Assert.Null(GameObject.Find("PowerUp(Clone)"));
        // The power's name stays shown through 140 steps and is gone 20 steps later, while the
        // power itself lasts past 330 more.
        Assert.EndsWith(power, Run("140"));
        Assert.DoesNotContain(power, Run("20"));
        Assert.True(Powered());
        Run("330");
        Assert.True(Powered());
        Run("20");
        Assert.False(Powered());
        Assert.Null(GameObject.Find("Power"));
    }

    /// <summary>
    /// Any tuning off 300 move, 100 jump or 100 slide, or Rock Boots on, counts as an active power.
    /// </summary>
    static bool Powered() => Movement.moveSpeed != 300 || Movement.jumpForce != 100 || Movement.slideForce != 100 || Movement.RockBoots;

    [Fact]
    public void DeathShowsTheScoreAndKeepsTheBestAcrossRestarts()
    {
        // Timer 19.98 with the player at z 500 must score 50, hide the speed and store 50 under
        // Score.
        SetField(Movement, "Timer", 19.98f);
        At("Player").position = new Vector3(0, 1, 500);
        string shown = Run("Wall");
        Assert.EndsWith("You died! R restarts | Score: 50 | HighScore: 50", shown);
        Assert.DoesNotContain("Speed:", shown);
        Assert.Equal(50, PlayerPrefs.GetFloat("Score"));

        // PlayerPrefs.path is unchanged, so a new Host reads the same file, and a later score of 1
        // leaves the best at 50.
        host = new Host();
        Run("click Start");
        Run("5");
        Assert.EndsWith("Score: 1 | HighScore: 50", Run("Wall"));
        Assert.Equal(50, PlayerPrefs.GetFloat("Score"));
    }

    [Fact]
    public void SceneryMovesSpinsFollowsAndHides()
    {
        // After 100 steps the blocks sit at y 4 and -4 and at x -12 and 12, the spinner at 20
        // degrees, and the camera 0.53 above the player.
        Run("100");
        Assert.Equal(4, At("UpBlock").position.y, 2);
        Assert.Equal(-4, At("DownBlock").position.y, 2);
        Assert.Equal(-12, At("LeftBlock").position.x, 2);
        Assert.Equal(12, At("RightBlock").position.x, 2);
        Assert.Equal(20, At("Spinner").eulerAngles.z, 2);
        Assert.Equal(At("Player").position + new Vector3(0, 0.53f, 0), At("Camera").position);
        // 100 more steps take the vertical blocks to 6 and -6, and the Death object no longer
        // exists.
        Run("100");
        Assert.Equal(6, At("UpBlock").position.y, 1);
        Assert.Equal(-6, At("DownBlock").position.y, 1);
        Assert.Null(GameObject.Find("Death"));
    }
}
