/*
 * xUnit tests that drive game scripts through the host's frame loop and check what they produce.
 * Each test builds objects, often through Level from the statically imported Game, then advances
 * frames with EngineHost.Frame and asserts on text, transforms or recorded values. Pebble keeps
 * spawn positions in one static list shared by every instance, so the ball test clears it before
 * stepping.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game;

public class ScriptTests
{
    [Fact]
    public void Levelnum_shows_saved_and_next_level()
    {
        Level(1);
        PlayerPrefs.SetInt("level", 5);
        EngineHost.Frame();
        levelnum num = Menu.Find("slider").GetComponent<levelnum>();
        // The tuple checks both labels together: the saved level 5 and the next level 6.
        Assert.Equal(("5", "6"), (num.levelnum1.text, num.levelnum2.text));
    }

    [Fact]
    public void Camera_follows_the_player_and_orbits_5_degrees_a_frame()
    {
        Transform body = Level(1).transform;
        camera rig = new GameObject("rig").AddComponent<camera>();
        rig.player = body;
        rig.transform.position = body.position - new Vector3(0, 0, 5);
        EngineHost.Frame();
        Assert.Equal(body.position, Camera.main.transform.position);
        rig.StartOrbit();
        EngineHost.Frame();
        Vector3 arm = rig.transform.position - body.position;
        // After one orbit frame, the 5-unit arm behind the player has turned 5 degrees: x = -5·sin
        // 5° ≈ -0.4358 and z = -5·cos 5° ≈ -4.9810, both to four decimals.
        Assert.Equal(-5 * Math.Sin(5 * Mathf.Deg2Rad), arm.x, 4);
        Assert.Equal(-5 * Math.Cos(5 * Mathf.Deg2Rad), arm.z, 4);
    }

    [Fact]
    public void Spiner_turns_its_angles_every_frame()
    {
        Level(1);
        EngineHost.Frame();
        EngineHost.Frame();
        // For a pure Y rotation, the quaternion's y equals sin(angle/2), so two frames totalling 9
        // degrees give sin 4.5° ≈ 0.0785.
        Assert.Equal(Math.Sin(9 * Mathf.Deg2Rad / 2), GameObject.Find("obstacle").transform.rotation.y, 4);
    }

    [Fact]
    public void SampleTargetsController_shows_fps_and_restarts_states()
    {
        GameObject g = new GameObject("samples");
        SampleTargetsController c = g.AddComponent<SampleTargetsController>();
        c.framerate = g.AddComponent<Text>();
        c.leftAnim = g.AddComponent<Animator>();
        EngineHost.Frame(0.02f);
        // A 0.02-second frame gives 1 / 0.02 = 50 frames per second.
        Assert.Equal("FPS: 50", c.framerate.text);
        c.PlayLeftAnimation("wave");
        // The index [^1] reads the newest entry the animator recorded.
        Assert.Equal("wave", c.leftAnim.told[^1]);
    }

    class Pebble : MonoBehaviour
    {
        public static readonly List<Vector3> placed = new List<Vector3>();
        void Awake() => placed.Add(transform.position);
    }

    [Fact]
    public void Ballspos_puts_a_ball_on_each_vertex()
    {
        GameObject prefab = new GameObject("pebble");
        prefab.SetActive(false);
        prefab.AddComponent<Pebble>();
        prefab.SetActive(true);
        ballspos b = new GameObject("shape").AddComponent<ballspos>();
        b.ball = prefab;
        b.mesh = new Mesh { vertices = new[] { new Vector3(1, 0, 0), new Vector3(0, 2, 0) } };
        // Activating the prefab runs its Awake, so clearing here drops the prefab's own entry and
        // leaves only the spawned copies.
        Pebble.placed.Clear();
        EngineHost.Frame(0.5f);
        // Each vertex is expected to rise by 0.5 in y, so (1,0,0) becomes (1,0.5,0) and (0,2,0)
        // becomes (0,2.5,0).
        Assert.Equal(new[] { new Vector3(1, .5f, 0), new Vector3(0, 2.5f, 0) }, Pebble.placed);
        Assert.Equal(Pebble.placed, b.mesh.vertices);
    }

    [Fact]
    public void LinearAlgebraUtility_projects_onto_the_segment()
    {
        Vector3 from = new Vector3(0, 0, 0), to = new Vector3(10, 0, 0);
        // Points past either end clamp to it. (-3,2,0) gives the start point, and (4,5,1) drops
        // straight onto (4,0,0).
        Assert.Equal(from, Dreamteck.LinearAlgebraUtility.ProjectOnLine(from, to, new Vector3(-3, 2, 0)));
        Assert.Equal(new Vector3(4, 0, 0), Dreamteck.LinearAlgebraUtility.ProjectOnLine(from, to, new Vector3(4, 5, 1)));
        Assert.Equal(to, Dreamteck.LinearAlgebraUtility.ProjectOnLine(from, to, new Vector3(12, -1, 0)));
        // Only the distance along the line counts here: 2.5 of 10 gives 0.25.
        Assert.Equal(0.25f, Dreamteck.LinearAlgebraUtility.InverseLerp(from, to, new Vector3(2.5f, 7, 0)));
    }
}
