/*
 * Checks that strokes are counted per hole and in a running total, that holes out of range add
 * nothing, and that Reset zeroes both.
 */
using Xunit;

public class GameDataTests
{
    [Fact]
    public void StrokesCountPerHoleAndInTotalUntilReset()
    {
        GameData.Reset();
        GameData.AddStroke(0);
        GameData.AddStroke(2);
        GameData.AddStroke(2);
        // The tutorial's -1 and a hole past the last one are ignored.
        GameData.AddStroke(-1);
        GameData.AddStroke(3);
        // One stroke on hole 0 and two on hole 2 give {1, 0, 2} and a total of 3.
        Assert.Equal(new[] { 1, 0, 2 }, GameData.HoleStrokes);
        Assert.Equal(3, GameData.TotalStrokes);

        GameData.Reset();
        Assert.Equal(new[] { 0, 0, 0 }, GameData.HoleStrokes);
        Assert.Equal(0, GameData.TotalStrokes);
    }
}
