using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The host's part for the tests: a fresh scene with the example's objects, and the frames.
static class Host
{
    // The main camera and the role, their scripts started.
    public static GameObject Scene(float roleX = -2, string name = "test")
    {
        SceneManager.LoadScene(name);
        PlayerController._end = false;
        Level.Camera();
        var role = Level.Role("next level");
        role.transform.position = new Vector3(roleX, -1.6f, 0);
        Engine.Tick(0);
        return role;
    }

    // The Canvas with its children and DialogUI, started.
    public static DialogUI Ui()
    {
        var ui = Level.Canvas();
        Engine.Tick(0);
        return ui;
    }

    public static void Frames(int count, float deltaTime = 0.1f)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Tick(deltaTime);
        }
    }
}
