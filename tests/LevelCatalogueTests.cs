/*
 * Checks level lookup and obstacle-slot lookup on the built-in level data. Indices past 36 keep
 * returning the same level instance as index 36. A slot resolves to its fixed id, to a name from
 * the initial pool, or to null past the last slot.
 */
using System.Collections.Generic;
using System.Linq;
using Gameplay.Level;
using Xunit;

public class LevelCatalogueTests
{
    [Fact]
    public void GetLevelGivesTheLevelAtTheIndexAndRepeatsTheLastPastTheEnd()
    {
        var config = new Config();

        Assert.Equal(ObstacleNames.BlockFiveSpike, config.GetLevel(0).ObstaclesConfig.ObstacleSlots[0].FixedId);
        Assert.Equal(Levels.Level11().ObstaclesConfig.ObstaclesCount, config.GetLevel(10).ObstaclesConfig.ObstaclesCount);
        Assert.Same(config.GetLevel(36), config.GetLevel(37));
        Assert.Same(config.GetLevel(36), config.GetLevel(500));
    }

    [Fact]
    public void GetObstacleIdServesFixedAndPooledSlotsAndNullPastThem()
    {
        var obstacles = Levels.Level1().ObstaclesConfig;
        var pool = ObstacleNames.InitialObstacles;
        var allButLast = pool.Take(pool.Count - 1).ToList();

        Assert.Equal(ObstacleNames.BlockFiveSpike, obstacles.GetObstacleId(0, new List<string>()));
        // With every pool name but the last in the list, slots 1 and 2 both resolve to that last
        // name.
        Assert.Equal(pool.Last(), obstacles.GetObstacleId(1, allButLast));
        Assert.Equal(pool.Last(), obstacles.GetObstacleId(2, allButLast));
        Assert.Contains(obstacles.GetObstacleId(1, pool.ToList()), pool);
        Assert.Null(obstacles.GetObstacleId(3, new List<string>()));
    }
}
