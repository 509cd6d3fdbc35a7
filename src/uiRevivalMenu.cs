using Google2u;

/// <summary>
/// The encounter menu's panel beside a fallen character: reviving opens the choice of whom to revive.
/// </summary>
public class uiRevivalMenu : SubPanelBaseBase
{
    public override void GenerateMenu(uiEncounterMenu _menu)
    {
        base.GenerateMenu(_menu);
        AddButton(new ButtonInfo { m_Display = FTKHub.Localized<TextMenu>("STR_buttonRevive"), m_Func = "Revive" });
    }

    public void Revive()
    {
        m_EncounterMenu.DisableMenu();
        FTKUI.Instance.m_ChooseRewardMenu.InitializeRevive(GameLogic.Instance.GetCurrentCOW(), m_EncounterMenu.m_ContinueFSM);
    }
}
