/*
 * Plays scene 1 frame by frame and checks the enemy against the player: its shots, the marks they
 * leave, its chase, its death and respawn, and a fall below the map. Each test calls Play.Load
 * first, since the engine's scene and clock are shared by all tests.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests {
    [Fact]
    public void ShotsHurtOnlyAfterTheInvulnerableTimeAndMarkTheWall() {
        Play.Load(1);
        var status = Play.Find<PlayerStatus>("First Person Controller");
        // Health must stay at 100 through 149 frames and drop somewhere in the next 250.
        Play.Frames(149);
        Assert.Equal(100, status.Health);
        Play.Frames(250);
        Assert.True(status.Health < 100);
        var marks = Engine.Scene.Where(g => g.name == "BulletMark(Clone)").ToList();
        Assert.NotEmpty(marks);
        Vector3 wall = GameObject.Find("Wall").transform.position;
        Assert.All(marks, m => Assert.InRange(Vector3.Distance(m.transform.position, wall), 49.9f, 50.1f));
    }

    [Fact]
    public void ChasesWhenFarThenDiesOnceAndRespawnsAtItsStart() {
        Play.Load(1);
        var enemy = Play.Find<EnemyController>("Enemy");
        var status = Play.Find<PlayerStatus>("First Person Controller");
        Play.Frames(10);
        // Ten frames after load the enemy has left z 35, the respawn spot checked below, by 0.1 to
        // 2 units.
        Assert.InRange(enemy.transform.position.z, 33, 34.9f);
        enemy.Health = 0;
        Assert.Contains("Model: state \"player-vip-death\" started", Play.Frames(10));
        Assert.Equal(1, status.KillCount);
        Assert.Equal(1, status.DeathCount);
        Assert.Equal(4, status.lstime);
        // Health stays at or below 0 through 68 frames after the kill and is back to 100 by frame
        // 70, with no second death counted.
        Play.Frames(58);
        Assert.True(enemy.Health <= 0);
        Play.Frames(2);
        Assert.Equal(100, enemy.Health);
        Assert.InRange(Vector3.Distance(enemy.transform.position, new Vector3(0, 1, 35)), 0, 0.2f);
        Assert.Equal(1, status.DeathCount);
    }

    [Fact]
    public void FallingBelowTheMapKills() {
        Play.Load(1);
        var enemy = Play.Find<EnemyController>("Enemy");
        Play.Frames(1);
        enemy.transform.position = new Vector3(0, -20, 35);
        Play.Frames(2);
        Assert.Equal(1, Play.Find<PlayerStatus>("First Person Controller").DeathCount);
    }
}
