using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The host's part for the tests: the objects a level's scene holds, and the frames.
static class Host
{
    // A fresh scene with the main camera and the role, its scripts started.
    public static GameObject Scene(float roleX = -2, string name = "test")
    {
        SceneManager.LoadScene(name);
        PlayerController._end = false;
        var camera = new GameObject("Main Camera");
        camera.AddComponent<Camera>();
        camera.AddComponent<AudioSource>();
        var role = new GameObject("role") { tag = "role" };
        role.AddComponent<PlayerController>()._scene = "next level";
        role.AddComponent<Animator>();
        role.AddComponent<AudioSource>();
        role.AddComponent<Collider>();
        role.transform.position = new Vector3(roleX, -1.6f, 0);
        Engine.Tick(0);
        return role;
    }

    // The Canvas with its children and DialogUI, started.
    public static DialogUI Ui()
    {
        var canvas = new GameObject("Canvas");
        foreach (string child in new[] { "wait_deve", "language", "story", "long_press", "name", "say" })
        {
            var o = new GameObject(child);
            o.transform.SetParent(canvas.transform, false);
            o.AddComponent<Text>();
        }
        canvas.transform.Find("wait_deve").gameObject.SetActive(false);
        var ui = canvas.AddComponent<DialogUI>();
        Engine.Tick(0);
        return ui;
    }

    // What a shown child of the Canvas says; null when it is hidden.
    public static string Shown(string child) => GameObject.Find(child)?.GetComponent<Text>().text;

    // A unit under the parent "units", at the role's height.
    public static u_move Unit(string name, string tag, float x, float unitsX = 0)
    {
        var units = GameObject.Find("units") ?? new GameObject("units");
        units.transform.position = new Vector3(unitsX, 0, 0);
        var unit = new GameObject(name) { tag = tag };
        unit.AddComponent<Collider>();
        unit.transform.SetParent(units.transform, false);
        unit.transform.localPosition = new Vector3(x, -1.6f, 0);
        return unit.AddComponent<u_move>();
    }

    public static void Frames(int count, float deltaTime = 0.1f)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Tick(deltaTime);
        }
    }
}
