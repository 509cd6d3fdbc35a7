using System.Linq;
using GridEditor;
using UnityEngine;
using Xunit;

public class LocationsTests
{
    static readonly Shell gShell = new Shell();

    static CharacterOverworld Cow { get { return GameLogic.Instance.GetCurrentCOW(); } }

    static T Place<T>(MiniHexInfo.MiniHexType _type, int _index = 0) where T : MiniHexInfo
    {
        return (T)GameLogic.Instance.GetPOIList(_type)[_index];
    }

    /// <summary>
    /// The current character stands on the location and its menu is shown, as the turn's step does.
    /// </summary>
    static void Visit(MiniHexInfo _poi)
    {
        HexLandID id = _poi.m_HexLand.GetHexLandID();
        gShell.Execute(Cow.name + " SnapToRPC " + id.m_BigIndex + " " + id.m_SmallIndex + " true true");
        gShell.Execute("uiLocationMenuDisplay ShowLocationMenu");
    }

    static string[] MenuEntries()
    {
        return uiLocationMenuDisplay.Instance.m_Menu.m_Entries.Select(e => e.name).ToArray();
    }

    [Fact]
    public void TownMenuSellsGivesQuestsAndServicesAtTheTownsPrice()
    {
        Scene.World();
        MiniHexTown town = Place<MiniHexTown>(MiniHexInfo.MiniHexType.Town);
        Visit(town);
        Assert.Equal(new[] { "OnVisitShop", "OnGetQuest", "OnTownService" }, MenuEntries());

        CharacterStats stats = Cow.m_CharacterStats;
        stats.m_Gold = 100;
        gShell.Execute("click uiLocationMenuDisplay/m_Menu/m_EntryRoot/OnVisitShop");
        int stock = town.m_ShopItemStockCurrent.GetItemCount(FTK_itembase.ID.pipeUpgrade);
        int price = FTKUtil.Price(FTK_itemsDB.GetDB().GetEntry(FTK_itembase.ID.pipeUpgrade)._goldValue, town.GetCostMultiplier(Cow));
        gShell.Execute("click FTKUI/uiBuyMenuHud/m_EntryRoot/pipeUpgrade");
        Assert.Equal(100 - price, stats.m_Gold);
        Assert.True(Cow.HasInventoryItem(FTK_itembase.ID.pipeUpgrade));
        Assert.Equal(stock - 1, town.m_ShopItemStockCurrent.GetItemCount(FTK_itembase.ID.pipeUpgrade));
        gShell.Execute("click FTKUI/uiBuyMenuHud/Close");

        int quest = town.m_QuestList[0];
        gShell.Execute("click uiLocationMenuDisplay/m_Menu/m_EntryRoot/OnGetQuest");
        gShell.Execute("click FTKUI/uiGetQuestMenu/m_EntryRoot/Quest" + quest);
        Assert.Contains(quest, stats.m_SideQuests);
        Assert.Empty(town.m_QuestList);

        stats.m_HealthCurrent = 1;
        gShell.Execute("click uiLocationMenuDisplay/m_Menu/m_EntryRoot/OnTownService");
        int healer = town.GetServiceCost(MiniHexServiceType.Healer, Cow, true);
        stats.m_Gold = healer - 1;
        EngineLoop.RunFrame();
        Assert.False(Shell.Find("FTKUI/uiTownServiceMenu/m_EntryRoot/Healer").GetComponent<UnityEngine.UI.Button>().interactable);
        stats.m_Gold = healer;
        EngineLoop.RunFrame();
        gShell.Execute("click FTKUI/uiTownServiceMenu/m_EntryRoot/Healer");
        Assert.Equal(0, stats.m_Gold);
        Assert.Equal(stats.MaxHealth, stats.m_HealthCurrent);
    }
}
