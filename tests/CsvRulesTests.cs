using UnityHost;
using Xunit;

// Every test drives the one engine stand-in (static state): they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The CSV rules every table rests on (CSVManager), through the game's own singleton.
public class CsvRulesTests
{
    [Fact]
    public void SplitCsvGridReadsRowsColumnsAndQuotedCells()
    {
        Engine.Reset();
        // A quoted cell keeps its comma and turns doubled quotes into one. The grid is indexed
        // [column, row].
        string[,] grid = CSVManager.instance.SplitCsvGrid("1,Sword,\"a, \"\"b\"\"\"\n2,Shield,\n");
        Assert.Equal("1", grid[0, 0]);
        Assert.Equal("Sword", grid[1, 0]);
        Assert.Equal("a, \"b\"", grid[2, 0]);
        Assert.Equal("2", grid[0, 1]);
        // The trailing newline adds no third row.
        Assert.Null(grid[0, 2]);
    }
}
