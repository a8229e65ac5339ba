/*
 * Serializable data holder pairing a GameObject with delay, hqOnly and yOffset settings.
 */
using System;
using UnityEngine;
[Serializable]
public class ExplosionPart
{
    public GameObject gameObject;
    public float delay = 0;
    public bool hqOnly = false;
    public float yOffset = 0;
}
