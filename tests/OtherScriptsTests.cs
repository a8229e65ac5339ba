using UnityEngine;
using Xunit;

public class OtherScriptsTests {
    [Fact]
    public void TimedDestroyerTakesItsTargetAfterTtlFrames() {
        Play.Load(2);
        GameObject target = GameObject.Find("Target");
        Play.Frames(199);
        Assert.Contains(target, Engine.Scene);
        Assert.Contains("Target destroyed", Play.Frames(1));
        Assert.DoesNotContain(target, Engine.Scene);
        Assert.DoesNotContain(Play.Frames(1), c => c.Contains("Exception"));
    }
}
