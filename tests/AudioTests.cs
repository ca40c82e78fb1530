/*
 * Checks Audio's sound objects against game time: each test starts in the Audio scene, Run
 * advances time, and a finished sound is gone, which its bool test shows. SE_close lasts 0.5 s, so
 * a single play is over by 0.7 s while a looping one stays.
 */
using UnityEngine;
using Xunit;

public class AudioTests : GameTest
{
    public AudioTests() { Scene("Audio"); }

    [Fact]
    public void PlaysUnderAudioOnceOrLooping()
    {
        var once = Audio.Play("Audios/SE_close", 1, false);
        var loop = Audio.Play("Audios/SE_button", 1, true);
        Assert.Equal("Audio", once.transform.parent.name);
        Assert.Equal("Audio/SE_close", once.name);
        Run(0.7f);
        Assert.False(once);
        Assert.True(loop);
        Assert.Equal(0.5f, Audio.AudioLength("Audios/SE_close"), 3);
    }

    [Fact]
    public void RepeatsCountTimesThenRunsTheActionAndGoes()
    {
        int done = 0;
        // The action comes after 1.4 s but by 1.8 s, which fits three plays of the 0.5 s clip for
        // a count of 2.
        var sound = Audio.Play("Audios/SE_close", 1, () => done++, 2);
        Run(1.4f);
        Assert.Equal(0, done);
        Run(0.4f);
        Assert.Equal(1, done);
        Assert.False(sound);
    }

    [Fact]
    public void DelayedPlayKeepsItsCount()
    {
        int done = 0;
        var sound = Audio.Play("Audios/SE_close", 1, () => done++, 1, 0.5f);
        Run(1.3f);
        Assert.Equal(0, done);
        Run(0.4f);
        Assert.Equal(1, done);
        Assert.False(sound);
    }

    [Fact]
    public void PlayByTimeGoesAfterItsTimeAndStopHoldsTheClip()
    {
        Audio.PlayByTime("Audios/SE_close", 0.2f);
        var held = Audio.Play("Audios/SE_button", 1, false);
        held.Stop();
        Assert.NotNull(GameObject.Find("Audio/SE_close"));
        Run(0.3f);
        Assert.Null(GameObject.Find("Audio/SE_close"));
        Run(0.5f);
        Assert.True(held);
        held.Play();
        Run(0.7f);
        Assert.False(held);
    }
}
