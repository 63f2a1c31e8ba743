/*
 * Checks that RC2A turns a one-based row and column into a cell name.
 */
using Invo26;

namespace Invo26.Tests;

public class UtilsTests
{
    /// <summary>
    /// Columns run A to Z, then AA for 27 and AAA for 703.
    /// </summary>
    [Theory]
    [InlineData(1, 1, "A1")]
    [InlineData(4, 26, "Z4")]
    [InlineData(2, 27, "AA2")]
    [InlineData(9, 703, "AAA9")]
    public void RC2AGivesTheCellName(int row, int col, string name) => Assert.Equal(name, Utils.RC2A(row, col));
}
