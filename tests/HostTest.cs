using UnityEngine;
using UnityEngine.AI;
using Xunit;

// The scripts share statics, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a fresh host and keeps its own clock of game time.
/// </summary>
public abstract class HostTest
{
    float now;
    protected GameObject cam, player;

    protected HostTest()
    {
        Fresh();
    }

    protected void Fresh()
    {
        Host.Reset();
        now = 0;
        Pause.isPaused = false;
        cam = new GameObject("camera") { tag = "MainCamera" };
        player = new GameObject("player") { tag = "Player" };
    }

    /// <summary>
    /// The camera comes in range, E is pressed, and the camera leaves.
    /// </summary>
    protected void Use(Component target)
    {
        Host.Enter(cam, target.gameObject);
        Host.Run(0.1f);
        Host.Press(KeyCode.E);
        Host.Frame();
        Host.Exit(cam, target.gameObject);
    }

    /// <summary>
    /// Runs frames until the given seconds since the test's start.
    /// </summary>
    protected void To(float seconds)
    {
        Host.Run(seconds - now);
        now = seconds;
    }

    protected void LoadsAt(float seconds, string scene)
    {
        To(seconds - 0.1f);
        Assert.Null(Host.Scene);
        To(seconds + 0.1f);
        Assert.Equal(scene, Host.Scene);
    }

    protected static void Hidden(params GameObject[] objects)
    {
        foreach (GameObject o in objects)
        {
            o.SetActive(false);
        }
    }

    protected static void Facing(Quaternion expected, Quaternion actual)
    {
        Vector3 forward = new Vector3(0, 0, 1), up = new Vector3(0, 1, 0);
        Assert.True((expected * forward - actual * forward).magnitude < 1e-3f && (expected * up - actual * up).magnitude < 1e-3f);
    }

    protected GameObject area;

    /// <summary>
    /// Jeff roaming, the player 10 ahead of him inside the area, and the flashlight off.
    /// </summary>
    protected JeffMovement Jeff()
    {
        JeffMovement jeff = Host.Spawn<JeffMovement>();
        jeff.ai = jeff.gameObject.AddComponent<NavMeshAgent>();
        jeff.player = player.transform;
        jeff.sightDistance = 20;
        jeff.spotted.SetActive(false);
        player.AddComponent<Collider>();
        player.transform.position = new Vector3(0, 0, 10);
        Host.Spawn<Flashlight>();
        area = Host.Spawn<jeffArea>().gameObject;
        Host.Enter(player, area);
        Host.Run(0.1f);
        return jeff;
    }
}
