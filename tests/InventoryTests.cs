/*
 * Tests the backpack inventory screen and its right-click popup menu by sending text commands to a
 * Shell against a live scene, then checking both the text that Execute returns and the game state
 * underneath. Each test calls World, which rebuilds the scene and then calls Open to give the
 * current character its items and open the inventory. After that it clicks menu buttons and reads
 * results back through Cur, Other, Count and Enabled. The Lists and Menu path prefixes are shared
 * by every test, so renaming a UI object breaks all of them together.
 */
using System.Linq;
using GridEditor;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class InventoryTests
{
    /// <summary>
    /// The tests address icons under this prefix as "Category/m_ItemIcon(Clone)#n" and drop the #n
    /// suffix when only one icon of that name is left in the list.
    /// </summary>
    const string Lists = "FTKUI/m_PlayerInventory/m_Backpack/Lists/";
    const string Menu = "FTKUI/m_PopupMenu/m_DisplayRoot/";

    /// <summary>
    /// Scene.World must run before Open so that Cur and the added items belong to the freshly built
    /// world rather than to the previous test's world.
    /// </summary>
    static Shell World(params string[] _items)
    {
        Scene.World();
        return Open(_items);
    }

    /// <summary>
    /// The first character gets the items and opens its inventory.
    /// </summary>
    static Shell Open(params string[] _items)
    {
        Shell shell = new Shell();
        foreach (string item in _items)
        {
            shell.Execute(Cur.name + " AddItemToBackpack " + item + " true");
        }
        shell.Execute(Cur.name + " InventoryToggleSequence true");
        shell.Execute("wait 0.1");
        return shell;
    }

    /// <summary>
    /// Cur is read again on every access because the current character changes whenever a turn
    /// ends. Other returns the first character that is not current, and LINQ's First throws if
    /// there is no such character.
    /// </summary>
    static CharacterOverworld Cur { get { return GameLogic.Instance.GetCurrentCOW(); } }

    static CharacterOverworld Other { get { return FTKHub.Instance.m_CharacterOverworlds.First(c => c != Cur); } }

    /// <summary>
    /// Reads the count from the inventory data model rather than from the UI.
    /// </summary>
    static int Count(CharacterOverworld _cow, PlayerInventory.ContainerID _id, FTK_itembase.ID _item)
    {
        return _cow.m_PlayerInventory.Get(_id).GetItemCount(_item);
    }

    /// <summary>
    /// A button counts as enabled only if it is both active in the hierarchy and interactable, so a
    /// hidden menu entry also reads as disabled.
    /// </summary>
    static bool Enabled(string _button)
    {
        GameObject b = Shell.Find(Menu + _button);
        return b.activeInHierarchy && b.GetComponent<Button>().interactable;
    }

    [Fact]
    public void TheBackpackListsEachCategoryWithItsCountOnTheTabAndTheMiniInventoryTheSame()
    {
        // The two red herbs share one entry, so the All tab counts 3 entries even though the
        // character holds 4 items.
        Shell shell = World("herbRed", "herbRed", "bladeSword", "armorLeather");
        string screen = shell.Show();
        Assert.Contains(Lists + "All/m_ItemIcon(Clone)#0/Name: \"Red Herb (2)\"", screen);
        Assert.Contains(Lists + "All/m_ItemIcon(Clone)#1/Name: \"Sword (1)\"", screen);
        Assert.Contains(Lists + "All/m_ItemIcon(Clone)#2/Name: \"Leather Armor (1)\"", screen);
        Assert.Contains("m_PlayerInventory/Tabs/All/Count: \"3\"", screen);
        Assert.Contains("m_PlayerInventory/Tabs/Herbs/Count: \"1\"", screen);
        Assert.Contains("m_PlayerInventory/Tabs/Magics/Count: \"0\"", screen);

        // The text returned after the tab click shows a "+" line for the Weapons list and a "-"
        // line for the All list, and the test matches both.
        string weapons = shell.Execute("click m_PlayerInventory/Tabs/Weapons");
        Assert.Contains("+ " + Lists + "Weapons/m_ItemIcon(Clone)/Name: \"Sword (1)\"", weapons);
        Assert.Contains("- " + Lists + "All/m_ItemIcon(Clone)#0", weapons);

        // The mini inventory's label has no space before the count, unlike the backpack label
        // above.
        string mini = shell.Execute("FTKUI/m_PlayerMiniInventory ShowMiniInventory " + Cur.name);
        Assert.Contains("m_PlayerMiniInventory/m_Backpack/Lists/All/m_ItemIcon(Clone)#0/Name: \"Red Herb(2)\"", mini);
        Assert.Equal(3, FTKUI.Instance.m_PlayerMiniInventory.m_Backpack.GetItemCountInCat(uiPlayerInventory.BackpackCatagory.All));
        Assert.Equal(1, FTKUI.Instance.m_PlayerMiniInventory.m_Backpack.GetItemCountInCat(uiPlayerInventory.BackpackCatagory.Armors));
    }

    [Fact]
    public void EquippingSwapsWhatTheSlotHeldBackIntoTheBackpackAndUnequippingReturnsIt()
    {
        Shell shell = World("bladeSword", "bladeAxe");
        // The sword is equipped first. Once it leaves the backpack, the only icon left is the axe,
        // which is why the next right-click uses the path without #n.
        shell.Execute("rightclick " + Lists + "All/m_ItemIcon(Clone)#0");
        shell.Execute("click " + Menu + "Equip");
        shell.Execute("rightclick " + Lists + "All/m_ItemIcon(Clone)");
        // Equipping the axe into the occupied right hand sends the sword back, so the backpack
        // ends with 1 sword and 0 axes.
        string equip = shell.Execute("click " + Menu + "Equip");
        Assert.Contains("* FTKUI/m_PlayerInventory/Equipped/RightHand/m_ItemIcon(Clone)/Name: \"Axe\"", equip);
        Assert.Equal(1, Count(Cur, PlayerInventory.ContainerID.Backpack, FTK_itembase.ID.bladeSword));
        Assert.Equal(0, Count(Cur, PlayerInventory.ContainerID.Backpack, FTK_itembase.ID.bladeAxe));

        shell.Execute("rightclick Equipped/RightHand/m_ItemIcon(Clone)");
        // An equipped item's menu offers Unequip but none of Equip, Use or Sell.
        Assert.False(Enabled("Equip") || Enabled("Use") || Enabled("Sell"));
        string unequip = shell.Execute("click " + Menu + "Unequip");
        Assert.Contains("- FTKUI/m_PlayerInventory/Equipped/RightHand/m_ItemIcon(Clone)", unequip);
        // After unequipping, the sword and the axe are two distinct backpack entries.
        Assert.Equal(2, Cur.m_Backpack.m_CountDictionary.Count);
        Assert.False(FTKUI.Instance.m_PopupMenu.IsShowing(uiPopupMenu.MenuType.Equiped));
    }

    [Fact]
    public void UsingAnItemAppliesItsEffectAndUsesOneUpAndAnUnusableItemOffersNoUse()
    {
        Shell shell = World("herbRed", "herbRed", "bladeSword");
        // Health starts at 2 and ends at 7 after using one herb, so the herb heals 5 from this
        // starting value.
        Cur.m_CharacterStats.m_HealthCurrent = 2;
        shell.Execute("rightclick " + Lists + "All/m_ItemIcon(Clone)#0");
        Assert.True(Enabled("Use"));
        Assert.False(Enabled("Equip"));
        string use = shell.Execute("click " + Menu + "Use");
        Assert.Contains("Red Herb (1)", use);
        Assert.Equal(7, Cur.m_CharacterStats.m_HealthCurrent);

        shell.Execute("click " + Menu + "Close");
        // The herb stack of 1 is still icon #0, so #1 is the sword: it can be equipped but offers
        // no Use.
        shell.Execute("rightclick " + Lists + "All/m_ItemIcon(Clone)#1");
        Assert.False(Enabled("Use"));
        Assert.True(Enabled("Equip"));
    }

    [Fact]
    public void GivingPassesOneToTheChosenCharacterOnTheSameHex()
    {
        Shell shell = World("herbRed", "herbRed");
        shell.Execute("rightclick " + Lists + "All/m_ItemIcon(Clone)");
        // Give0 is the first give target, and its portrait must be the other character's texture.
        // One of the two herbs then moves over, leaving 1 with each character.
        Assert.Same(Other.GetPortraitTexture(), Shell.Find(Menu + "Give0/m_RawImage").GetComponent<RawImage>().texture);
        shell.Execute("click " + Menu + "Give0");
        Assert.Equal(1, Count(Cur, PlayerInventory.ContainerID.Backpack, FTK_itembase.ID.herbRed));
        Assert.Equal(1, Count(Other, PlayerInventory.ContainerID.Backpack, FTK_itembase.ID.herbRed));
    }

    [Fact]
    public void HidingAndUnhidingToggleTheArmorOnTheCharacter()
    {
        Shell shell = World("armorLeather");
        shell.Execute("rightclick " + Lists + "All/m_ItemIcon(Clone)");
        shell.Execute("click " + Menu + "Equip");
        shell.Execute("rightclick Equipped/Body/m_ItemIcon(Clone)");
        // Hide and Unhide are exclusive: only the entry matching the current m_HideArmor state is
        // enabled.
        Assert.False(Enabled("Unhide"));
        shell.Execute("click " + Menu + "Hide");
        Assert.True(Cur.m_HideArmor);
        shell.Execute("rightclick Equipped/Body/m_ItemIcon(Clone)");
        Assert.False(Enabled("Hide"));
        shell.Execute("click " + Menu + "Unhide");
        Assert.False(Cur.m_HideArmor);
    }

    [Fact]
    public void InTheTownSellingGivesTheSellValueForOneOfAStackAndBuyingTakesThePriceAndCanEquipAtOnce()
    {
        // The scene is built separately and the shop stock is replaced before Open, so the town
        // sells exactly 2 herbs and 1 leather armour.
        Scene.World();
        MiniHexInfo town = Cur.GetPOI();
        town.m_ShopItemStockCurrent = new ItemContainer();
        town.m_ShopItemStockCurrent.Add(FTK_itembase.ID.herbRed, 2);
        town.m_ShopItemStockCurrent.Add(FTK_itembase.ID.armorLeather, 1);
        Shell shell = Open("herbRed", "herbRed", "questRelic");
        CharacterStats stats = Cur.m_CharacterStats;
        stats.m_Gold = 100;
        // The items are listed in the order they were added, so #1 is questRelic, which offers no
        // Sell.
        shell.Execute("rightclick " + Lists + "All/m_ItemIcon(Clone)#1");
        Assert.False(Enabled("Sell"));
        shell.Execute("click " + Menu + "Close");
        shell.Execute("rightclick " + Lists + "All/m_ItemIcon(Clone)#0");
        // The sell price shown applies to one item from the stack: gold goes 100 → 105 and one
        // herb remains.
        Assert.Equal("Sell (5)", Shell.Find(Menu + "Sell/m_Text").GetComponent<Text>().text);
        shell.Execute("click " + Menu + "Sell");
        Assert.Equal(105, stats.m_Gold);
        Assert.Equal(1, Count(Cur, PlayerInventory.ContainerID.Backpack, FTK_itembase.ID.herbRed));
        shell.Execute("click " + Menu + "Close");

        shell.Execute("uiLocationMenuDisplay ShowLocationMenu");
        shell.Execute("click uiLocationMenuDisplay/m_Menu/m_EntryRoot/OnVisitShop");
        shell.Execute("rightclick uiBuyMenuHud/m_ItemTarget/m_ItemIcon(Clone)#0");
        Assert.True(FTKUI.Instance.m_PopupMenu.IsShowing(uiPopupMenu.MenuType.Shop));
        // BuyEquip is disabled for the herb because it cannot be equipped. Buying it takes the
        // shop price, brings the backpack back to 2 herbs and drops the shop stock from 2 to 1.
        Assert.False(Enabled("BuyEquip"));
        shell.Execute("click " + Menu + "Buy");
        Assert.Equal(105 - uiBuyMenuHud.Instance.GetShopItemCost(FTK_itembase.ID.herbRed), stats.m_Gold);
        Assert.Equal(2, Count(Cur, PlayerInventory.ContainerID.Backpack, FTK_itembase.ID.herbRed));
        Assert.Equal(1, town.m_ShopItemStockCurrent.GetItemCount(FTK_itembase.ID.herbRed));

        shell.Execute("click " + Menu + "Close");
        shell.Execute("rightclick uiBuyMenuHud/m_ItemTarget/m_ItemIcon(Clone)#1");
        // BuyEquip puts the armour straight into the Body container and never into the backpack.
        shell.Execute("click " + Menu + "BuyEquip");
        Assert.Equal(1, Count(Cur, PlayerInventory.ContainerID.Body, FTK_itembase.ID.armorLeather));
        Assert.Equal(0, Count(Cur, PlayerInventory.ContainerID.Backpack, FTK_itembase.ID.armorLeather));
        // The sell panel lists the backpack's remaining item kinds by name, in order.
        Assert.Equal(new[] { "herbRed", "questRelic" }, Shell.Find("FTKUI/uiBuyMenuHud/m_SellRoot").transform.Cast<Transform>().Select(t => t.name));
    }

    [Fact]
    public void AClickOutsideTheMenuOrCancelClosesItAndAClickOnItsBackgroundDoesNot()
    {
        Shell shell = World("herbRed");
        uiPopupMenu menu = FTKUI.Instance.m_PopupMenu;
        shell.Execute("rightclick " + Lists + "All/m_ItemIcon(Clone)");
        // A click on the menu's own Background keeps the menu open. A click on the popup root
        // outside the display root closes it, and Close deactivates the whole popup object.
        shell.Execute("click " + Menu + "Background");
        Assert.True(menu.IsShowing(uiPopupMenu.MenuType.Backpack));
        shell.Execute("click FTKUI/m_PopupMenu");
        Assert.False(menu.IsShowing(uiPopupMenu.MenuType.Backpack));
        shell.Execute("rightclick " + Lists + "All/m_ItemIcon(Clone)");
        shell.Execute("click " + Menu + "Close");
        Assert.False(menu.gameObject.activeSelf);
    }
}
