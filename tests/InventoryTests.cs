using System.Linq;
using GridEditor;
using UnityEngine;
using Xunit;

public class InventoryTests
{
    static Shell World(params string[] _lines)
    {
        Scene.World();
        Shell shell = new Shell();
        foreach (string line in _lines)
        {
            shell.Execute(line);
        }
        return shell;
    }

    [Fact]
    public void TheBackpackListsEachCategoryWithCountsOnTheTabs()
    {
        Shell shell = World("Player1 AddItemToBackpack herbRed true", "Player1 AddItemToBackpack herbRed true", "Player1 AddItemToBackpack bladeSword true",
            "Player1 AddItemToBackpack armorLeather true", "Player1 InventoryToggleSequence true", "wait 0.1");
        System.Console.WriteLine(shell.Show());
    }
}
