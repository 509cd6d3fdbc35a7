/*
 * Tests the lore store reached from the title screen. xUnit builds a new instance for every test,
 * so the constructor sets up a fresh store each time. It loads the title scene, sets the lore
 * balance to 15, reveals three entries, unlocks heroHunter, marks lore as new and then clicks the
 * store button. m_Store keeps the opened store, and Card finds a card by its lore ID. The tests
 * cover the browse layout, selection, an affordable purchase and an unaffordable one.
 */
using System.Linq;
using GridEditor;
using StartGameFE;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class LoreStoreTests
{
    private readonly uiLoreStore m_Store;

    public LoreStoreTests()
    {
        Scene.Title();
        uiStartGame.Instance.OnPrepareToDie();
        // Half a second of engine time runs between OnPrepareToDie and ShowStartPage.
        EngineLoop.RunSeconds(0.5f);
        uiStartGame.Instance.ShowStartPage();
        // 15 lore covers the Blacksmith's cost of 10 but not the Scholar's. After the Blacksmith
        // is bought, 5 lore covers neither the Scholar nor the town entry.
        LorePersistence.Instance.SetLore(15);
        LorePersistence.Instance.Reveal(FTK_loreItem.ID.heroBlacksmith);
        LorePersistence.Instance.Reveal(FTK_loreItem.ID.heroScholar);
        LorePersistence.Instance.Reveal(FTK_loreItem.ID.placeTown);
        // heroHunter is unlocked through the lore database rather than revealed, so its card shows
        // as already bought.
        FTK_loreItemDB.Get(FTK_loreItem.ID.heroHunter).Unlock();
        // SetNewLore raises the new-lore flag, and opening the store resets the NEW_LORE
        // preference to 0, which the first test checks.
        GameLogic.Instance.SetNewLore();
        EventSystem.Click(Shell.Find("m_MainScreen/LoreStoreButton"));
        EngineLoop.RunFrame();
        m_Store = uiStartGame.Instance.m_LoreStore;
    }

    private uiLoreCard Card(FTK_loreItem.ID _id)
    {
        // Single throws unless exactly one card under the store has this ID.
        return m_Store.m_LoreRoot.GetComponentsInChildren<uiLoreCard>().Single(c => c.m_LoreItem.m_ID == _id.ToString());
    }

    [Fact]
    public void BrowseListsARowPerPriorityInTheCodesOrderWithEachCardsState()
    {
        Assert.Equal(0, PlayerPrefs.GetInt(MainScreen.NEW_LORE));
        Assert.Equal("15", m_Store.m_LoreTotal.text);
        // Each row becomes its header text followed by its card IDs in display order.
        string[][] rows = m_Store.m_LoreRoot.Cast<Transform>()
            .Select(r => r.GetComponentsInChildren<uiLoreCard>().Select(c => c.m_LoreItem.m_ID).Prepend(r.GetComponentInChildren<Text>().text).ToArray()).ToArray();
        Assert.Equal(new[]
        {
            new[] { "Heroes", "heroHunter", "heroBlacksmith", "heroScholar", "placeTown" },
            new[] { "Creatures", "creatureWolf", "creatureSprite" },
        }, rows);

        uiLoreCard hunter = Card(FTK_loreItem.ID.heroHunter), smith = Card(FTK_loreItem.ID.heroBlacksmith), sprite = Card(FTK_loreItem.ID.creatureSprite);
        Assert.True(hunter.m_BackerBought.gameObject.activeSelf && !hunter.m_CostRoot.gameObject.activeSelf && !hunter.m_LockedImage.gameObject.activeSelf);
        Assert.True(smith.m_CostRoot.gameObject.activeSelf && !smith.m_BackerBought.gameObject.activeSelf);
        Assert.Equal("10", smith.m_CostDisplay.text);
        Assert.Same(m_Store.m_LoreTagValue, smith.m_CostImage.sprite);
        Assert.Same(m_Store.m_LoreTagCantAfford, Card(FTK_loreItem.ID.heroScholar).m_CostImage.sprite);
        // An unrevealed card shows the lock image with lock icon 0, hides its artwork and shows no
        // cost. The bought Hunter card still carries lock icon 1 on its hidden lock image.
        Assert.True(sprite.m_LockedImage.gameObject.activeSelf && !sprite.m_LoreImage.gameObject.activeSelf && !sprite.m_CostRoot.gameObject.activeSelf);
        Assert.Same(FTKUI.Instance.m_LoreLockIcons[0], sprite.m_LockedImage.sprite);
        Assert.Same(FTKUI.Instance.m_LoreLockIcons[1], hunter.m_LockedImage.sprite);
    }

    [Fact]
    public void SelectHighlightsTheCardDeselectsTheLastAndShowsItsCategoryAndItemCard()
    {
        uiLoreCard hunter = Card(FTK_loreItem.ID.heroHunter), wolf = Card(FTK_loreItem.ID.creatureWolf);
        // The Hunter card starts out highlighted. Selecting another card clears both its highlight
        // and its m_Selected flag. An unrevealed card such as the Wolf still shows its category
        // description, but the item title reads "Hidden".
        Assert.True(hunter.m_Highlight.gameObject.activeSelf);
        wolf.Select();
        EngineLoop.RunFrame();
        Assert.False(hunter.m_Selected || hunter.m_Highlight.gameObject.activeSelf);
        Assert.True(wolf.m_Selected && wolf.m_Highlight.gameObject.activeSelf);
        Assert.Equal("What waits in the wilds.", m_Store.m_CategoryDescription.text);
        Assert.Equal("Hidden", m_Store.m_ItemDisplay.m_Title.text);
        Card(FTK_loreItem.ID.heroBlacksmith).Select();
        Assert.Equal("The people who set out before you.", m_Store.m_CategoryDescription.text);
        Assert.Equal("The Blacksmith", m_Store.m_ItemDisplay.m_Title.text);
    }

    [Fact]
    public void BuyAsksWithCostAndTitleThenYesUnlocksAndTakesTheCostAndNoChangesNothing()
    {
        uiLoreCard smith = Card(FTK_loreItem.ID.heroBlacksmith), town = Card(FTK_loreItem.ID.placeTown);
        uiLoreConfirm confirm = m_Store.m_ConfirmHud;
        smith.Select();
        // Clicking a selected card that the player can afford opens the Yes/No prompt with the
        // cost and title. No closes it and changes nothing.
        EventSystem.Click(smith.gameObject);
        EngineLoop.RunFrame();
        Assert.True(confirm.gameObject.activeSelf && confirm.m_ChoiceButtons.gameObject.activeSelf && !confirm.m_OkayButtons.gameObject.activeSelf);
        Assert.Equal("Spend 10 lore on The Blacksmith?", confirm.m_TextDisplay.text);
        confirm.OnNo();
        Assert.False(confirm.gameObject.activeSelf || smith.m_LoreItem.IsUnlock());
        Assert.Equal("15", m_Store.m_LoreTotal.text);

        // The statistic's Value can be null, so it is read as 0 in that case.
        int unlocked = StatsAchievements.StatsAchievements.GetPlayerStatistic(FTK_statistic.ID.STAT_LORE_ENTRIES_UNLOCKED).Value ?? 0;
        EventSystem.Click(smith.gameObject);
        EventSystem.Click(confirm.m_ChoiceButtons.Find("Yes").gameObject);
        EngineLoop.RunFrame();
        Assert.True(smith.m_LoreItem.IsUnlock());
        // Yes spends 10 of the 15 lore, leaving 5. The Town card's tag switches to can't-afford,
        // and input focus returns to the store.
        Assert.Equal(5, LorePersistence.Instance.GetLore());
        Assert.Equal("5", m_Store.m_LoreTotal.text);
        Assert.Equal(unlocked + 1, StatsAchievements.StatsAchievements.GetPlayerStatistic(FTK_statistic.ID.STAT_LORE_ENTRIES_UNLOCKED).Value);
        Assert.True(smith.m_BackerBought.gameObject.activeSelf && !smith.m_CostRoot.gameObject.activeSelf);
        Assert.Same(m_Store.m_LoreTagCantAfford, town.m_CostImage.sprite);
        Assert.True(FTKInput.Instance.IsFocus(m_Store));
    }

    [Fact]
    public void TooDearShowsTheNotEnoughPromptAndOkayChangesNothing()
    {
        uiLoreCard scholar = Card(FTK_loreItem.ID.heroScholar);
        uiLoreConfirm confirm = m_Store.m_ConfirmHud;
        // The Scholar costs more than 15 lore, so clicking it opens the single Okay prompt
        // instead. Okay closes the prompt, leaves the balance at 15 and returns focus to the
        // store.
        EventSystem.Click(scholar.gameObject);
        Assert.True(confirm.m_OkayButtons.gameObject.activeSelf && !confirm.m_ChoiceButtons.gameObject.activeSelf);
        Assert.Equal("Lore Spend Not Enough", confirm.m_TextDisplay.text);
        EventSystem.Click(confirm.m_OkayButtons.Find("Okay").gameObject);
        EngineLoop.RunFrame();
        Assert.False(confirm.gameObject.activeSelf || scholar.m_LoreItem.IsUnlock());
        Assert.Equal(15, LorePersistence.Instance.GetLore());
        Assert.Same(m_Store.m_LoreTagCantAfford, scholar.m_CostImage.sprite);
        Assert.True(FTKInput.Instance.IsFocus(m_Store));
    }
}
