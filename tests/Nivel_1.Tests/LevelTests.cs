// Nivel_1's jobs, played in the example's level.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// xUnit makes a new instance per test, so the constructor resets the checkpoint index and axes,
/// captures console output and loads the level. Time.time and Program's statics are not reset.
/// </summary>
public class LevelTests
{
    StringWriter output = new StringWriter();

    public LevelTests()
    {
        Checkpoint.lastCheckpointIndex = -1;
        Input.axes.Clear();
        Console.SetOut(output);
        Program.Load();
    }

    static Transform Player { get { return Nivel.current.protagonista; } }

    static void Walk(float axis, float hz, float seconds)
    {
        Input.axes["Horizontal"] = axis;
        Program.Run(hz, seconds);
    }

    /// <summary>
    /// args are hz, seconds, then name=value axes; every shown string must appear in the captured
    /// output.
    /// </summary>
    [Theory]
    [InlineData("0 3", "colour black")]
    [InlineData("0.75 3", "sound red at (8.00, 2.00)\ncolour red")]
    [InlineData("1.5 3", "colour green")]
    [InlineData("3 3", "colour blue")]
    [InlineData("0 6 Horizontal=1", "checkpoint at (9.00, 0.50)\ncheckpoint 1 trigger reach\n(9.00, 1.50)", "(10.90, 0.50) facing right, checkpoint 1", "sound paso")]
    [InlineData("0.75 8 Horizontal=1", "(15.00, 0.50) facing right, checkpoint 1, wave meter gone")]
    [InlineData("0 0.5 Horizontal=-1 Jump=1", "(-2.40, 3.16) facing left")]
    [InlineData("0 3 Horizontal=1 Jump=1", "sound aterrizar at (8.10, 0.59)")]
    public void ExampleShowsTheJob(string args, params string[] shown)
    {
        Program.Main(args.Split(' '));
        Assert.All(shown, s => Assert.Contains(s, output.ToString()));
    }

    [Fact]
    public void WavedColourShowsInImagesParticlesAndColourObjects()
    {
        // Stands still for 100 frames with the mouse waving at 3 Hz, which the theory data shows
        // as blue.
        Walk(0, 3, 2);
        Cromometro m = Cromometro.current;
        Assert.Equal(new[] { 0.3f, 0.3f, 0.3f, 1 }, new[] { m.black, m.red, m.green, m.blue }.Select(i => i.color.a));
        Assert.Equal(ControlColor.blue, Player.GetComponentInChildren<ParticleSystem>().startColor);
        ObjetoColor[] o = Nivel.current.GetComponentsInChildren<ObjetoColor>();
        Assert.All(o, k => Assert.True(k.GetComponent<Collider2D>().enabled));
        Assert.Equal(new Color(0, 1, 1), o[1].GetComponent<SpriteRenderer>().color);
        // Then 150 frames at 0.75 Hz, which the theory data shows as red.
        Program.Run(0.75f, 3);
        Assert.All(o, k => Assert.False(k.GetComponent<Collider2D>().enabled));
        Assert.Equal(new Color(0, 0, 1, 0.3f), o[0].GetComponent<SpriteRenderer>().color);
    }

    [Fact]
    public void ObjectTurningSolidOnThePlayerRestartsAtTheLastCheckpoint()
    {
        // Walks right at 5 units/s for 120 frames under a red wave, then stands still with the
        // wave stopped.
        Walk(1, 0.75f, 2.4f);
        Walk(0, 0, 2);
        // Expects the player back at checkpoint 1's x of 9, checked to whole units.
        Assert.Equal(9, Player.position.x, 0);
        Assert.True(Player.localScale.x < 0);
    }

    [Fact]
    public void CheckpointReachedLaterKeepsTheFurthestIndex()
    {
        Input.axes["Jump"] = 1;
        Walk(1, 0, 2.5f);
        Input.axes.Clear();
        SpriteRenderer first = Nivel.current.checkpoints[0].GetComponent<SpriteRenderer>();
        Assert.Equal(0.1f, first.color.r);
        // Walking back left recrosses checkpoint 0, yet the index stays 1.
        Walk(-1, 0, 2.5f);
        Assert.Equal(0.7f, first.color.r);
        Assert.Equal(1, Checkpoint.lastCheckpointIndex);
    }

    [Fact]
    public void SoundCopyGoesAfterItsClip()
    {
        // One frame first, so the scene's Awake and Start have run.
        Walk(0, 0, 0.02f);
        Nivel.PlayAudio(Cromometro.current.audioRed);
        // 30 frames, or 0.6 s, outlast the 0.5 s clips that Program.Clip makes.
        Program.Run(0, 0.6f);
        Assert.DoesNotContain(Engine.objects, g => g.GetComponent<AudioSource>() != null);
    }

    [Fact]
    public void SceneryMovesEveryFrame()
    {
        // Two 0.02 s frames; after them the world's z angle is expected to be 2.
        Walk(0, 0, 0.04f);
        Assert.Equal(new Vector3(8 + 2 * Mathf.Sin(0.1f), 6, 0), Engine.objects.Single(g => g.name == "nube").transform.position);
        Assert.Equal(2, Engine.objects.Single(g => g.name == "mundo").transform.eulerAngles.z);
    }
}
