/*
 * Builds one level's objects in code: a Canvas of Text children carrying a DialogUI, a camera with
 * audio, the role, three scrolling layers, a scenery spawner, seven scenery prefabs and two units.
 * Build calls the single builders in that order and returns the DialogUI, while Program and the
 * tests also call the builders one by one to get smaller scenes. None of the new scripts run until
 * the next Engine.Tick, which gives them Awake and Start.
 */
using UnityEngine;
using UnityEngine.UI;

// The host's part: builds a level's objects as its scene would. Scenes are engine data, so here they are code.
public static class Level
{
    /// <summary>
    /// Program prints the visible children in this order.
    /// </summary>
    public static readonly string[] CanvasChildren = { "wait_deve", "language", "story", "long_press", "name", "say" };

    public static DialogUI Build(int n)
    {
        var ui = Canvas();
        Camera();
        // The role's next scene is the following level, so n = 0 gives "level1".
        Role("level" + (n + 1));
        for (int layer = 1; layer <= 3; layer++)
        {
            new GameObject("layer" + layer).AddComponent<s_move>().layer = layer;
        }
        new GameObject("scenery").AddComponent<unit_produce>()._unit = n;
        for (int i = 1; i <= 7; i++)
        {
            // For n = 2 the paths run from Frefab/scene2_1 to Frefab/scene2_7.
            Prefab("Frefab/scene" + n + "_" + i);
        }
        // The passerby at x 3 gets unit_ID 1 on level 0 and 3 on every other level.
        Unit("passerby", "passerby", 3).unit_ID = n == 0 ? 1 : 3;
        Unit("next", "next", 8);
        return ui;
    }

    public static DialogUI Canvas()
    {
        var canvas = new GameObject("Canvas");
        foreach (string child in CanvasChildren)
        {
            var o = new GameObject(child);
            // With worldPositionStays false the local position is kept, so each child sits at the
            // Canvas origin.
            o.transform.SetParent(canvas.transform, false);
            o.AddComponent<Text>();
        }
        // Starts hidden, so Shown gives null for it until ShowWaitMessage shows it.
        canvas.transform.Find("wait_deve").gameObject.SetActive(false);
        return canvas.AddComponent<DialogUI>();
    }

    public static void Camera()
    {
        var camera = new GameObject("Main Camera");
        camera.AddComponent<UnityEngine.Camera>();
        camera.AddComponent<AudioSource>();
        camera.transform.position = new Vector3(0, 0, -10);
    }

    public static GameObject Role(string nextScene)
    {
        var role = new GameObject("role") { tag = "role" };
        role.AddComponent<PlayerController>()._scene = nextScene;
        role.AddComponent<Animator>();
        role.AddComponent<AudioSource>();
        role.AddComponent<Collider>();
        // The y of -1.6 matches the one Unit uses, so the 0.5 contact check can only fail on x.
        role.transform.position = new Vector3(-2, -1.6f, 0);
        return role;
    }

    // What a shown child of the Canvas says; null when it is hidden.
    public static string Shown(string child) => GameObject.Find(child)?.GetComponent<Text>().text;

    // A blank placeholder for a scenery prefab.
    public static void Prefab(string path)
    {
        // "Frefab/scene0_1" becomes "scene0_1", the name the tests look up.
        var prefab = new GameObject(path.Substring("Frefab/".Length));
        var drift = prefab.AddComponent<su_move>();
        drift.su_speed = -1;
        drift.SpawnX = 12;
        drift.mix_y = 1;
        drift.max_y = 3;
        // AddAsset takes the placeholder out of the scene list, so it never updates and is never
        // found; it exists only for Resources.Load(path).
        Engine.AddAsset(path, prefab);
    }

    // A unit under the parent "units", at the role's height.
    public static u_move Unit(string name, string tag, float x)
    {
        // The first call creates the shared parent and later calls reuse it, so moving "units"
        // moves every unit.
        var units = GameObject.Find("units") ?? new GameObject("units");
        var unit = new GameObject(name) { tag = tag };
        unit.AddComponent<Collider>();
        unit.transform.SetParent(units.transform, false);
        // Local to "units": at the parent's origin, x is also the world x.
        unit.transform.localPosition = new Vector3(x, -1.6f, 0);
        var move = unit.AddComponent<u_move>();
        move.m_speed = -1;
        return move;
    }
}
