/*
 * Checks PlayerController and the unit and scenery scripts through the stub engine: leaving for
 * the next scene, contacts that start nothing, scenery spawning and drifting, and units being
 * removed. Scenes come from Host, prefabs are registered with Level.Prefab, and time passes only
 * through Host.Frames or Engine.Tick.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Leave the level, scenery, units leave.
public class UnitTests
{
    [Fact]
    public void NextUnitWalksTheRoleOutToTheNextScene()
    {
        var role = Host.Scene();
        // At -1.8 the unit is within 0.5 of the role at -2, so they touch on the first frame.
        Level.Unit("next", "next", -1.8f);
        role.SendMessage("_state2", 2);
        Host.Frames(1);
        Assert.True(PlayerController._end);
        Host.Frames(1);
        Assert.Equal(0, PlayerController.state);
        // The role walks from -2 to -1.75 in the two frames.
        Assert.Equal(-1.75f, role.transform.position.x, 3);
        Host.Frames(40);
        Assert.Equal("next level", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void WalkOutLoadsTheSceneOnlyOncePast5_8AndClearsEnd()
    {
        Host.Scene(5.8f);
        PlayerController._end = true;
        // At 0.02 s a frame, the first frame leaves the scene unchanged and the second loads "next
        // level".
        Host.Frames(1, 0.02f);
        Assert.Equal("test", SceneManager.GetActiveScene().name);
        Host.Frames(1, 0.02f);
        Assert.Equal("next level", SceneManager.GetActiveScene().name);
        Assert.False(PlayerController._end);
    }

    [Fact]
    public void ContactOutsideState2StartsNothing()
    {
        var role = Host.Scene();
        Level.Unit("passerby", "passerby", -2);
        Level.Unit("next", "next", -2);
        // The role is in state 1 rather than 2, so the contacts on the next frame set neither a
        // trigger nor _end.
        role.SendMessage("_state1", 1);
        Host.Frames(1);
        Assert.Empty(role.GetComponent<Animator>().triggers);
        Assert.False(PlayerController._end);
    }

    static unit_produce Spawner(int set, params string[] prefabs)
    {
        foreach (string path in prefabs)
        {
            Level.Prefab(path);
        }
        var spawner = new GameObject("spawner").AddComponent<unit_produce>();
        spawner._unit = set;
        return spawner;
    }

    [Fact]
    public void ScenerySpawnsAtOnceDriftsLeavesAndSpawnsAgainAfterAPause()
    {
        Host.Scene();
        Spawner(0, "Frefab/scene0_1", "Frefab/scene0_2");
        GameObject Spawned() => GameObject.Find("scene0_1") ?? GameObject.Find("scene0_2");
        // The spawner picks one of the two prefabs, so the test waits up to five frames for either
        // name.
        for (int i = 0; i < 5 && Spawned() == null; i++)
        {
            Engine.Tick(0.1f);
        }
        var first = Spawned().transform;
        // Spawned at SpawnX 12, then moved to 11 by ten 0.1 s frames at su_speed -1.
        Assert.Equal(12, first.position.x, 3);
        Host.Frames(10);
        Assert.Equal(11, first.position.x, 3);
        // Moved outside the 1 to 3 height band and beyond x 12, the scenery is gone after one
        // frame; no new one appears in the next 16.4 s, and one appears within 7 s more.
        first.position = new Vector3(15, 2, 0);
        Host.Frames(1);
        Assert.Null(Spawned());
        Host.Frames(164);
        Assert.Null(Spawned());
        Host.Frames(70);
        Assert.NotNull(Spawned());
    }

    [Fact]
    public void SpawnLiesUnderItsSpawnerWithinItsHeights()
    {
        Host.Scene();
        var spawner = Spawner(101, "Frefab/role1_1");
        // The spawn's world y still lands between 1 and 3, even though the spawner sits at y 5.
        spawner.transform.position = new Vector3(3, 5, 0);
        Host.Frames(5);
        var spawn = GameObject.Find("role1_1").transform;
        Assert.Same(spawner.transform, spawn.parent);
        Assert.InRange(spawn.position.y, 1, 3);
    }

    [Fact]
    public void UnitsLeaveOutsideTheirBandAndByDel1()
    {
        var role = Host.Scene();
        Level.Unit("far", "passerby", 59.9f).m_speed = 1;
        Level.Unit("behind", "passerby", -115.5f);
        Level.Unit("gone", "passerby", 0);
        // With the parent at x 100, the units stand at world x 159.9, -15.5 and 100.
        GameObject.Find("units").transform.position = new Vector3(100, 0, 0);
        role.SendMessage("_state2", 2);
        Host.Frames(1);
        Assert.NotNull(GameObject.Find("far"));
        Assert.Null(GameObject.Find("behind"));
        Host.Frames(2);
        Assert.Null(GameObject.Find("far"));
        // _del with 1 removes the unit; Del0KeepsTheUnit shows that 0 keeps it.
        GameObject.Find("gone").SendMessage("_del", 1);
        Host.Frames(1);
        Assert.Null(GameObject.Find("gone"));
    }

    [Fact]
    public void Del0KeepsTheUnit()
    {
        Host.Scene();
        Level.Unit("kept", "passerby", 0).gameObject.SendMessage("_del", 0);
        Host.Frames(1);
        Assert.NotNull(GameObject.Find("kept"));
    }
}
