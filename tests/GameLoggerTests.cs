/*
 * Checks GameLogger: past its maximum the oldest entries go, the rest serialize to JSON, and
 * printing puts the static log first.
 */
using FTKLog;
using Newtonsoft.Json.Linq;
using Xunit;

public class GameLoggerTests
{
    [Fact]
    public void EntriesAreNumberedAndTheOldestDroppedPastTheMaximum()
    {
        GameLogger log = new GameLogger(2);
        log.AddToStaticLog("game started");
        for (int i = 0; i < 3; i++)
        {
            log.AddNewLogEntry(new CombatActionLogEntry(LogGroup.Combat));
            log.AddEventToActiveLogEntry("attack " + i);
        }
        JArray json = JArray.Parse(log.SerializeLogInfo());
        Assert.Equal(2, json.Count);
        // Three entries against a maximum of two: entry 0 goes, leaving indices 1 and 2 in order.
        Assert.Equal(1, (int)json[0]["m_LogIndex"]);
        Assert.Equal(2, (int)json[1]["m_LogIndex"]);
        Assert.Equal("attack 2", (string)json[1]["m_LogEntryEvents"][0]);
        Assert.Equal("Combat", (string)json[1]["m_LogGroup"]);
        // Complete is left out of the JSON, while the active entry still reports it false.
        Assert.Null(json[1]["Complete"]);
        Assert.True(log.ActiveLogEntry.m_LogIndex == 2 && !log.ActiveLogEntry.Complete);
    }

    [Fact]
    public void StaticLogIsKeptAndPrinted()
    {
        GameLogger log = new GameLogger(1);
        log.AddToStaticLog("entered editor");
        log.AddNewLogEntry(new CombatActionLogEntry(LogGroup.Combat));
        log.AddNewLogEntry(new CombatActionLogEntry(LogGroup.Combat));
        System.Collections.Generic.List<string> lines = new System.Collections.Generic.List<string>();
        UnityEngine.Application.LogCallback hook = (m, s, t) => lines.Add(m);
        UnityEngine.Application.logMessageReceived += hook;
        log.PrintLogToOutput();
        UnityEngine.Application.logMessageReceived -= hook;
        // With a maximum of one, only the second entry, index 1, is printed after the static log,
        // and with no events it adds one line.
        Assert.Equal(new[] { "STATIC LOG", "entered editor", "LOG #1" }, lines);
    }
}
