using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JoinTests
{
    [Fact]
    public void BothPlayersHoldingLoadsTheMatch()
    {
        Scenes.Start();
        Scenes.Run(2, KeyCode.X, KeyCode.RightArrow);
        Scenes.Run(2);
        Assert.Equal("RandomRuns | BALLS: 6 | 0 | 0", Scenes.Describe());
    }
}
