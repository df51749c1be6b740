/*
 * Drives DialogUI and PlayerController through the stub engine. Each test builds a fresh scene
 * with Host, sends the animation-event messages such as _state2 itself because the stub Animator
 * only records triggers, runs frames, and checks triggers, positions, volumes, camera size and
 * which Canvas texts are visible. Level.Shown returning null means the child is hidden.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Walk, talk to a passerby, language, menu buttons.
public class DialogTests
{
    [Fact]
    public void HoldingTheButtonWalksAndTheBackgroundScrollsToItsLimit()
    {
        var role = Host.Scene();
        var layer = new GameObject("layer").AddComponent<s_move>();
        layer.layer = 1;
        layer.transform.position = new Vector3(-6.3f, 0, 0);
        var unit = Level.Unit("unit", "passerby", 3).transform;
        var ui = Host.Ui();
        var triggers = role.GetComponent<Animator>().triggers;
        ui.long_up();
        ui.long_down();
        Assert.Equal("Turn_r", triggers.Last());
        // Plays the Turn_r event by hand, with the same message and value that Program's table
        // uses.
        role.SendMessage("_state2", 2);
        ui.long_down();
        Assert.Equal(2, PlayerController.state);
        Assert.Equal(0.45f, GameObject.Find("Main Camera").GetComponent<AudioSource>().volume);
        Assert.Equal(1, role.GetComponent<AudioSource>().volume);
        Host.Frames(10);
        // Ten 0.1 s frames take the layer from -6.3 to -6.345, that is 0.045 a second.
        Assert.Equal(-6.345f, layer.transform.position.x, 3);
        Host.Frames(30);
        // Thirty more frames at that rate would reach -6.48, so the layer has stopped at about
        // -6.4.
        Assert.InRange(layer.transform.position.x, -6.41f, -6.4f);
        // The unit has gone from 3 to -1 over these 40 frames, 4 s at one unit a second.
        Assert.Equal(-1, unit.position.x, 3);
        ui.long_up();
        Assert.Equal("Turn", triggers.Last());
        PlayerController._end = true;
        ui.long_up();
        role.SendMessage("_state1", 1);
        ui.long_down();
        // With _end set, neither press adds a trigger, so only Turn_r and Turn remain.
        Assert.Equal(2, triggers.Count);
    }

    [Fact]
    public void APasserbyTalksARowAClickAndTheNextTalkStartsASecondLater()
    {
        var role = Host.Scene();
        var ui = Host.Ui();
        var triggers = role.GetComponent<Animator>().triggers;
        var camera = GameObject.Find("Main Camera");
        role.SendMessage("_state2", 2);
        var oldMan = Level.Unit("old man", "passerby", -2);
        // unit_ID 3 picks the old man's lines; unit_ID 1 later picks the passerby's.
        oldMan.unit_ID = 3;
        Host.Frames(1);
        Assert.Equal("say", triggers.Last());
        role.SendMessage("_state3", 3);
        Host.Frames(1);
        Assert.Null(Level.Shown("long_press"));
        Assert.Equal("老人", Level.Shown("name"));
        Assert.Equal("年轻人，你要去哪里？", Level.Shown("say"));
        Assert.Equal(-2.2f, camera.transform.position.x);
        Assert.Equal(2, camera.GetComponent<Camera>().orthographicSize);
        Assert.Equal("", Level.Shown("language"));
        // Each click is one 0.1 s frame with the button down, and each advances one line; after
        // the third line the say_w trigger follows.
        Engine.Tick(0.1f, true);
        Assert.Equal("前面的路还很长。", Level.Shown("say"));
        Engine.Tick(0.1f, true);
        Engine.Tick(0.1f, true);
        Assert.Equal("慢慢走吧。", Level.Shown("say"));
        Assert.Equal("say_w", triggers.Last());
        Assert.Equal(-2.1f, oldMan.transform.position.x, 3);
        role.SendMessage("_state2", 2);
        // 1.1 s later the talk is over and the camera is back at x 0 with size 3.6.
        Host.Frames(11);
        Assert.Null(Level.Shown("name"));
        Assert.Equal(0, camera.transform.position.x);
        Assert.Equal(3.6f, camera.GetComponent<Camera>().orthographicSize);
        Level.Unit("passerby", "passerby", -2).unit_ID = 1;
        Host.Frames(1);
        role.SendMessage("_state3", 3);
        Host.Frames(1);
        Assert.Equal("你好，今天天气真好。", Level.Shown("say"));
    }

    [Fact]
    public void TheToggleChoosesTheLanguageAndLevel0StartsInChinese()
    {
        var role = Host.Scene(name: "level0");
        var ui = Host.Ui();
        Assert.Equal("", Level.Shown("story"));
        role.SendMessage("_state2", 2);
        Level.Unit("passerby", "passerby", -2).unit_ID = 1;
        Host.Frames(1);
        Assert.Null(Level.Shown("language"));
        Assert.Null(Level.Shown("story"));
        role.SendMessage("_state3", 3);
        ui.CheckToggleIsTrue(false);
        Host.Frames(1);
        Assert.Equal("Passerby", Level.Shown("name"));
        Assert.Equal("Hello! Nice weather today.", Level.Shown("say"));
        ui.CheckToggleIsTrue(true);
        Host.Frames(1);
        Assert.Equal("路人", Level.Shown("name"));
        ui.CheckToggleIsTrue(false);
        Host.Scene(name: "level0");
        Host.Ui();
        // The last choice, false, is kept in PlayerPrefs as 1 and read back when the next level0
        // starts.
        Assert.Equal(1, PlayerPrefs.GetInt("语言", 0));
    }

    [Fact]
    public void MenuButtonsLoadASceneAndShowComingSoonForASecondAndAHalf()
    {
        Host.Scene();
        var ui = Host.Ui();
        ui.ShowWaitMessage();
        Assert.Equal("", Level.Shown("wait_deve"));
        // Still visible after 1.4 s; after two more frames, at 1.6 s, it is hidden.
        Host.Frames(14);
        Assert.Equal("", Level.Shown("wait_deve"));
        Host.Frames(2);
        Assert.Null(Level.Shown("wait_deve"));
        ui.to_scene("level3");
        Assert.Equal("level3", SceneManager.GetActiveScene().name);
    }
}
