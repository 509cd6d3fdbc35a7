/*
 * Supplies the row identifiers for the TextMenu table as a nested enum in a second part of the
 * same partial class. The lookups in the other part cast a rowIds value to int and use it directly
 * as an index into the Rows list, and the string lookups first turn a name into a rowIds value
 * with Enum.Parse. The member order here must therefore match the order in which rows are stored
 * in Rows, one member per row. The two parts share no state beyond Rows, which must already be
 * filled before any lookup runs.
 */
using UnityEngine;

namespace Google2u {
    ///<summary>
    ///Enums based off "TextMenu"
    ///</summary>
    public  sealed partial class TextMenu : IGoogle2uDB {
        /// <summary>
        /// No member sets an explicit value, so each one is worth its position counting from zero.
        /// For example, STR_1PWarning is 0 and STR_adventure is 1, so GetRow("STR_adventure") reads
        /// Rows[1]. Inserting or reordering members shifts every later index and silently maps
        /// names to the wrong rows unless Rows is rebuilt in the same order. The list is not fully
        /// alphabetical: later members such as STR_buttonJapanese come after
        /// STR_YOU_HAVE_DISCONNECTED, so the row data must follow this same order.
        /// </summary>
        public enum rowIds {
			/// <summary>STR_1PWarning</summary>
			STR_1PWarning,
			/// <summary>STR_adventure</summary>
			STR_adventure,
			/// <summary>STR_adventureOptions</summary>
			STR_adventureOptions,
			/// <summary>STR_adventureType</summary>
			STR_adventureType,
			/// <summary>STR_areYouSureStatPenalty</summary>
			STR_areYouSureStatPenalty,
			/// <summary>STR_armor</summary>
			STR_armor,
			/// <summary>STR_armorCultistF</summary>
			STR_armorCultistF,
			/// <summary>STR_armorCultistM</summary>
			STR_armorCultistM,
			/// <summary>STR_armorDemonF</summary>
			STR_armorDemonF,
			/// <summary>STR_armorDemonM</summary>
			STR_armorDemonM,
			/// <summary>STR_armorNobleF</summary>
			STR_armorNobleF,
			/// <summary>STR_armorNobleM</summary>
			STR_armorNobleM,
			/// <summary>STR_armorPumpkinF</summary>
			STR_armorPumpkinF,
			/// <summary>STR_armorPumpkinM</summary>
			STR_armorPumpkinM,
			/// <summary>STR_armorSailorF</summary>
			STR_armorSailorF,
			/// <summary>STR_armorSailorM</summary>
			STR_armorSailorM,
			/// <summary>STR_assembleParty</summary>
			STR_assembleParty,
			/// <summary>STR_attackDamage</summary>
			STR_attackDamage,
			/// <summary>STR_audioSettings</summary>
			STR_audioSettings,
			/// <summary>STR_AUTH_FAIL_GOG</summary>
			STR_AUTH_FAIL_GOG,
			/// <summary>STR_AUTH_FAIL_STEAM</summary>
			STR_AUTH_FAIL_STEAM,
			/// <summary>STR_automatedBugDescription</summary>
			STR_automatedBugDescription,
			/// <summary>STR_autoSaveInfo1</summary>
			STR_autoSaveInfo1,
			/// <summary>STR_autoSaveInfo2</summary>
			STR_autoSaveInfo2,
			/// <summary>STR_availableQuests</summary>
			STR_availableQuests,
			/// <summary>STR_backpackAngel</summary>
			STR_backpackAngel,
			/// <summary>STR_backpackBarrel</summary>
			STR_backpackBarrel,
			/// <summary>STR_backpackBasket</summary>
			STR_backpackBasket,
			/// <summary>STR_backpackDemon</summary>
			STR_backpackDemon,
			/// <summary>STR_backpackKS</summary>
			STR_backpackKS,
			/// <summary>STR_backpackMerchant</summary>
			STR_backpackMerchant,
			/// <summary>STR_backpackNoble</summary>
			STR_backpackNoble,
			/// <summary>STR_backpackPelt</summary>
			STR_backpackPelt,
			/// <summary>STR_backpackPumpkin</summary>
			STR_backpackPumpkin,
			/// <summary>STR_backpackQuiver</summary>
			STR_backpackQuiver,
			/// <summary>STR_backpackSailor</summary>
			STR_backpackSailor,
			/// <summary>STR_backpackTreasureChest</summary>
			STR_backpackTreasureChest,
			/// <summary>STR_backpackWarrior</summary>
			STR_backpackWarrior,
			/// <summary>STR_battleButtonsDrawAttention</summary>
			STR_battleButtonsDrawAttention,
			/// <summary>STR_battleButtonsEliteFlee</summary>
			STR_battleButtonsEliteFlee,
			/// <summary>STR_battleButtonsEquipWeapon</summary>
			STR_battleButtonsEquipWeapon,
			/// <summary>STR_battleButtonsFlee</summary>
			STR_battleButtonsFlee,
			/// <summary>STR_battleButtonsLeaveCombat</summary>
			STR_battleButtonsLeaveCombat,
			/// <summary>STR_battleButtonsMagDmg</summary>
			STR_battleButtonsMagDmg,
			/// <summary>STR_battleButtonsNoFlee</summary>
			STR_battleButtonsNoFlee,
			/// <summary>STR_battleButtonsNoReload</summary>
			STR_battleButtonsNoReload,
			/// <summary>STR_battleButtonsPartyHeal</summary>
			STR_battleButtonsPartyHeal,
			/// <summary>STR_battleButtonsPartyHealGodsbeard</summary>
			STR_battleButtonsPartyHealGodsbeard,
			/// <summary>STR_battleButtonsPartyHealNoGodsbeard</summary>
			STR_battleButtonsPartyHealNoGodsbeard,
			/// <summary>STR_battleButtonsPhysDmg</summary>
			STR_battleButtonsPhysDmg,
			/// <summary>STR_battleButtonsRandomWeapon</summary>
			STR_battleButtonsRandomWeapon,
			/// <summary>STR_battleButtonsReloadWeapon</summary>
			STR_battleButtonsReloadWeapon,
			/// <summary>STR_battleButtonsRevive</summary>
			STR_battleButtonsRevive,
			/// <summary>STR_battleButtonsReviveInfo</summary>
			STR_battleButtonsReviveInfo,
			/// <summary>STR_battleButtonsSingleTarget</summary>
			STR_battleButtonsSingleTarget,
			/// <summary>STR_battleButtonsSplashDamage</summary>
			STR_battleButtonsSplashDamage,
			/// <summary>STR_battleButtonsSplashTargets</summary>
			STR_battleButtonsSplashTargets,
			/// <summary>STR_battleButtonsStandardAttack</summary>
			STR_battleButtonsStandardAttack,
			/// <summary>STR_battleButtonsTargetFriendly</summary>
			STR_battleButtonsTargetFriendly,
			/// <summary>STR_battleButtonsTargetGroup</summary>
			STR_battleButtonsTargetGroup,
			/// <summary>STR_battleButtonsTargetParty</summary>
			STR_battleButtonsTargetParty,
			/// <summary>STR_battleButtonsTargetSelf</summary>
			STR_battleButtonsTargetSelf,
			/// <summary>STR_battleButtonsYouMustReloadWeapon</summary>
			STR_battleButtonsYouMustReloadWeapon,
			/// <summary>STR_BattleWarning</summary>
			STR_BattleWarning,
			/// <summary>STR_BestServer</summary>
			STR_BestServer,
			/// <summary>STR_BlessingDesc</summary>
			STR_BlessingDesc,
			/// <summary>STR_BlessingTitle</summary>
			STR_BlessingTitle,
			/// <summary>STR_bugDescription</summary>
			STR_bugDescription,
			/// <summary>STR_bugformNote</summary>
			STR_bugformNote,
			/// <summary>STR_bugformTitle</summary>
			STR_bugformTitle,
			/// <summary>STR_buttonAccept</summary>
			STR_buttonAccept,
			/// <summary>STR_buttonActivate</summary>
			STR_buttonActivate,
			/// <summary>STR_buttonAll</summary>
			STR_buttonAll,
			/// <summary>STR_buttonAmbush</summary>
			STR_buttonAmbush,
			/// <summary>STR_buttonAscend</summary>
			STR_buttonAscend,
			/// <summary>STR_buttonAttack</summary>
			STR_buttonAttack,
			/// <summary>STR_buttonAttempt</summary>
			STR_buttonAttempt,
			/// <summary>STR_buttonAudio</summary>
			STR_buttonAudio,
			/// <summary>STR_buttonAvoid</summary>
			STR_buttonAvoid,
			/// <summary>STR_buttonBack</summary>
			STR_buttonBack,
			/// <summary>STR_buttonBackpack</summary>
			STR_buttonBackpack,
			/// <summary>STR_buttonBash</summary>
			STR_buttonBash,
			/// <summary>STR_buttonBuy</summary>
			STR_buttonBuy,
			/// <summary>STR_buttonBuyEquip</summary>
			STR_buttonBuyEquip,
			/// <summary>STR_buttonBuyIn</summary>
			STR_buttonBuyIn,
			/// <summary>STR_buttonCancel</summary>
			STR_buttonCancel,
			/// <summary>STR_buttonChinese</summary>
			STR_buttonChinese,
			/// <summary>STR_buttonChineseTrad</summary>
			STR_buttonChineseTrad,
			/// <summary>STR_buttonClass</summary>
			STR_buttonClass,
			/// <summary>STR_buttonClassInfo</summary>
			STR_buttonClassInfo,
			/// <summary>STR_buttonClimb</summary>
			STR_buttonClimb,
			/// <summary>STR_buttonCollect</summary>
			STR_buttonCollect,
			/// <summary>STR_buttonConfirm</summary>
			STR_buttonConfirm,
			/// <summary>STR_buttonConfirmReset</summary>
			STR_buttonConfirmReset,
			/// <summary>STR_buttonConnect</summary>
			STR_buttonConnect,
			/// <summary>STR_buttonConsume</summary>
			STR_buttonConsume,
			/// <summary>STR_buttonContinue</summary>
			STR_buttonContinue,
			/// <summary>STR_buttonControls</summary>
			STR_buttonControls,
			/// <summary>STR_buttonCreate</summary>
			STR_buttonCreate,
			/// <summary>STR_buttonCreateGame</summary>
			STR_buttonCreateGame,
			/// <summary>STR_buttonCustomArmor</summary>
			STR_buttonCustomArmor,
			/// <summary>STR_buttonCustomBackpack</summary>
			STR_buttonCustomBackpack,
			/// <summary>STR_buttonCustomHelmet</summary>
			STR_buttonCustomHelmet,
			/// <summary>STR_buttonCustomize</summary>
			STR_buttonCustomize,
			/// <summary>STR_buttonCustomSkin</summary>
			STR_buttonCustomSkin,
			/// <summary>STR_buttonDecipher</summary>
			STR_buttonDecipher,
			/// <summary>STR_buttonDefend</summary>
			STR_buttonDefend,
			/// <summary>STR_buttonDelete</summary>
			STR_buttonDelete,
			/// <summary>STR_buttonDescend</summary>
			STR_buttonDescend,
			/// <summary>STR_buttonDestroy</summary>
			STR_buttonDestroy,
			/// <summary>STR_buttonDevote</summary>
			STR_buttonDevote,
			/// <summary>STR_buttonDig</summary>
			STR_buttonDig,
			/// <summary>STR_buttonDisable</summary>
			STR_buttonDisable,
			/// <summary>STR_buttonDisableHelpers</summary>
			STR_buttonDisableHelpers,
			/// <summary>STR_buttonDisarmTrap</summary>
			STR_buttonDisarmTrap,
			/// <summary>STR_buttonDiscard</summary>
			STR_buttonDiscard,
			/// <summary>STR_buttonDisembark</summary>
			STR_buttonDisembark,
			/// <summary>STR_buttonDive</summary>
			STR_buttonDive,
			/// <summary>STR_buttonDrink</summary>
			STR_buttonDrink,
			/// <summary>STR_buttonDrop</summary>
			STR_buttonDrop,
			/// <summary>STR_buttonEasy</summary>
			STR_buttonEasy,
			/// <summary>STR_buttonEmbark</summary>
			STR_buttonEmbark,
			/// <summary>STR_buttonEnable</summary>
			STR_buttonEnable,
			/// <summary>STR_buttonEnableHelpers</summary>
			STR_buttonEnableHelpers,
			/// <summary>STR_buttonEndTurn</summary>
			STR_buttonEndTurn,
			/// <summary>STR_buttonEnglish</summary>
			STR_buttonEnglish,
			/// <summary>STR_buttonEnter</summary>
			STR_buttonEnter,
			/// <summary>STR_buttonEnterAlone</summary>
			STR_buttonEnterAlone,
			/// <summary>STR_buttonEnterParty</summary>
			STR_buttonEnterParty,
			/// <summary>STR_buttonEquip</summary>
			STR_buttonEquip,
			/// <summary>STR_buttonEscape</summary>
			STR_buttonEscape,
			/// <summary>STR_buttonExit</summary>
			STR_buttonExit,
			/// <summary>STR_buttonExitDesktop</summary>
			STR_buttonExitDesktop,
			/// <summary>STR_buttonExitMain</summary>
			STR_buttonExitMain,
			/// <summary>STR_buttonExitNoSave</summary>
			STR_buttonExitNoSave,
			/// <summary>STR_buttonExplore</summary>
			STR_buttonExplore,
			/// <summary>STR_buttonFastTravel</summary>
			STR_buttonFastTravel,
			/// <summary>STR_buttonFight</summary>
			STR_buttonFight,
			/// <summary>STR_buttonFightScourge</summary>
			STR_buttonFightScourge,
			/// <summary>STR_buttonFrench</summary>
			STR_buttonFrench,
			/// <summary>STR_buttonFTK</summary>
			STR_buttonFTK,
			/// <summary>STR_buttonGamble</summary>
			STR_buttonGamble,
			/// <summary>STR_buttonGameOptions</summary>
			STR_buttonGameOptions,
			/// <summary>STR_buttonGerman</summary>
			STR_buttonGerman,
			/// <summary>STR_buttonGive</summary>
			STR_buttonGive,
			/// <summary>STR_buttonGiveTo</summary>
			STR_buttonGiveTo,
			/// <summary>STR_buttonHairColor</summary>
			STR_buttonHairColor,
			/// <summary>STR_buttonHard</summary>
			STR_buttonHard,
			/// <summary>STR_buttonHeal</summary>
			STR_buttonHeal,
			/// <summary>STR_buttonHealer</summary>
			STR_buttonHealer,
			/// <summary>STR_buttonHelmet</summary>
			STR_buttonHelmet,
			/// <summary>STR_buttonHelp</summary>
			STR_buttonHelp,
			/// <summary>STR_buttonHide</summary>
			STR_buttonHide,
			/// <summary>STR_buttonHonor</summary>
			STR_buttonHonor,
			/// <summary>STR_buttonHouseRules</summary>
			STR_buttonHouseRules,
			/// <summary>STR_buttonHouseRulesInfo</summary>
			STR_buttonHouseRulesInfo,
			/// <summary>STR_buttonIdentify</summary>
			STR_buttonIdentify,
			/// <summary>STR_buttonIgnite</summary>
			STR_buttonIgnite,
			/// <summary>STR_buttonIgnore</summary>
			STR_buttonIgnore,
			/// <summary>STR_buttonInvestigate</summary>
			STR_buttonInvestigate,
			/// <summary>STR_buttonItalian</summary>
			STR_buttonItalian,
			/// <summary>STR_buttonJoin</summary>
			STR_buttonJoin,
			/// <summary>STR_buttonJournal</summary>
			STR_buttonJournal,
			/// <summary>STR_buttonLand</summary>
			STR_buttonLand,
			/// <summary>STR_buttonLaunch</summary>
			STR_buttonLaunch,
			/// <summary>STR_buttonLeave</summary>
			STR_buttonLeave,
			/// <summary>STR_buttonLoadGame</summary>
			STR_buttonLoadGame,
			/// <summary>STR_buttonLocalCoop</summary>
			STR_buttonLocalCoop,
			/// <summary>STR_buttonLockpicks</summary>
			STR_buttonLockpicks,
			/// <summary>STR_buttonLoot</summary>
			STR_buttonLoot,
			/// <summary>STR_buttonLoreStore</summary>
			STR_buttonLoreStore,
			/// <summary>STR_buttonMainColor</summary>
			STR_buttonMainColor,
			/// <summary>STR_buttonMarket</summary>
			STR_buttonMarket,
			/// <summary>STR_buttonMeditate</summary>
			STR_buttonMeditate,
			/// <summary>STR_buttonMeditation</summary>
			STR_buttonMeditation,
			/// <summary>STR_buttonMenuClose</summary>
			STR_buttonMenuClose,
			/// <summary>STR_buttonMoreInfo</summary>
			STR_buttonMoreInfo,
			/// <summary>STR_buttonNewGame</summary>
			STR_buttonNewGame,
			/// <summary>STR_buttonNext</summary>
			STR_buttonNext,
			/// <summary>STR_buttonNo</summary>
			STR_buttonNo,
			/// <summary>STR_buttonNormal</summary>
			STR_buttonNormal,
			/// <summary>STR_buttonOK</summary>
			STR_buttonOK,
			/// <summary>STR_buttonOnlineCoop</summary>
			STR_buttonOnlineCoop,
			/// <summary>STR_buttonOnward</summary>
			STR_buttonOnward,
			/// <summary>STR_buttonOpen</summary>
			STR_buttonOpen,
			/// <summary>STR_buttonOptions</summary>
			STR_buttonOptions,
			/// <summary>STR_buttonPartyHeal</summary>
			STR_buttonPartyHeal,
			/// <summary>STR_buttonPartyRest</summary>
			STR_buttonPartyRest,
			/// <summary>STR_buttonPass</summary>
			STR_buttonPass,
			/// <summary>STR_buttonPickupParty</summary>
			STR_buttonPickupParty,
			/// <summary>STR_buttonPlay</summary>
			STR_buttonPlay,
			/// <summary>STR_buttonPolish</summary>
			STR_buttonPolish,
			/// <summary>STR_buttonPortugese</summary>
			STR_buttonPortugese,
			/// <summary>STR_buttonPress</summary>
			STR_buttonPress,
			/// <summary>STR_buttonPrevent</summary>
			STR_buttonPrevent,
			/// <summary>STR_buttonProceed</summary>
			STR_buttonProceed,
			/// <summary>STR_buttonPrompt</summary>
			STR_buttonPrompt,
			/// <summary>STR_buttonQuestBoard</summary>
			STR_buttonQuestBoard,
			/// <summary>STR_buttonQuit</summary>
			STR_buttonQuit,
			/// <summary>STR_buttonRandomize</summary>
			STR_buttonRandomize,
			/// <summary>STR_buttonReady</summary>
			STR_buttonReady,
			/// <summary>STR_buttonRefresh</summary>
			STR_buttonRefresh,
			/// <summary>STR_buttonRemove</summary>
			STR_buttonRemove,
			/// <summary>STR_buttonRepair</summary>
			STR_buttonRepair,
			/// <summary>STR_buttonReportBugs</summary>
			STR_buttonReportBugs,
			/// <summary>STR_buttonRescue</summary>
			STR_buttonRescue,
			/// <summary>STR_buttonReset</summary>
			STR_buttonReset,
			/// <summary>STR_buttonResetDefault</summary>
			STR_buttonResetDefault,
			/// <summary>STR_buttonResetLore</summary>
			STR_buttonResetLore,
			/// <summary>STR_buttonResetTutorial</summary>
			STR_buttonResetTutorial,
			/// <summary>STR_buttonRest</summary>
			STR_buttonRest,
			/// <summary>STR_buttonResume</summary>
			STR_buttonResume,
			/// <summary>STR_buttonResumeGame</summary>
			STR_buttonResumeGame,
			/// <summary>STR_buttonRetreat</summary>
			STR_buttonRetreat,
			/// <summary>STR_buttonReturnToGame</summary>
			STR_buttonReturnToGame,
			/// <summary>STR_buttonRevive</summary>
			STR_buttonRevive,
			/// <summary>STR_buttonRussian</summary>
			STR_buttonRussian,
			/// <summary>STR_buttonSacrifice</summary>
			STR_buttonSacrifice,
			/// <summary>STR_buttonSave</summary>
			STR_buttonSave,
			/// <summary>STR_buttonSaveExit</summary>
			STR_buttonSaveExit,
			/// <summary>STR_buttonSearch</summary>
			STR_buttonSearch,
			/// <summary>STR_buttonSell</summary>
			STR_buttonSell,
			/// <summary>STR_buttonServices</summary>
			STR_buttonServices,
			/// <summary>STR_buttonShare</summary>
			STR_buttonShare,
			/// <summary>STR_buttonShop</summary>
			STR_buttonShop,
			/// <summary>STR_buttonSideQuests</summary>
			STR_buttonSideQuests,
			/// <summary>STR_buttonSkinColor</summary>
			STR_buttonSkinColor,
			/// <summary>STR_buttonSneak</summary>
			STR_buttonSneak,
			/// <summary>STR_buttonSolo</summary>
			STR_buttonSolo,
			/// <summary>STR_buttonSpanish</summary>
			STR_buttonSpanish,
			/// <summary>STR_buttonStart</summary>
			STR_buttonStart,
			/// <summary>STR_buttonSubmit</summary>
			STR_buttonSubmit,
			/// <summary>STR_buttonTake</summary>
			STR_buttonTake,
			/// <summary>STR_buttonTavern</summary>
			STR_buttonTavern,
			/// <summary>STR_buttonThrowCoins</summary>
			STR_buttonThrowCoins,
			/// <summary>STR_buttonTrain</summary>
			STR_buttonTrain,
			/// <summary>STR_buttonTribute</summary>
			STR_buttonTribute,
			/// <summary>STR_buttonUnderstood</summary>
			STR_buttonUnderstood,
			/// <summary>STR_buttonUnequip</summary>
			STR_buttonUnequip,
			/// <summary>STR_buttonUnhide</summary>
			STR_buttonUnhide,
			/// <summary>STR_buttonUnlock</summary>
			STR_buttonUnlock,
			/// <summary>STR_buttonUpgrade</summary>
			STR_buttonUpgrade,
			/// <summary>STR_buttonUpgradePipe</summary>
			STR_buttonUpgradePipe,
			/// <summary>STR_buttonUse</summary>
			STR_buttonUse,
			/// <summary>STR_buttonVariation</summary>
			STR_buttonVariation,
			/// <summary>STR_buttonVideo</summary>
			STR_buttonVideo,
			/// <summary>STR_buttonViewWares</summary>
			STR_buttonViewWares,
			/// <summary>STR_buttonYes</summary>
			STR_buttonYes,
			/// <summary>STR_cannotSave</summary>
			STR_cannotSave,
			/// <summary>STR_cannotSaveHost</summary>
			STR_cannotSaveHost,
			/// <summary>STR_canSave</summary>
			STR_canSave,
			/// <summary>STR_chaosFrequency</summary>
			STR_chaosFrequency,
			/// <summary>STR_chaosFrequencyInfo</summary>
			STR_chaosFrequencyInfo,
			/// <summary>STR_characterSelectTitle</summary>
			STR_characterSelectTitle,
			/// <summary>STR_Choose</summary>
			STR_Choose,
			/// <summary>STR_classAbilities</summary>
			STR_classAbilities,
			/// <summary>STR_Click_return_main</summary>
			STR_Click_return_main,
			/// <summary>STR_clickCreate</summary>
			STR_clickCreate,
			/// <summary>STR_confirmLorePurchase</summary>
			STR_confirmLorePurchase,
			/// <summary>STR_confirmTitle</summary>
			STR_confirmTitle,
			/// <summary>STR_congrats</summary>
			STR_congrats,
			/// <summary>STR_Connecting</summary>
			STR_Connecting,
			/// <summary>STR_controlBack</summary>
			STR_controlBack,
			/// <summary>STR_controlCameraControl</summary>
			STR_controlCameraControl,
			/// <summary>STR_controlCenterCamera</summary>
			STR_controlCenterCamera,
			/// <summary>STR_controlCombatTitle</summary>
			STR_controlCombatTitle,
			/// <summary>STR_controlConfirm</summary>
			STR_controlConfirm,
			/// <summary>STR_controlController</summary>
			STR_controlController,
			/// <summary>STR_controlConvertFocus</summary>
			STR_controlConvertFocus,
			/// <summary>STR_controlCycleCamera</summary>
			STR_controlCycleCamera,
			/// <summary>STR_controlCycleCameraNext</summary>
			STR_controlCycleCameraNext,
			/// <summary>STR_controlCycleCameraPrevious</summary>
			STR_controlCycleCameraPrevious,
			/// <summary>STR_controlDragCamera</summary>
			STR_controlDragCamera,
			/// <summary>STR_controlEndTurn</summary>
			STR_controlEndTurn,
			/// <summary>STR_controlInventory</summary>
			STR_controlInventory,
			/// <summary>STR_controlKeyboard</summary>
			STR_controlKeyboard,
			/// <summary>STR_controllerA</summary>
			STR_controllerA,
			/// <summary>STR_controllerB</summary>
			STR_controllerB,
			/// <summary>STR_controllerBumpers</summary>
			STR_controllerBumpers,
			/// <summary>STR_controllerDPad</summary>
			STR_controllerDPad,
			/// <summary>STR_controllerLStick</summary>
			STR_controllerLStick,
			/// <summary>STR_controllerRStick</summary>
			STR_controllerRStick,
			/// <summary>STR_controllerSelect</summary>
			STR_controllerSelect,
			/// <summary>STR_controllerStart</summary>
			STR_controllerStart,
			/// <summary>STR_controllerTriggers</summary>
			STR_controllerTriggers,
			/// <summary>STR_controllerX</summary>
			STR_controllerX,
			/// <summary>STR_controllerY</summary>
			STR_controllerY,
			/// <summary>STR_controlMoreInfo</summary>
			STR_controlMoreInfo,
			/// <summary>STR_controlNavigateMenu</summary>
			STR_controlNavigateMenu,
			/// <summary>STR_controlOverworldTitle</summary>
			STR_controlOverworldTitle,
			/// <summary>STR_controlPanDown</summary>
			STR_controlPanDown,
			/// <summary>STR_controlPanLeft</summary>
			STR_controlPanLeft,
			/// <summary>STR_controlPanRight</summary>
			STR_controlPanRight,
			/// <summary>STR_controlPanUp</summary>
			STR_controlPanUp,
			/// <summary>STR_controlPause</summary>
			STR_controlPause,
			/// <summary>STR_controlRSClick</summary>
			STR_controlRSClick,
			/// <summary>STR_controlStats</summary>
			STR_controlStats,
			/// <summary>STR_controlTargetNext</summary>
			STR_controlTargetNext,
			/// <summary>STR_controlTargetPrevious</summary>
			STR_controlTargetPrevious,
			/// <summary>STR_controlTextChat</summary>
			STR_controlTextChat,
			/// <summary>STR_controlToggleStats</summary>
			STR_controlToggleStats,
			/// <summary>STR_controlZoomIn</summary>
			STR_controlZoomIn,
			/// <summary>STR_controlZoomOut</summary>
			STR_controlZoomOut,
			/// <summary>STR_cost</summary>
			STR_cost,
			/// <summary>STR_craftingAdventure</summary>
			STR_craftingAdventure,
			/// <summary>STR_createGameTitle</summary>
			STR_createGameTitle,
			/// <summary>STR_Credits</summary>
			STR_Credits,
			/// <summary>STR_critChance</summary>
			STR_critChance,
			/// <summary>STR_currentLevel</summary>
			STR_currentLevel,
			/// <summary>STR_custom</summary>
			STR_custom,
			/// <summary>STR_damageReflection</summary>
			STR_damageReflection,
			/// <summary>STR_day</summary>
			STR_day,
			/// <summary>STR_defense</summary>
			STR_defense,
			/// <summary>STR_deleteSaveGame</summary>
			STR_deleteSaveGame,
			/// <summary>STR_deleteSaveGame2</summary>
			STR_deleteSaveGame2,
			/// <summary>STR_details</summary>
			STR_details,
			/// <summary>STR_DevoteToReceive</summary>
			STR_DevoteToReceive,
			/// <summary>STR_DiffEasy</summary>
			STR_DiffEasy,
			/// <summary>STR_DiffHard</summary>
			STR_DiffHard,
			/// <summary>STR_DiffMedium</summary>
			STR_DiffMedium,
			/// <summary>STR_discord01</summary>
			STR_discord01,
			/// <summary>STR_discord02</summary>
			STR_discord02,
			/// <summary>STR_discordDetailText</summary>
			STR_discordDetailText,
			/// <summary>STR_discordTitle</summary>
			STR_discordTitle,
			/// <summary>STR_dungeonBack</summary>
			STR_dungeonBack,
			/// <summary>STR_dungeonCantOpenChest</summary>
			STR_dungeonCantOpenChest,
			/// <summary>STR_dungeonClear</summary>
			STR_dungeonClear,
			/// <summary>STR_dungeonComeToStairwell</summary>
			STR_dungeonComeToStairwell,
			/// <summary>STR_dungeonDeepUnderground</summary>
			STR_dungeonDeepUnderground,
			/// <summary>STR_dungeonDescendNextLevel</summary>
			STR_dungeonDescendNextLevel,
			/// <summary>STR_dungeonDungeonClear</summary>
			STR_dungeonDungeonClear,
			/// <summary>STR_dungeonForward</summary>
			STR_dungeonForward,
			/// <summary>STR_dungeonInside</summary>
			STR_dungeonInside,
			/// <summary>STR_dungeonLeave</summary>
			STR_dungeonLeave,
			/// <summary>STR_dungeonLockpicks</summary>
			STR_dungeonLockpicks,
			/// <summary>STR_dungeonLockpicksPrompt</summary>
			STR_dungeonLockpicksPrompt,
			/// <summary>STR_dungeonProceedFurther</summary>
			STR_dungeonProceedFurther,
			/// <summary>STR_dungeonPrompt</summary>
			STR_dungeonPrompt,
			/// <summary>STR_dungeonSafelyLeave</summary>
			STR_dungeonSafelyLeave,
			/// <summary>STR_dungeonStair</summary>
			STR_dungeonStair,
			/// <summary>STR_dungeonUseInventory</summary>
			STR_dungeonUseInventory,
			/// <summary>STR_economyInflation</summary>
			STR_economyInflation,
			/// <summary>STR_economyInflationInfo</summary>
			STR_economyInflationInfo,
			/// <summary>STR_email</summary>
			STR_email,
			/// <summary>STR_EncounterEnemy</summary>
			STR_EncounterEnemy,
			/// <summary>STR_enemyRaceArmored</summary>
			STR_enemyRaceArmored,
			/// <summary>STR_enemyRaceBeast</summary>
			STR_enemyRaceBeast,
			/// <summary>STR_enemyRaceDark</summary>
			STR_enemyRaceDark,
			/// <summary>STR_enemyRaceFire</summary>
			STR_enemyRaceFire,
			/// <summary>STR_enemyRaceFlying</summary>
			STR_enemyRaceFlying,
			/// <summary>STR_enemyRaceHumanoid</summary>
			STR_enemyRaceHumanoid,
			/// <summary>STR_enemyRaceIce</summary>
			STR_enemyRaceIce,
			/// <summary>STR_enemyRaceLightning</summary>
			STR_enemyRaceLightning,
			/// <summary>STR_enemyRacePlant</summary>
			STR_enemyRacePlant,
			/// <summary>STR_enemyRaceScourge</summary>
			STR_enemyRaceScourge,
			/// <summary>STR_enemyRaceSpirit</summary>
			STR_enemyRaceSpirit,
			/// <summary>STR_enemyRaceUndead</summary>
			STR_enemyRaceUndead,
			/// <summary>STR_enemyRaceVermin</summary>
			STR_enemyRaceVermin,
			/// <summary>STR_enemyRaceWater</summary>
			STR_enemyRaceWater,
			/// <summary>STR_enterDescription</summary>
			STR_enterDescription,
			/// <summary>STR_enterEmail</summary>
			STR_enterEmail,
			/// <summary>STR_enterPassword</summary>
			STR_enterPassword,
			/// <summary>STR_equipAbilities</summary>
			STR_equipAbilities,
			/// <summary>STR_equipWeaponDescription</summary>
			STR_equipWeaponDescription,
			/// <summary>STR_error</summary>
			STR_error,
			/// <summary>STR_errorNameLength</summary>
			STR_errorNameLength,
			/// <summary>STR_errorPasswordLength</summary>
			STR_errorPasswordLength,
			/// <summary>STR_errorVersion</summary>
			STR_errorVersion,
			/// <summary>STR_evade</summary>
			STR_evade,
			/// <summary>STR_experimentalWarning</summary>
			STR_experimentalWarning,
			/// <summary>STR_exploreObjective</summary>
			STR_exploreObjective,
			/// <summary>STR_FAIL_TO_CONNECT</summary>
			STR_FAIL_TO_CONNECT,
			/// <summary>STR_FIND_BEST_SERVER</summary>
			STR_FIND_BEST_SERVER,
			/// <summary>STR_floodFrequency</summary>
			STR_floodFrequency,
			/// <summary>STR_floodFrequencyInfo</summary>
			STR_floodFrequencyInfo,
			/// <summary>STR_focusPoints</summary>
			STR_focusPoints,
			/// <summary>STR_FullFocus</summary>
			STR_FullFocus,
			/// <summary>STR_FullHeal</summary>
			STR_FullHeal,
			/// <summary>STR_GambleDesc</summary>
			STR_GambleDesc,
			/// <summary>STR_GambleTitle</summary>
			STR_GambleTitle,
			/// <summary>STR_game</summary>
			STR_game,
			/// <summary>STR_gameAudioBG</summary>
			STR_gameAudioBG,
			/// <summary>STR_gameAutoEndTurn</summary>
			STR_gameAutoEndTurn,
			/// <summary>STR_gameAutoSave</summary>
			STR_gameAutoSave,
			/// <summary>STR_gameDefEasyDungeon</summary>
			STR_gameDefEasyDungeon,
			/// <summary>STR_gameDefEasyFTK</summary>
			STR_gameDefEasyFTK,
			/// <summary>STR_gameDefEasyKraken01</summary>
			STR_gameDefEasyKraken01,
			/// <summary>STR_gameDefHardDungeon</summary>
			STR_gameDefHardDungeon,
			/// <summary>STR_gameDefHardFTK</summary>
			STR_gameDefHardFTK,
			/// <summary>STR_gameDefHardKraken01</summary>
			STR_gameDefHardKraken01,
			/// <summary>STR_gameDefInfoComp01</summary>
			STR_gameDefInfoComp01,
			/// <summary>STR_gameDefInfoDungeon</summary>
			STR_gameDefInfoDungeon,
			/// <summary>STR_gameDefInfoFrost</summary>
			STR_gameDefInfoFrost,
			/// <summary>STR_gameDefInfoFTK</summary>
			STR_gameDefInfoFTK,
			/// <summary>STR_gameDefInfoHouseRules</summary>
			STR_gameDefInfoHouseRules,
			/// <summary>STR_gameDefInfoInfDungeon</summary>
			STR_gameDefInfoInfDungeon,
			/// <summary>STR_gameDefInfoSeaKing</summary>
			STR_gameDefInfoSeaKing,
			/// <summary>STR_gameDefinition</summary>
			STR_gameDefinition,
			/// <summary>STR_gameDefMedComp01</summary>
			STR_gameDefMedComp01,
			/// <summary>STR_gameDefMedKraken01</summary>
			STR_gameDefMedKraken01,
			/// <summary>STR_gameDefNameComp01</summary>
			STR_gameDefNameComp01,
			/// <summary>STR_gameDefNameDungeon</summary>
			STR_gameDefNameDungeon,
			/// <summary>STR_gameDefNameFrost</summary>
			STR_gameDefNameFrost,
			/// <summary>STR_gameDefNameFTK</summary>
			STR_gameDefNameFTK,
			/// <summary>STR_gameDefNameInfDungeon</summary>
			STR_gameDefNameInfDungeon,
			/// <summary>STR_gameDefNameSeaKing</summary>
			STR_gameDefNameSeaKing,
			/// <summary>STR_gameDefNormalDungeon</summary>
			STR_gameDefNormalDungeon,
			/// <summary>STR_gameDefNormalFTK</summary>
			STR_gameDefNormalFTK,
			/// <summary>STR_gameEdgeScroll</summary>
			STR_gameEdgeScroll,
			/// <summary>STR_gameEnableTutorial</summary>
			STR_gameEnableTutorial,
			/// <summary>STR_gameIgnoreControllers</summary>
			STR_gameIgnoreControllers,
			/// <summary>STR_gameLockCursor</summary>
			STR_gameLockCursor,
			/// <summary>STR_gameMode</summary>
			STR_gameMode,
			/// <summary>STR_gameModeEndless</summary>
			STR_gameModeEndless,
			/// <summary>STR_gameName</summary>
			STR_gameName,
			/// <summary>STR_gameResetWarning</summary>
			STR_gameResetWarning,
			/// <summary>STR_gameSettings</summary>
			STR_gameSettings,
			/// <summary>STR_gameShowBugButton</summary>
			STR_gameShowBugButton,
			/// <summary>STR_GiveTo</summary>
			STR_GiveTo,
			/// <summary>STR_goalGold</summary>
			STR_goalGold,
			/// <summary>STR_goalGoldInfo</summary>
			STR_goalGoldInfo,
			/// <summary>STR_goldMultiplier</summary>
			STR_goldMultiplier,
			/// <summary>STR_GoldValue</summary>
			STR_GoldValue,
			/// <summary>STR_GotAmbushed</summary>
			STR_GotAmbushed,
			/// <summary>STR_HealerDesc</summary>
			STR_HealerDesc,
			/// <summary>STR_HealerTitle</summary>
			STR_HealerTitle,
			/// <summary>STR_healthRegen</summary>
			STR_healthRegen,
			/// <summary>STR_helmetAngel</summary>
			STR_helmetAngel,
			/// <summary>STR_helmetCultist</summary>
			STR_helmetCultist,
			/// <summary>STR_helmetDemon</summary>
			STR_helmetDemon,
			/// <summary>STR_helmetExplorerStart</summary>
			STR_helmetExplorerStart,
			/// <summary>STR_helmetFisherman</summary>
			STR_helmetFisherman,
			/// <summary>STR_helmetKS</summary>
			STR_helmetKS,
			/// <summary>STR_helmetMasquerade</summary>
			STR_helmetMasquerade,
			/// <summary>STR_helmetMead</summary>
			STR_helmetMead,
			/// <summary>STR_helmetMoose</summary>
			STR_helmetMoose,
			/// <summary>STR_helmetNoble</summary>
			STR_helmetNoble,
			/// <summary>STR_helmetPail</summary>
			STR_helmetPail,
			/// <summary>STR_helmetPirate</summary>
			STR_helmetPirate,
			/// <summary>STR_helmetPumpkin</summary>
			STR_helmetPumpkin,
			/// <summary>STR_helmetSailor</summary>
			STR_helmetSailor,
			/// <summary>STR_helmetTophat</summary>
			STR_helmetTophat,
			/// <summary>STR_helmetWinter</summary>
			STR_helmetWinter,
			/// <summary>STR_hidden</summary>
			STR_hidden,
			/// <summary>STR_houseRulesSet</summary>
			STR_houseRulesSet,
			/// <summary>STR_houseRulesWarning</summary>
			STR_houseRulesWarning,
			/// <summary>STR_hr</summary>
			STR_hr,
			/// <summary>STR_InnDesc</summary>
			STR_InnDesc,
			/// <summary>STR_InnTitle</summary>
			STR_InnTitle,
			/// <summary>STR_items</summary>
			STR_items,
			/// <summary>STR_ItemsForSale</summary>
			STR_ItemsForSale,
			/// <summary>STR_KeyAlt</summary>
			STR_KeyAlt,
			/// <summary>STR_KeyCmd</summary>
			STR_KeyCmd,
			/// <summary>STR_KeyCtrl</summary>
			STR_KeyCtrl,
			/// <summary>STR_KeyRAlt</summary>
			STR_KeyRAlt,
			/// <summary>STR_KeyRCmd</summary>
			STR_KeyRCmd,
			/// <summary>STR_KeyRCtrl</summary>
			STR_KeyRCtrl,
			/// <summary>STR_KeyRShift</summary>
			STR_KeyRShift,
			/// <summary>STR_KeyShift</summary>
			STR_KeyShift,
			/// <summary>STR_language</summary>
			STR_language,
			/// <summary>STR_leftClick</summary>
			STR_leftClick,
			/// <summary>STR_leftClickExplicit</summary>
			STR_leftClickExplicit,
			/// <summary>STR_level</summary>
			STR_level,
			/// <summary>STR_life</summary>
			STR_life,
			/// <summary>STR_lifePool</summary>
			STR_lifePool,
			/// <summary>STR_lifePoolInfo</summary>
			STR_lifePoolInfo,
			/// <summary>STR_loadgamePlaytime</summary>
			STR_loadgamePlaytime,
			/// <summary>STR_LocationWarning</summary>
			STR_LocationWarning,
			/// <summary>STR_LoreSpendNotEnough</summary>
			STR_LoreSpendNotEnough,
			/// <summary>STR_LoreSpendPrompt</summary>
			STR_LoreSpendPrompt,
			/// <summary>STR_LoreStoreUpdated</summary>
			STR_LoreStoreUpdated,
			/// <summary>STR_MeditationDesc</summary>
			STR_MeditationDesc,
			/// <summary>STR_MeditationTitle</summary>
			STR_MeditationTitle,
			/// <summary>STR_middleClick</summary>
			STR_middleClick,
			/// <summary>STR_min</summary>
			STR_min,
			/// <summary>STR_MiniEncounterGoldCost</summary>
			STR_MiniEncounterGoldCost,
			/// <summary>STR_MoreInfo</summary>
			STR_MoreInfo,
			/// <summary>STR_movementBonus</summary>
			STR_movementBonus,
			/// <summary>STR_musicVolume</summary>
			STR_musicVolume,
			/// <summary>STR_MustMakeSacrifice</summary>
			STR_MustMakeSacrifice,
			/// <summary>STR_nameEnterPrompt</summary>
			STR_nameEnterPrompt,
			/// <summary>STR_NameError</summary>
			STR_NameError,
			/// <summary>STR_NETWORK_ERROR_CODE</summary>
			STR_NETWORK_ERROR_CODE,
			/// <summary>STR_new</summary>
			STR_new,
			/// <summary>STR_newRecord</summary>
			STR_newRecord,
			/// <summary>STR_NoMoreQuests</summary>
			STR_NoMoreQuests,
			/// <summary>STR_none</summary>
			STR_none,
			/// <summary>STR_noOneNearby</summary>
			STR_noOneNearby,
			/// <summary>STR_NoQuestCurrently</summary>
			STR_NoQuestCurrently,
			/// <summary>STR_offense</summary>
			STR_offense,
			/// <summary>STR_oldAdventureButton</summary>
			STR_oldAdventureButton,
			/// <summary>STR_oneCharacterWarning</summary>
			STR_oneCharacterWarning,
			/// <summary>STR_onlineAdventure</summary>
			STR_onlineAdventure,
			/// <summary>STR_onlineCanJoin</summary>
			STR_onlineCanJoin,
			/// <summary>STR_onlineCreator</summary>
			STR_onlineCreator,
			/// <summary>STR_onlineDifficulty</summary>
			STR_onlineDifficulty,
			/// <summary>STR_onlineIncorrectPassword</summary>
			STR_onlineIncorrectPassword,
			/// <summary>STR_onlineName</summary>
			STR_onlineName,
			/// <summary>STR_onlineNoJoin</summary>
			STR_onlineNoJoin,
			/// <summary>STR_onlinePlayers</summary>
			STR_onlinePlayers,
			/// <summary>STR_onlineRequiresPassword</summary>
			STR_onlineRequiresPassword,
			/// <summary>STR_onlineStatus</summary>
			STR_onlineStatus,
			/// <summary>STR_onlineVersionMismatch</summary>
			STR_onlineVersionMismatch,
			/// <summary>STR_otherChoose</summary>
			STR_otherChoose,
			/// <summary>STR_otherExplore</summary>
			STR_otherExplore,
			/// <summary>STR_overview</summary>
			STR_overview,
			/// <summary>STR_PartyHasQuest</summary>
			STR_PartyHasQuest,
			/// <summary>STR_password</summary>
			STR_password,
			/// <summary>STR_passwordOptional</summary>
			STR_passwordOptional,
			/// <summary>STR_pathblocked</summary>
			STR_pathblocked,
			/// <summary>STR_pauseTitle</summary>
			STR_pauseTitle,
			/// <summary>STR_PayTributeToReceive</summary>
			STR_PayTributeToReceive,
			/// <summary>STR_perfectDisplay</summary>
			STR_perfectDisplay,
			/// <summary>STR_pingMap</summary>
			STR_pingMap,
			/// <summary>STR_pipeLevel</summary>
			STR_pipeLevel,
			/// <summary>STR_PipeSmithDesc</summary>
			STR_PipeSmithDesc,
			/// <summary>STR_PipeSmithTitle</summary>
			STR_PipeSmithTitle,
			/// <summary>STR_playTime</summary>
			STR_playTime,
			/// <summary>STR_pressToBegin</summary>
			STR_pressToBegin,
			/// <summary>STR_promptAreYouSure</summary>
			STR_promptAreYouSure,
			/// <summary>STR_promptLeaveGame</summary>
			STR_promptLeaveGame,
			/// <summary>STR_promptLoseProgress</summary>
			STR_promptLoseProgress,
			/// <summary>STR_promptRange</summary>
			STR_promptRange,
			/// <summary>STR_promptRange2</summary>
			STR_promptRange2,
			/// <summary>STR_QuestType</summary>
			STR_QuestType,
			/// <summary>STR_QuestType_Bounty</summary>
			STR_QuestType_Bounty,
			/// <summary>STR_QuestType_Chaos</summary>
			STR_QuestType_Chaos,
			/// <summary>STR_QuestType_Delivery</summary>
			STR_QuestType_Delivery,
			/// <summary>STR_QuestType_Dunegon</summary>
			STR_QuestType_Dunegon,
			/// <summary>STR_QuestType_Fetch</summary>
			STR_QuestType_Fetch,
			/// <summary>STR_QuestType_MiniEncounter</summary>
			STR_QuestType_MiniEncounter,
			/// <summary>STR_QuestType_Visit</summary>
			STR_QuestType_Visit,
			/// <summary>STR_rangeTitle</summary>
			STR_rangeTitle,
			/// <summary>STR_RealmDisplayMovementRoll</summary>
			STR_RealmDisplayMovementRoll,
			/// <summary>STR_region</summary>
			STR_region,
			/// <summary>STR_REGION_ASIA</summary>
			STR_REGION_ASIA,
			/// <summary>STR_REGION_AUSTRALIA</summary>
			STR_REGION_AUSTRALIA,
			/// <summary>STR_REGION_CANADA_EAST</summary>
			STR_REGION_CANADA_EAST,
			/// <summary>STR_REGION_CHINA</summary>
			STR_REGION_CHINA,
			/// <summary>STR_REGION_EUROPE</summary>
			STR_REGION_EUROPE,
			/// <summary>STR_REGION_INDIA</summary>
			STR_REGION_INDIA,
			/// <summary>STR_REGION_JAPAN</summary>
			STR_REGION_JAPAN,
			/// <summary>STR_REGION_SOUTH_AMERICA</summary>
			STR_REGION_SOUTH_AMERICA,
			/// <summary>STR_REGION_SOUTH_KOREA</summary>
			STR_REGION_SOUTH_KOREA,
			/// <summary>STR_REGION_US_EAST</summary>
			STR_REGION_US_EAST,
			/// <summary>STR_REGION_US_WEST</summary>
			STR_REGION_US_WEST,
			/// <summary>STR_RemoteMenu_Chat</summary>
			STR_RemoteMenu_Chat,
			/// <summary>STR_RemoteMenu_Combat</summary>
			STR_RemoteMenu_Combat,
			/// <summary>STR_RemoteMenu_GetQuest</summary>
			STR_RemoteMenu_GetQuest,
			/// <summary>STR_RemoteMenu_OptionMenu</summary>
			STR_RemoteMenu_OptionMenu,
			/// <summary>STR_RemoteMenu_Service</summary>
			STR_RemoteMenu_Service,
			/// <summary>STR_RemoteMenu_Shop</summary>
			STR_RemoteMenu_Shop,
			/// <summary>STR_RemoteMenu_Town</summary>
			STR_RemoteMenu_Town,
			/// <summary>STR_resetTutorialWarning</summary>
			STR_resetTutorialWarning,
			/// <summary>STR_resetWarning</summary>
			STR_resetWarning,
			/// <summary>STR_resistance</summary>
			STR_resistance,
			/// <summary>STR_RespawnIn</summary>
			STR_RespawnIn,
			/// <summary>STR_restartRequired</summary>
			STR_restartRequired,
			/// <summary>STR_resumeAdventure</summary>
			STR_resumeAdventure,
			/// <summary>STR_ResumeOnlineAdventure</summary>
			STR_ResumeOnlineAdventure,
			/// <summary>STR_ReturnToMain</summary>
			STR_ReturnToMain,
			/// <summary>STR_ReturnToMain2</summary>
			STR_ReturnToMain2,
			/// <summary>STR_RevivePlayer</summary>
			STR_RevivePlayer,
			/// <summary>STR_Reward</summary>
			STR_Reward,
			/// <summary>STR_rewardArmor</summary>
			STR_rewardArmor,
			/// <summary>STR_rewardAwareness</summary>
			STR_rewardAwareness,
			/// <summary>STR_rewardChaos</summary>
			STR_rewardChaos,
			/// <summary>STR_rewardEvasion</summary>
			STR_rewardEvasion,
			/// <summary>STR_rewardIntelligence</summary>
			STR_rewardIntelligence,
			/// <summary>STR_rewardLife</summary>
			STR_rewardLife,
			/// <summary>STR_rewardLore</summary>
			STR_rewardLore,
			/// <summary>STR_rewardLuck</summary>
			STR_rewardLuck,
			/// <summary>STR_rewardMaxFocus</summary>
			STR_rewardMaxFocus,
			/// <summary>STR_rewardMaxHealth</summary>
			STR_rewardMaxHealth,
			/// <summary>STR_rewardResistance</summary>
			STR_rewardResistance,
			/// <summary>STR_rewardScourge</summary>
			STR_rewardScourge,
			/// <summary>STR_rewardSpeed</summary>
			STR_rewardSpeed,
			/// <summary>STR_rewardStrength</summary>
			STR_rewardStrength,
			/// <summary>STR_rewardTalent</summary>
			STR_rewardTalent,
			/// <summary>STR_RewardType_Chaos</summary>
			STR_RewardType_Chaos,
			/// <summary>STR_RewardType_Gold</summary>
			STR_RewardType_Gold,
			/// <summary>STR_RewardType_Item</summary>
			STR_RewardType_Item,
			/// <summary>STR_RewardType_Life</summary>
			STR_RewardType_Life,
			/// <summary>STR_RewardType_XP</summary>
			STR_RewardType_XP,
			/// <summary>STR_RewardTypeNone</summary>
			STR_RewardTypeNone,
			/// <summary>STR_rewardVitality</summary>
			STR_rewardVitality,
			/// <summary>STR_rightClick</summary>
			STR_rightClick,
			/// <summary>STR_RollingMovement</summary>
			STR_RollingMovement,
			/// <summary>STR_roomsCleared</summary>
			STR_roomsCleared,
			/// <summary>STR_saveVersionWarning</summary>
			STR_saveVersionWarning,
			/// <summary>STR_saveVersionWarningPress</summary>
			STR_saveVersionWarningPress,
			/// <summary>STR_sec</summary>
			STR_sec,
			/// <summary>STR_SelectPlayer</summary>
			STR_SelectPlayer,
			/// <summary>STR_sharegold</summary>
			STR_sharegold,
			/// <summary>STR_shipRepair</summary>
			STR_shipRepair,
			/// <summary>STR_ShipRepairDesc</summary>
			STR_ShipRepairDesc,
			/// <summary>STR_ShipRepairTitle</summary>
			STR_ShipRepairTitle,
			/// <summary>STR_SkinCat</summary>
			STR_SkinCat,
			/// <summary>STR_SkinDemon</summary>
			STR_SkinDemon,
			/// <summary>STR_SkinFemale</summary>
			STR_SkinFemale,
			/// <summary>STR_SkinMale</summary>
			STR_SkinMale,
			/// <summary>STR_SkinUndead</summary>
			STR_SkinUndead,
			/// <summary>STR_SneakEnemy</summary>
			STR_SneakEnemy,
			/// <summary>STR_soundVolume</summary>
			STR_soundVolume,
			/// <summary>STR_specialAbilities</summary>
			STR_specialAbilities,
			/// <summary>STR_stairs</summary>
			STR_stairs,
			/// <summary>STR_startCreate</summary>
			STR_startCreate,
			/// <summary>STR_startingEquipment</summary>
			STR_startingEquipment,
			/// <summary>STR_startingGold</summary>
			STR_startingGold,
			/// <summary>STR_stock</summary>
			STR_stock,
			/// <summary>STR_Thanks_For_Playing</summary>
			STR_Thanks_For_Playing,
			/// <summary>STR_toContinue</summary>
			STR_toContinue,
			/// <summary>STR_ToolTip_ReportBug</summary>
			STR_ToolTip_ReportBug,
			/// <summary>STR_ToolTipModeBody</summary>
			STR_ToolTipModeBody,
			/// <summary>STR_ToolTipModeTitle</summary>
			STR_ToolTipModeTitle,
			/// <summary>STR_totalHP</summary>
			STR_totalHP,
			/// <summary>STR_TownMarket</summary>
			STR_TownMarket,
			/// <summary>STR_trainer</summary>
			STR_trainer,
			/// <summary>STR_TravelTo</summary>
			STR_TravelTo,
			/// <summary>STR_TRY_CONNECT_BEST_SERVER</summary>
			STR_TRY_CONNECT_BEST_SERVER,
			/// <summary>STR_turboMode</summary>
			STR_turboMode,
			/// <summary>STR_Version</summary>
			STR_Version,
			/// <summary>STR_videoAmbientOcclusion</summary>
			STR_videoAmbientOcclusion,
			/// <summary>STR_videoAnitAliasing</summary>
			STR_videoAnitAliasing,
			/// <summary>STR_videoAutoDetect</summary>
			STR_videoAutoDetect,
			/// <summary>STR_videoBloom</summary>
			STR_videoBloom,
			/// <summary>STR_videoCustomQuality</summary>
			STR_videoCustomQuality,
			/// <summary>STR_videoDisplay</summary>
			STR_videoDisplay,
			/// <summary>STR_videoDisplayPresets</summary>
			STR_videoDisplayPresets,
			/// <summary>STR_videoDisplaySelect</summary>
			STR_videoDisplaySelect,
			/// <summary>STR_videoDOF</summary>
			STR_videoDOF,
			/// <summary>STR_videoFog</summary>
			STR_videoFog,
			/// <summary>STR_videoMotionBlur</summary>
			STR_videoMotionBlur,
			/// <summary>STR_videoPresetDream</summary>
			STR_videoPresetDream,
			/// <summary>STR_videoPresetHigh</summary>
			STR_videoPresetHigh,
			/// <summary>STR_videoPresetLow</summary>
			STR_videoPresetLow,
			/// <summary>STR_videoPresetMid</summary>
			STR_videoPresetMid,
			/// <summary>STR_videoPresetMinSpec</summary>
			STR_videoPresetMinSpec,
			/// <summary>STR_videoQuality</summary>
			STR_videoQuality,
			/// <summary>STR_videoResolution</summary>
			STR_videoResolution,
			/// <summary>STR_videoSettings</summary>
			STR_videoSettings,
			/// <summary>STR_videoTiltShift</summary>
			STR_videoTiltShift,
			/// <summary>STR_videoVignette</summary>
			STR_videoVignette,
			/// <summary>STR_videoVsync</summary>
			STR_videoVsync,
			/// <summary>STR_videoWindowed</summary>
			STR_videoWindowed,
			/// <summary>STR_volunteers</summary>
			STR_volunteers,
			/// <summary>STR_voteButtonsChooseAnAction</summary>
			STR_voteButtonsChooseAnAction,
			/// <summary>STR_voteButtonsDeciding</summary>
			STR_voteButtonsDeciding,
			/// <summary>STR_voteButtonsWaiting</summary>
			STR_voteButtonsWaiting,
			/// <summary>STR_vsync</summary>
			STR_vsync,
			/// <summary>STR_VSyncOff</summary>
			STR_VSyncOff,
			/// <summary>STR_VSyncOne</summary>
			STR_VSyncOne,
			/// <summary>STR_VSyncTwo</summary>
			STR_VSyncTwo,
			/// <summary>STR_waitRemotePlayer</summary>
			STR_waitRemotePlayer,
			/// <summary>STR_weaponInfo</summary>
			STR_weaponInfo,
			/// <summary>STR_WhenHauntActive</summary>
			STR_WhenHauntActive,
			/// <summary>STR_winterArmorF</summary>
			STR_winterArmorF,
			/// <summary>STR_winterArmorM</summary>
			STR_winterArmorM,
			/// <summary>STR_xp</summary>
			STR_xp,
			/// <summary>STR_xpMultiplier</summary>
			STR_xpMultiplier,
			/// <summary>STR_YOU_HAVE_DISCONNECTED</summary>
			STR_YOU_HAVE_DISCONNECTED,
			/// <summary>STR_buttonJapanese</summary>
			STR_buttonJapanese,
			/// <summary>STR_buttonKorean</summary>
			STR_buttonKorean,
			/// <summary>STR_navigateMenus</summary>
			STR_navigateMenus,
			/// <summary>STR_overworld</summary>
			STR_overworld,
			/// <summary>STR_SkinFish</summary>
			STR_SkinFish,
			/// <summary>STR_buttonSkipTurn</summary>
			STR_buttonSkipTurn,
			/// <summary>STR_buttonUseFocus</summary>
			STR_buttonUseFocus,
			/// <summary>STR_combat</summary>
			STR_combat,
			/// <summary>STR_controllerLTRT</summary>
			STR_controllerLTRT,
			/// <summary>STR_helmetEaster</summary>
			STR_helmetEaster,
			/// <summary>STR_helmetNewYear</summary>
			STR_helmetNewYear,
			/// <summary>STR_helmetSanta</summary>
			STR_helmetSanta,
			/// <summary>STR_helmetStPatrick</summary>
			STR_helmetStPatrick,
			/// <summary>STR_armorStPatrick</summary>
			STR_armorStPatrick,
			/// <summary>STR_backpackSanta</summary>
			STR_backpackSanta,
			/// <summary>STR_backpackValentine</summary>
			STR_backpackValentine,
			/// <summary>STR_buttonCycleTarget</summary>
			STR_buttonCycleTarget,
			/// <summary>STR_buttonMoveTo</summary>
			STR_buttonMoveTo,
			/// <summary>STR_zoomMap</summary>
			STR_zoomMap,
			/// <summary>STR_buttonPurchase</summary>
			STR_buttonPurchase,
			/// <summary>STR_buttonAccessBelt</summary>
			STR_buttonAccessBelt,
			/// <summary>STR_buttonUseItem</summary>
			STR_buttonUseItem,
			/// <summary>STR_buttonSelectItem</summary>
			STR_buttonSelectItem,
			/// <summary>STR_buttonShowStats</summary>
			STR_buttonShowStats,
			/// <summary>STR_buttonShowDetailedStats</summary>
			STR_buttonShowDetailedStats,
			/// <summary>STR_panMap</summary>
			STR_panMap,
			/// <summary>STR_pickHex</summary>
			STR_pickHex,
			/// <summary>STR_tooltip</summary>
			STR_tooltip,
			/// <summary>STR_moreInfoCycleTarget</summary>
			STR_moreInfoCycleTarget,
			/// <summary>STR_ShipReclaimDesc</summary>
			STR_ShipReclaimDesc,
			/// <summary>STR_ShipReclaimTitle</summary>
			STR_ShipReclaimTitle,
			/// <summary>STR_buttonBrowse</summary>
			STR_buttonBrowse,
			/// <summary>STR_buttonSelectServer</summary>
			STR_buttonSelectServer,
			/// <summary>STR_statsAlwaysOn</summary>
			STR_statsAlwaysOn,
			/// <summary>STR_buttonUnready</summary>
			STR_buttonUnready,
			/// <summary>STR_buttonTutorial</summary>
			STR_buttonTutorial,
			/// <summary>STR_errorLobbyFull</summary>
			STR_errorLobbyFull,
			/// <summary>STR_errorInProgress</summary>
			STR_errorInProgress,
			/// <summary>STR_errorGameFull</summary>
			STR_errorGameFull,
			/// <summary>STR_hostDisconnected</summary>
			STR_hostDisconnected,
			/// <summary>STR_buttonInvite</summary>
			STR_buttonInvite,
        }

    }
}
//end namespace Google2u
