/*
 * Checks that clicking the level select's next-page control swaps which page object exists in the
 * scene.
 */
using UnityEngine;
using Xunit;

public class FanyeTests
{
    [Fact]
    public void ClickShowsTheOtherPageAndHidesItsOwn()
    {
        Game.New("Xuanguan");
        Game.Do("click fanye next");
        Assert.NotNull(GameObject.Find("page 2"));
        Assert.Null(GameObject.Find("page 1"));
    }
}
