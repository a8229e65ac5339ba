/*
 * Loads scene 1 and checks each weapon through the player: pistol firing, sway and reload, the
 * rifle's held fire, reload and knife, the melee swings and their damage, the switcher's movement
 * settings and crouch, and the cursor lock. The helpers load the scene and pick a weapon, then
 * wait a fixed number of frames before the test acts.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WeaponTests {
    static PlayerStatus Status => Play.Find<PlayerStatus>("First Person Controller");

    static GunController Pistol() {
        Play.Load(1);
        Play.Frames(15);
        return Play.Find<GunController>("Weapon0");
    }

    static WeaponController Rifle() {
        Play.Load(1);
        Play.Frames(1, "Alpha2");
        Play.Frames(27);
        return Play.Find<WeaponController>("Weapon1");
    }

    static void Melee() {
        Play.Load(1);
        Play.Frames(1, "Alpha3");
        Play.Frames(12);
    }

    /// <summary>
    /// Returns the health the enemy lost when one swing lands with the enemy at the given height
    /// and z 3.
    /// </summary>
    static int MeleeDamage(float enemyHeight, string swing, float frameTime = 0.02f) {
        Melee();
        Engine.FrameTime = frameTime;
        var enemy = Play.Find<EnemyController>("Enemy");
        enemy.transform.position = new Vector3(0, enemyHeight, 3);
        Play.Frames(1, swing);
        // Waits about 0.24 seconds of game time whatever the frame time: 12 frames at 0.02, 60 at
        // 0.004 and 5 at 0.05, as 4.8 rounds to 5.
        Play.Frames((int)System.Math.Round(0.24 / frameTime));
        return 100 - enemy.Health;
    }

    [Fact]
    public void PistolFiresSwaysAndShowsItsAmmo() {
        GunController gun = Pistol();
        Play.Frames(1, "Mouse0");
        Assert.Equal(8, gun.localzd);
        Assert.True(Status.IsActive);
        Assert.Equal(50, Status.Level);
        Assert.Equal(0.1, Status.Ratio, 3);
        Play.Frames(5, "W");
        Assert.Equal("8", Play.Find<Text>("ammotxt").text);
        Assert.Equal(-0.01f, gun.transform.localPosition.z, 3);
    }

    [Fact]
    public void PistolReloadsFromTheReserveAsFarAsItGoes() {
        GunController gun = Pistol();
        gun.localzd = 3;
        Play.Frames(1, "R");
        Play.Frames(14);
        // A clip of 3 refilled to 9 takes 6 from the reserve of 36 the HUD shows on load, leaving
        // 30; with only 4 in reserve the clip reaches 7 and the reserve 0.
        Assert.Equal((9, 30), (gun.localzd, gun.ReserveAmmo));
        gun.localzd = 3;
        gun.ReserveAmmo = 4;
        Play.Frames(1, "R");
        Play.Frames(14);
        Assert.Equal((7, 0), (gun.localzd, gun.ReserveAmmo));
        Assert.Equal("0", Play.Find<Text>("ammomtxt").text);
    }

    [Fact]
    public void PistolClicksEmptyOnlyWhenBothAreOut() {
        GunController gun = Pistol();
        gun.localzd = 0;
        // An empty clip with reserve left makes a shot start the reload clip; the empty click is
        // expected only with both counts at 0, 14 frames later.
        Assert.Contains("Weapon0: clip \"reload xba\" started", Play.Frames(1, "Mouse0"));
        gun.ReserveAmmo = 0;
        gun.localzd = 0;
        Play.Frames(14);
        Assert.Contains("Weapon0: sound \"empty click\"", Play.Frames(1, "Mouse0"));
    }

    [Fact]
    public void RifleFiresWhileHeldEverySixthFrameAndReloads() {
        WeaponController rifle = Rifle();
        // Thirteen held frames leave 35, three below the 38 a reload restores, so shots fall on
        // frames 1, 7 and 13.
        Play.Frames(13, "Mouse0");
        Assert.Equal(35, rifle.localzd);
        Play.Frames(1);
        Play.Frames(1, "R");
        Play.Frames(30);
        Assert.Equal((38, 111), (rifle.localzd, rifle.currentReserve));
        Assert.Equal("111", Play.Find<Text>("ammomtxt").text);
    }

    [Theory]
    [InlineData(0.02f)]
    [InlineData(0.004f)]
    [InlineData(0.05f)]
    public void RifleKnifeTakes100FromABodyInReachOnceAtAnyFrameRate(float frameTime) {
        Rifle();
        Engine.FrameTime = frameTime;
        var enemy = Play.Find<EnemyController>("Enemy");
        enemy.transform.position = new Vector3(0, 1.5f, 3);
        Play.Frames(1, "Mouse1");
        // Waits about 0.12 seconds: 6, 30 or 2 frames, as 0.12 / 0.05 = 2.4 rounds to 2; the knife
        // must take exactly 100 in that time.
        Play.Frames((int)System.Math.Round(0.12 / frameTime));
        Assert.Equal(0, enemy.Health);
    }

    [Fact]
    public void MeleeAlternatesSwingsWhileHeld() {
        Melee();
        var swings = Play.Frames(40, "Mouse0").Where(c => c.Contains("clip \"hit")).ToList();
        Assert.Equal(new[] { "hit1", "hit2", "hit1" }, swings.Take(3).Select(c => c.Split('"')[1].Substring(0, 4)));
        Assert.Equal("—", Play.Find<Text>("ammotxt").text);
    }

    [Fact]
    public void MeleeDamageDependsOnWhereItLands() {
        // Higher hits do less damage, 150, 75 and 37, each about half the one before; Mouse1 takes
        // 100 low down, and the middle value holds at both other frame times.
        Assert.Equal(150, MeleeDamage(0.8f, "Mouse0"));
        Assert.Equal(75, MeleeDamage(1.5f, "Mouse0"));
        Assert.Equal(37, MeleeDamage(2.2f, "Mouse0"));
        Assert.Equal(100, MeleeDamage(0.8f, "Mouse1"));
        Assert.Equal(75, MeleeDamage(1.5f, "Mouse0", 0.004f));
        Assert.Equal(75, MeleeDamage(1.5f, "Mouse0", 0.05f));
    }

    [Fact]
    public void SwitcherChoosesSwapsAndCrouches() {
        Play.Load(1);
        var switcher = Play.Find<WeaponSwitcher>("First Person Controller");
        CharacterMotorMovement movement = Play.Find<CharacterMotor>("First Person Controller").movement;
        Play.Frames(1, "Alpha2");
        Assert.Equal(8, movement.maxForwardSpeed);
        Play.Frames(1, "Q");
        Assert.Equal((true, false, false), (switcher.Weapon0.active, switcher.Weapon1.active, switcher.Weapon2.active));
        Assert.Equal((7f, 25f), (movement.maxBackwardsSpeed, movement.gravity));
        Play.Frames(1, "Alpha3");
        Assert.Equal((9f, 20f), (movement.maxSidewaysSpeed, movement.gravity));
        Play.Frames(1, "Alpha1");
        Transform camera = GameObject.Find("Main Camera").transform;
        // Crouching halves the forward speed from 7 to 3.5 and lowers the camera from 0.5 to -0.4;
        // twelve frames after release both are back.
        Play.Frames(12, "LeftControl");
        Assert.Equal(-0.4f, camera.localPosition.y, 3);
        Assert.Equal(3.5f, movement.maxForwardSpeed);
        Play.Frames(12);
        Assert.Equal(0.5f, camera.localPosition.y, 3);
        Assert.Equal(7, movement.maxForwardSpeed);
    }

    [Fact]
    public void EscapeFreesTheCursorAndAClickLocksIt() {
        Play.Load(1);
        Play.Frames(1);
        Assert.Equal((false, true), (Screen.showCursor, Screen.lockCursor));
        Play.Frames(1, "Escape");
        // Cursor state is read one frame after each key or click.
        Play.Frames(1);
        Assert.Equal((true, false), (Screen.showCursor, Screen.lockCursor));
        Play.Frames(1, "Mouse0");
        Play.Frames(1);
        Assert.Equal((false, true), (Screen.showCursor, Screen.lockCursor));
    }
}
