/*
 * Holds player state that other components read and change, such as Health, kill and death counts
 * and invulnerable time; its only per-frame work is counting InvulnerableTime down.
 */
using System;
using UnityEngine;
[Serializable]
public class PlayerStatus : MonoBehaviour
{
    public GameObject ObjectiveTarget;
    public bool IsActive;
    public double Ratio = 0;
    public double MaxRatio = 1;
    public double MinRatio;
    public Transform TargetTransform;
    public Rigidbody Body;
    public float mspeed;
    public bool IsLocked;
    public int Level;
    public bool IsFinished;
    public double KillCount = 0;
    public float lstime = 4;
    public int lsstyle;
    public int ScoreStep = 10;
    public int Health = 100;
    public float InvulnerableTime = 3;
    public Texture HealthIcon100;
    public Texture HealthIcon80;
    public Texture HealthIcon60;
    public Texture HealthIcon40;
    public Texture HealthIcon20;
    public Texture HealthIcon5;
    public int DeathCount;
    public int RetryCount;
    public bool IsDefeated;
    public bool IsVictory;
    public GameObject win;
    public GameObject failed;
    public void Start()
    {
    }
    public void Update()
    {
        // Subtracts each frame's duration and clamps at zero, so the default of 3 blocks enemy
        // hits for about three seconds after start.
        InvulnerableTime = Math.Max(0, InvulnerableTime - Time.deltaTime);
    }
    public void Main()
    {
    }
}
