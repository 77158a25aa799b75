/*
 * Runs Program.Main with name=value arguments, captures its console output, and checks the scene
 * objects that hold a Rigidbody after the run: their count, position, rotation and velocity. Run
 * reads the static scene state left by the last Main, so each call must finish before the next one
 * starts.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// One class: the stand-in's scene is static.
public class JobTests
{
    StringWriter output;

    /// <summary>
    /// The output writer is kept so tests can search Main's console text, and only objects holding
    /// a Rigidbody are returned.
    /// </summary>
    GameObject[] Run(params string[] args)
    {
        Console.SetOut(output = new StringWriter());
        Program.Main(args);
        return SceneManager.objects.Where(o => o.components.Any(c => c is Rigidbody)).ToArray();
    }

    static float Min(Vector3 v) => Math.Min(v.x, Math.Min(v.y, v.z));

    [Fact]
    public void PushTowardDiagonal()
    {
        var body = Run("maxSpawns=2", "timeToSpawn=1", "frames=2").Single();
        Vector3 p = body.transform.position, v = body.components.OfType<Rigidbody>().Single().velocity;
        // v.x over v.normalized.x is the speed, and times 60 undoes the 1/60 step, so this bounds
        // the acceleration when a single frame's AddForce built the velocity.
        Assert.InRange(v.x / v.normalized.x * 60, 99.9f, 8000.1f);
        // k is how far along v from p the x and y coordinates meet, and t is their shared value
        // there, so the checks below require the velocity to point ahead at a point on the x=y=z
        // diagonal between 0 and 1.
        float k = (p.y - p.x) / (v.x - v.y), t = p.x + k * v.x;
        Assert.True(k > 0 && t > -0.01f && t < 1.01f);
        Assert.Equal(t, p.z + k * v.z, 2);
    }

    [Fact]
    public void TimedSpawning()
    {
        // Twenty frames last a third of a second, and two spawns are expected with a 0.25 interval
        // and a cap of 3.
        Assert.Equal(2, Run("maxSpawns=3", "timeToSpawn=0.25", "frames=20").Length);
        Assert.Empty(Run("maxSpawns=0", "frames=5"));
    }

    [Fact]
    public void BurstSpawning()
    {
        // After two frames all but one of the seven are expected.
        Assert.Equal(6, Run("maxSpawns=7", "spawnAllButOneAtOnce=true", "frames=2").Length);
        Assert.Equal(7, Run("maxSpawns=7", "spawnAllButOneAtOnce=true", "closeWhenFinished=true").Length);
    }

    [Fact]
    public void RandomPlacement()
    {
        var bodies = Run("maxSpawns=30", "closeWhenFinished=true").Select(b => b.transform);
        Assert.Equal(30, bodies.Select(b => b.position.x).Distinct().Count());
        // Every component of each of the four differences must be at least 0, so position lies in
        // the box set by Scene0 and each angle lies from 0 to 360.
        Assert.All(bodies, b => Assert.True(new[] { b.position - new Vector3(-10, 5, -10), new Vector3(10, 15, 10) - b.position, b.rotation.eulerAngles, 360 * Vector3.one - b.rotation.eulerAngles }.Min(Min) >= 0));
    }

    [Fact]
    public void OrderedPlacement()
    {
        var bodies = Run("maxSpawns=10", "closeWhenFinished=true", "isRandomlyPositioned=false");
        Assert.Equal(new[] { 1.5f, 3, 4.5f, 6, 7.5f, 9, 10.5f, 12, 0, 1.5f }, bodies.Select(b => b.transform.position.x));
        Assert.Equal(2, bodies[8].transform.position.z);
    }

    [Fact]
    public void FinishAndQuit()
    {
        Assert.Equal(3, Run("maxSpawns=3", "closeWhenFinished=true").Length);
        Assert.Contains("quit after", output.ToString());
    }

    [Fact]
    public void FinishAndRestart()
    {
        Assert.InRange(Run("maxSpawns=2", "frames=100").Length, 0, 2);
        // Splitting into more than three pieces means at least three loads, so the scene restarted
        // at least twice.
        Assert.True(output.ToString().Split("scene 0 loaded").Length > 3);
    }
}
