/*
 * Runs the scripts of scene 2 one by one: timed destruction, mouse look and local movement,
 * animation blending, an animator driven by keys, a texture movie and a bullet emitter.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class OtherScriptsTests {
    [Fact]
    public void TimedDestroyerTakesItsTargetAfterTtlFrames() {
        Play.Load(2);
        GameObject target = GameObject.Find("Target");
        Play.Frames(199);
        Assert.Contains(target, Engine.Scene);
        // The target must survive 199 frames and go on the 200th, and the frame after must report
        // no exception.
        Assert.Contains("Target destroyed", Play.Frames(1));
        Assert.DoesNotContain(target, Engine.Scene);
        Assert.DoesNotContain(Play.Frames(1), c => c.Contains("Exception"));
    }

    [Theory]
    [InlineData("Camera")]
    [InlineData("Cube")]
    public void MouseLooksWithPitchHeldAndWMovesInLocalSpace(string name) {
        Play.Load(2);
        Transform mover = GameObject.Find(name).transform;
        // Forty frames of MouseY=-1 reach x 0.5 to 0.52, about 60 degrees if the rotation is pitch
        // alone, and eighty frames the other way reach only the mirror value, so the pitch stops
        // at a limit.
        Play.Frames(40, "MouseY=-1");
        Assert.InRange(mover.localRotation.x, 0.5f, 0.52f);
        Play.Frames(80, "MouseY=1");
        Assert.InRange(mover.localRotation.x, -0.52f, -0.5f);
        Play.Load(2);
        mover = GameObject.Find(name).transform;
        Vector3 start = mover.position;
        // One frame of MouseX=30 turns the object so that ten frames of W move it 1 unit along
        // world x with z unchanged.
        Play.Frames(1, "MouseX=30");
        Play.Frames(10, "W");
        Assert.Equal(start.x + 1, mover.position.x, 2);
        Assert.Equal(start.z, mover.position.z, 2);
    }

    [Fact]
    public void BlendingPlaysActionsOverMovement() {
        Play.Load(2);
        var clips = Play.Find<Animation>("Character");
        Play.Frames(1, "W");
        Assert.True(clips.IsPlaying("Run"));
        Play.Frames(1, "W Mouse0");
        Assert.True(clips.IsPlaying("Attack") && clips.IsPlaying("Run"));
    }

    [Fact]
    public void LookAtControllerPlaysByKeyAndFollowsItsObject() {
        Play.Load(2);
        var animator = Play.Find<Animator>("Model");
        Play.Frames(1, "Alpha2");
        Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("player-vip-run"));
        Assert.Equal(GameObject.Find("Cube").transform.position.x, animator.lookAtPosition.x);
    }

    [Fact]
    public void MovieStepsThroughTheCellsAtFps() {
        Play.Load(2);
        Play.Frames(108);
        Vector2 offset = Play.Find<Renderer>("Quad").material.offset;
        Assert.Equal((0.25f, 0.5f), (offset.x, offset.y));
    }

    [Fact]
    public void EmitterShootsABulletAFrameThatFliesAndGoes() {
        Play.Load(2);
        Play.Frames(1);
        GameObject first = Engine.Scene.Single(g => g.name == "Bullet(Clone)");
        // The first bullet, counted among five after five frames, must also have shrunk, and must
        // be gone after thirteen.
        Play.Frames(4);
        Assert.Equal(5, Engine.Scene.Count(g => g.name == "Bullet(Clone)"));
        Assert.Equal(6.4f, first.transform.position.z, 2);
        Assert.True(first.transform.localScale.x < 0.5f);
        Play.Frames(8);
        Assert.DoesNotContain(first, Engine.Scene);
    }
}
