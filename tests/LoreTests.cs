/*
 * Checks lore entries: whether an entry is affordable against the lore total, unlocking, reveal
 * from the saved state or the cloud table, DLC ownership through the platform, and which of these
 * survive rebuilding the title scene. Every test works on the shared LorePersistence and
 * PublishPlatform singletons, so the DLC check restores ownership in a finally block. The
 * constructor builds the title scene for each test instance and keeps the returned value for the
 * restart test.
 */
using GridEditor;
using UnityEngine;
using Xunit;

public class LoreTests
{
    /// <summary>
    /// Value returned by Scene.Title; it is put back into Application.persistentDataPath before the
    /// rebuild, so the restarted scene reads the same saved data.
    /// </summary>
    private readonly string m_Data;

    public LoreTests()
    {
        m_Data = Scene.Title();
    }

    [Fact]
    public void AnEntryIsAffordableFromItsCostAndStaysUnlocked()
    {
        FTK_loreItem smith = FTK_loreItemDB.Get(FTK_loreItem.ID.heroBlacksmith);
        // One below the cost, then exactly the cost: the check is inclusive, so an entry costing N
        // is affordable at N lore but not at N-1.
        LorePersistence.Instance.SetLore(smith.GetLoreCost() - 1);
        Assert.False(smith.CanAfford());
        LorePersistence.Instance.SetLore(smith.GetLoreCost());
        Assert.True(smith.CanAfford());

        Assert.False(smith.IsUnlock());
        smith.Unlock();
        Assert.True(smith.IsUnlock());
        // Unlocking one entry leaves the other entries locked.
        Assert.False(FTK_loreItemDB.Get(FTK_loreItem.ID.heroHunter).IsUnlock());
    }

    [Fact]
    public void RevealComesFromTheSavedStateOrTheCloudAndDlcFromThePlatform()
    {
        FTK_loreItem town = FTK_loreItemDB.Get(FTK_loreItem.ID.placeTown);
        FTK_loreItem shrine = FTK_loreItemDB.Get(FTK_loreItem.ID.placeShrine);
        Assert.False(town.IsReveal());
        LorePersistence.Instance.Reveal(FTK_loreItem.ID.placeTown);
        Assert.True(town.IsReveal());

        Assert.False(shrine.IsCloudAvailable() || shrine.IsReveal());
        // The cloud flag alone is enough to make the shrine count as revealed, and clearing it
        // hides the shrine again.
        LorePersistence.Instance.m_CloudAvailable[FTK_loreItem.ID.placeShrine] = true;
        Assert.True(shrine.IsCloudAvailable() && shrine.IsReveal());
        LorePersistence.Instance.m_CloudAvailable[FTK_loreItem.ID.placeShrine] = false;
        Assert.False(shrine.IsCloudAvailable() || shrine.IsReveal());
        LorePersistence.Instance.m_CloudAvailable[FTK_loreItem.ID.heroHunter] = true;
        // The same flag on this hero entry does not reveal it.
        Assert.False(FTK_loreItemDB.Get(FTK_loreItem.ID.heroHunter).IsReveal());

        FTK_loreItem wyrm = FTK_loreItemDB.Get(FTK_loreItem.ID.creatureWyrm);
        Assert.False(wyrm.m_OptionalDLC);
        Assert.False(FTK_dlcDB.Get(wyrm.m_DLC).IsPurchased());
        PublishPlatform.Instance.SetOwnedForTest(wyrm.m_DLC, true);
        try
        {
            Assert.True(FTK_dlcDB.Get(wyrm.m_DLC).IsPurchased());
        }
        finally
        {
            // Resetting in finally keeps a failed assertion from leaving the DLC owned for later
            // tests.
            PublishPlatform.Instance.SetOwnedForTest(wyrm.m_DLC, false);
        }
    }

    [Fact]
    public void LoreUnlocksAndRevealsAreKeptAcrossARunButCloudStateIsNot()
    {
        LorePersistence.Instance.SetLore(30);
        LorePersistence.Instance.m_PendingLorePoints = 5;
        // Committing moves the pending points into the total: 30 plus 5 pending gives the 35 read
        // after the restart, and pending drops to 0.
        LorePersistence.Instance.CommitPendingLores();
        Assert.Equal(0, LorePersistence.Instance.m_PendingLorePoints);
        FTK_loreItemDB.Get(FTK_loreItem.ID.heroHunter).Unlock();
        LorePersistence.Instance.Reveal(FTK_loreItem.ID.placeTown);
        LorePersistence.Instance.m_CloudAvailable[FTK_loreItem.ID.placeShrine] = true;

        // Resets the engine loop and rebuilds the title scene on the same data path to act as a
        // new run. The unlock, the reveal and the total carry over, but the shrine's cloud flag
        // does not.
        EngineLoop.Reset();
        Application.persistentDataPath = m_Data;
        TitleScene.Build();
        EngineLoop.RunFrame();

        Assert.Equal(35, LorePersistence.Instance.GetLore());
        Assert.True(FTK_loreItemDB.Get(FTK_loreItem.ID.heroHunter).IsUnlock());
        Assert.True(FTK_loreItemDB.Get(FTK_loreItem.ID.placeTown).IsReveal());
        Assert.False(FTK_loreItemDB.Get(FTK_loreItem.ID.placeShrine).IsReveal());
    }
}
