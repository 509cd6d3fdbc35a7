/// <summary>
/// The kind of reward a MultiChoose offers.
/// </summary>
public enum ChooseType
{
    Item,
    EquipItemCombat,
    LaunchBoatItem,
    Life,
    Chaos,
    Scourge,
    Lore,
    ModArmor,
    ModResist,
    ModEvade,
    ModMaxHealth,
    ModMaxFocus,
    ModToughness,
    ModFortitude,
    ModTalent,
    ModVitality,
    ModQuickness,
    ModAwareness,
    ModLuck,
}
