using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class FanyeTests
{
    [Fact]
    public void ClickShowsTheOtherPageAndHidesItsOwn()
    {
        Host.Reset();
        var mine = new GameObject("page1");
        var other = new GameObject("page2");
        other.SetActive(false);
        var button = new GameObject("next");
        button.transform.SetParent(mine.transform);
        var f = button.AddComponent<fanye>();
        f.mine = mine;
        f.click = other;
        Host.Step();
        Host.Press(button);
        Host.Step();
        Assert.True(other.activeSelf);
        Assert.False(mine.activeSelf);
    }
}
