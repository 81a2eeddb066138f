// The rules the jobs rest on, with their branches and edge cases.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests : Play
{
    static RoomSpawn Spawner => Get<RoomSpawn>("Spawner");

    /// <summary>
    /// Reads the spawner's private spawnedObjects list by reflection; the last entry is the newest
    /// spawn.
    /// </summary>
    static GameObject LastSpawned => Field<List<GameObject>>(Spawner, "spawnedObjects").Last();

    /// <summary>
    /// "Room Start 3(Clone)" has the third word "3(Clone)", which gives 3.
    /// </summary>
    static int Index(GameObject room) => int.Parse(room.name.Split(' ')[2].Replace("(Clone)", ""));

    /// <summary>Seeds chance so that the next room drawn from a set of 11 is this index.</summary>
    static void NextDrawIs(int index)
    {
        // Tries seeds from 0 upward until Range(0, 11) draws the index, then reseeds with that
        // seed so the next draw repeats it; an index outside 0 to 10 never ends the loop.
        for (int seed = 0; ; seed++)
        {
            UnityEngine.Random.InitState(seed);
            if (UnityEngine.Random.Range(0, 11) != index) continue;
            UnityEngine.Random.InitState(seed);
            return;
        }
    }

    [Fact]
    public void PowerUpsComeAfterRoom15ThenEveryTenAndHardRoomsFrom30AndFiveStay()
    {
        Run("1");
        var spawned = new List<string>();
        for (int call = 0; call < 40; call++)
        {
            Spawner.SpawnRoom();
            spawned.Add(LastSpawned.name);
        }
        // Of 40 calls, PowerUps land at calls 15, 25 and 35; the other spawns are start rooms
        // before call 29 and hard rooms from it on.
        Assert.Equal(new[] { 15, 25, 35 }, Enumerable.Range(0, 40).Where(i => spawned[i] == "PowerUp(Clone)"));
        Assert.All(spawned.Take(29).Where(n => n != "PowerUp(Clone)"), n => Assert.StartsWith("Room Start", n));
        Assert.All(spawned.Skip(29).Where(n => n != "PowerUp(Clone)"), n => Assert.StartsWith("Room Hard", n));
        // After one step only the spawns of calls 35 to 39 remain as (Clone) colliders, in spawn
        // order.
        Run("1");
        var clones = Object.FindObjectsOfType<Collider>().Select(c => c.gameObject).Where(o => o.name.EndsWith("(Clone)"));
        Assert.Equal(spawned.Skip(35), clones.Select(o => o.name));
    }

    [Fact]
    public void TheStartSetRerollsIndex9BeforeRoom10AndIndex10BeforeRoom20()
    {
        Run("1");
        // At a low RoomCount a drawn 9 is rerolled into 0 to 8 and a drawn 10 into 0 to 9; at 9
        // and 19 they are kept.
        NextDrawIs(9);
        Spawner.SpawnRoom();
        Assert.InRange(Index(LastSpawned), 0, 8);
        NextDrawIs(10);
        Spawner.SpawnRoom();
        Assert.InRange(Index(LastSpawned), 0, 9);
        SetField(Spawner, "RoomCount", 9);
        NextDrawIs(9);
        Spawner.SpawnRoom();
        Assert.Equal(9, Index(LastSpawned));
        SetField(Spawner, "RoomCount", 19);
        NextDrawIs(10);
        Spawner.SpawnRoom();
        Assert.Equal(10, Index(LastSpawned));
    }

    [Fact]
    public void SomeRoomsMoveTheNextSpawnPointFurther()
    {
        Run("1");
        // Each tuple holds the RoomCount, the drawn index, and the extra drop and forward shift of
        // the spawner: (0, 7) moves it 10 down and 40 ahead, (0, 5) not at all.
        var cases = new[] { (0, 7, -10, 40), (0, 8, -10, 40), (19, 10, 0, 40), (0, 5, 0, 0), (29, 9, -10, 40), (29, 5, 0, 40), (29, 8, 0, 0) };
        foreach (var (roomCount, index, down, ahead) in cases)
        {
            SetField(Spawner, "RoomCount", roomCount);
            NextDrawIs(index);
            var before = At("Spawner").position;
            Spawner.SpawnRoom();
            Assert.Equal(index, Index(LastSpawned));
            Assert.Equal(before + new Vector3(0, down, ahead), At("Spawner").position);
        }
    }

    [Fact]
    public void TheWallFollowsThePlayersSpeedInThreeCasesAndStopWallToggles()
    {
        Run("1");
        var wall = Get<Wall>("Wall");
        var wallBody = Get<Rigidbody>("Wall");
        float WallSpeedFor(float playerSpeed)
        {
            Body.linearVelocity = new Vector3(0, 0, playerSpeed);
            wall.FollowPlayer();
            return wallBody.linearVelocity.z;
        }
        // Player speeds of 10, 8 and -4 give 9, 7.5 and 6, and a later 8 stays at 6; StopWall then
        // toggles between 0 and 6.
        Assert.Equal(9, WallSpeedFor(10), 3);
        Assert.Equal(7.5f, WallSpeedFor(8), 3);
        Assert.Equal(6, WallSpeedFor(-4), 3);
        Assert.Equal(6, WallSpeedFor(8), 3);
        wall.StopWall();
        Assert.Equal(0, wallBody.linearVelocity.z);
        wall.StopWall();
        Assert.Equal(6, wallBody.linearVelocity.z, 3);
    }

    [Fact]
    public void EachPowerSetsItsTuningAndEndUpgradeClearsIt()
    {
        // Each tuple is a power with its move speed, max speed, slide force, jump force and jump
        // limit.
        var cases = new[] { ("Fly", 300, 20, 100, 100, 20), ("Speed Up", 500, 30, 100, 100, 20), ("Jump Up", 300, 20, 100, 200, 30), ("Slide dash", 300, 30, 300, 100, 20), ("Rock Boots", 200, 20, 100, 100, 20) };
        foreach (var (power, moveSpeed, maxSpeed, slideForce, jumpForce, jumpLimit) in cases)
        {
            Movement.upgrade(power);
            Run("1");
            // Values are read after one step and cast to int to match the whole numbers.
            Assert.Equal((moveSpeed, maxSpeed, slideForce, jumpForce, jumpLimit), ((int)Movement.moveSpeed, (int)Field<float>(Movement, "maxSpeed"), (int)Movement.slideForce, (int)Movement.jumpForce, (int)Field<float>(Movement, "jumpLimit")));
            Assert.Equal(power == "Rock Boots", Movement.RockBoots);
            Movement.EndUpgrade();
        }
    }

    [Fact]
    public void ContactsCountByAngleAndGroundLayerAndGroundedEndsThreeStepsAfter()
    {
        // Tilts from 34.9 to 100.1 degrees bracket the ground and wall limits; five free steps
        // first let earlier contact lapse.
        foreach (var (angle, grounded, onWall) in new[] { (34.9f, true, false), (35.1f, true, true), (99.9f, true, true), (100.1f, false, false) })
        {
            Run("5");
            At("SideWall").rotation = Quaternion.Euler(0, 0, angle);
            Run("SideWall");
            Assert.Equal((grounded, onWall), (Movement.grounded, Movement.onWall));
        }
        Run("5");
        // UpBlock contact does not ground the player; floor contact still grounds two steps later
        // but not after a third.
        Run("UpBlock");
        Assert.False(Movement.grounded);
        Run("Floor");
        Run("2");
        Assert.True(Movement.grounded);
        Run("1");
        Assert.False(Movement.grounded);
    }

    [Fact]
    public void MovingInputStopsPastMaxSpeedAndTheGroundBrakesAndStopsACrawl()
    {
        // At 25, past the max speed, W leaves the speed as it is; at 5, floor contact brakes it.
        Body.linearVelocity = new Vector3(0, 0, 25);
        Run("W");
        Assert.Equal(25, Body.linearVelocity.z);
        Body.linearVelocity = new Vector3(0, 0, 5);
        Run("Floor 2");
        Assert.True(Body.linearVelocity.z < 5);
        Run("5");
        // A crawl of 0.05 must stop at exactly zero in one step.
        Body.linearVelocity = new Vector3(0, 0, 0.05f);
        Run("1");
        Assert.Equal(0, Body.linearVelocity.z);
    }

    [Fact]
    public void TriggersTouchedByAnythingButThePlayerChangeNothing()
    {
        Run("1");
        var lava = Get<Collider>("Lava");
        // Lava's collider enters the DropWall, Room and Wall triggers, yet the wall, the spawner,
        // the death line and the room count stay as they were at the start.
        foreach (var trigger in new[] { "DropWall", "Room", "Wall" }) GameObject.Find(trigger).SendMessage("OnTriggerEnter", lava);
        string shown = Run("1");
        Assert.Equal(new Vector3(0, 1, -20), At("Wall").position);
        Assert.Equal(20, At("Spawner").position.z);
        Assert.DoesNotContain("You died", shown);
        Assert.Contains("Rooms: 0", shown);
    }
}
