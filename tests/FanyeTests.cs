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

public class SmokeTests
{
    [Fact]
    public void LevelZeroStartsWithChosenCards()
    {
        Game.Battle(0, null, 0, 1);
        Assert.Equal(2, First.gameState);
        Assert.Equal(250, Game.First.Sun);
        Game.Do("click Card 1", "click gezi 0 2");
        Game.Do("wait 1");
        Assert.Single(GameObject.FindGameObjectsWithTag("LivePlant"));
    }
}
