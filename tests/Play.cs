using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the example's scenes as the example does, a line of input a frame.</summary>
static class Play {
    public static void Load(int scene) {
        Scenes.Register();
        Engine.Start(scene);
    }

    /// <summary>Runs the frames and returns all that they changed.</summary>
    public static List<string> Frames(int count, string line = "") =>
        Enumerable.Range(0, count).SelectMany(_ => Program.Step(line)).ToList();

    public static T Find<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();
}
