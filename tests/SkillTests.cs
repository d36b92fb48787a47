using UnityEngine;
using Xunit;

public class SkillTests : Play
{
    [Fact]
    public void DragonNeckAndPointerFollowTheMouse()
    {
        Do("mouse 1050 500", "wait 0.1");
        Assert.InRange(X("Dragon"), 3, 5);
        Assert.InRange(X("Neck"), 1, 2);
        Assert.Equal(10, X("Pointer"), 2);

        var seen = Do("wait 3", "look");
        Assert.Equal(10, X("Dragon"), 1);
        Assert.InRange(X("Neck"), 9, 10);
        Assert.Contains("system cursor hidden", seen);
    }
}
