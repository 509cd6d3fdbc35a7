using System.Linq;
using GridEditor;
using UnityEngine;
using Xunit;

public class NewGameTests
{
    [Fact]
    public void CharacterCreationShowsOneSlotACharacterAfterThePanOnTheBuiltBoard()
    {
        Scene.CharacterCreation();
        uiStartGame start = uiStartGame.Instance;
        Assert.True(GameFlowMC.Instance.m_IsMapReady);
        Assert.Equal(FTK_realm.ID.Plains, FTKHub.Instance.m_StartPOI.m_HexLand.GetRealm());
        Assert.Equal(3, GameLogic.Instance.GetPOIList(MiniHexInfo.MiniHexType.Town).Count);
        Assert.True(SelectScreenCamera.Instance.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("complete"));
        Assert.True(start.m_CreateCharacterRoot.m_UIRoot.gameObject.activeInHierarchy);
        Assert.Equal(start.m_ActualMaxCharCount, start.m_CreateUIs.Count);
        Assert.All(start.m_CreateUIs, ui => Assert.Equal(PhotonNetwork.player.ID, ui.m_PhotonID));

        Shell shell = new Shell();
        shell.Execute("Slot0/m_CreateUIPrefab(Clone) SetName Alice");
        shell.Execute("Slot1/m_CreateUIPrefab(Clone) SetClass scholar");
        shell.Execute("Slot2/m_CreateUIPrefab(Clone) Randomize");
        Assert.Equal("Alice", start.m_CreateUIs[0].m_PlayerNameInput.text);
        Assert.Equal("Scholar", start.m_CreateUIs[1].m_ClassName.text);
        shell.Execute("Slot0/m_CreateUIPrefab(Clone) SetReady true");
        shell.Execute("Slot1/m_CreateUIPrefab(Clone) SetReady true");
        start.EnterFahrul();
        Assert.False(start.m_GameStarted);
        Assert.False(start.m_EnterFahrulButton.gameObject.activeSelf);
        shell.Execute("Slot2/m_CreateUIPrefab(Clone) SetReady true");
        Assert.True(start.m_EnterFahrulButton.gameObject.activeSelf);
        Assert.False(start.m_RandomizePartyButton.GetComponent<UnityEngine.UI.Button>().interactable);
    }

    [Fact]
    public void EnteringTheWorldPutsTheCharactersOnTheStartTownAndBeginsTheFirstTurn()
    {
        Scene.World();
        HexLand start = FTKHub.Instance.m_StartPOI.m_HexLand;
        CharacterOverworld[] cows = FTKHub.Instance.m_CharacterOverworlds.ToArray();
        Assert.Equal(3, cows.Length);
        Assert.All(cows, cow => Assert.Same(start, cow.m_HexLand));
        Assert.Equal(cows, start.m_PlayersInHex.OrderBy(c => c.m_FTKPlayerID.TurnIndex));
        FTK_playerGameStart blacksmith = FTK_playerGameStartDB.GetDB().GetEntry(FTK_playerGameStart.ID.blacksmith);
        Assert.Equal(blacksmith.m_MaxHealth, cows[0].m_CharacterStats.m_HealthCurrent);
        Assert.Equal(blacksmith.m_Gold, cows[0].m_CharacterStats.m_Gold);

        CharacterOverworld first = GameLogic.Instance.GetCurrentCOW();
        Assert.Same(cows[GameFlow.Instance.m_StartTurnIndex], first);
        Assert.True(first.m_CharacterStats.m_IsMyTurn);
        Assert.Equal("Activate", first.m_TurnEngage.ActiveStateName);
        Assert.Single(cows, cow => cow.m_CharacterStats.m_IsMyTurn);
        Assert.False(SelectScreenCamera.Instance.gameObject.activeSelf);
    }
}
