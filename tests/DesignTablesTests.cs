/*
 * Checks the design tables after Scene.Title: lookups by enum id and by upper-case name give the
 * same entry with its data file's values, and an unknown name gives None, -1 or null and logs
 * warnings.
 */
using System.Collections.Generic;
using GridEditor;
using UnityEngine;
using Xunit;

public class DesignTablesTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so Scene.Title runs before every one of them.
    /// </summary>
    public DesignTablesTests()
    {
        Scene.Title();
    }

    [Fact]
    public void EntryByIdAndByNameComesFromItsDataFile()
    {
        FTK_dungeonDoor door = FTK_dungeonDoorDB.Get(FTK_dungeonDoor.ID.stoneDoor);
        Assert.Equal("Stone Door", door.m_Display);
        Assert.Equal(FTK_slotOutput.ID.skilledDoorBash, door.m_SkilledBash);
        Assert.Same(door, FTK_dungeonDoorDB.Get("STONEDOOR"));

        FTK_deadAdventurer corpse = FTK_deadAdventurerDB.Get("corpseWaterA");
        Assert.Equal(FTK_deadAdventurer.SpawnOption.Ocean, corpse.m_Spawn);
        Assert.True(FTK_deadAdventurerDB.Get(FTK_deadAdventurer.ID.backer40).m_Backer);
        Assert.True(FTK_dungeonEncounterDB.GetDB().IsContain(FTK_dungeonEncounter.ID.SeaKingQuest));
        Assert.False(FTK_dlcDB.Get(FTK_dlc.ID.BackersPlus).IsPurchased());
        Assert.Equal("Helmet Pail", FTK_customizeHelmetDB.Get(FTK_customizeHelmet.ID.helmetBucket).GetDisplayName());
    }

    [Fact]
    public void UnknownNameGivesNoneAndNullWithWarnings()
    {
        List<string> warnings = new List<string>();
        Application.LogCallback onLog = (_condition, _stackTrace, _type) =>
        {
            if (_type == LogType.Warning)
            {
                warnings.Add(_condition);
            }
        };
        Application.logMessageReceived += onLog;
        try
        {
            Assert.Equal(FTK_dlc.ID.None, FTK_dlc.GetEnum("Sponsors"));
            Assert.Equal(-1, FTK_dlcDB.GetDB().GetIntFromID("Sponsors"));
            Assert.Null(FTK_dlcDB.Get("Sponsors"));
        }
        finally
        {
            // Unhooked in finally, so a failed assertion cannot leave the handler collecting
            // warnings from later tests.
            Application.logMessageReceived -= onLog;
        }
        // The exact count and order are checked, so a warning added to or dropped from these
        // lookups fails the test.
        Assert.Equal(new[] { "Sponsors- not found in FTK_dlc", "Sponsors- not found in FTK_dlc", "None - not found in FTK_dlcDB" }, warnings);
    }
}
