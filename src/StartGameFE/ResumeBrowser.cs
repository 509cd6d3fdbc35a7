/*
 * Lists the saved run files in the save path, reading each file's game info, and sorts them newest
 * first. Each run becomes a button. Show rebuilds the list on every call and GetRunText formats
 * each row. OnRun locks the screen, fills uiStartGame's fields from the run, then asks it to load
 * and resume.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace StartGameFE
{
    /// <summary>
    /// The saved runs in the save folder, newest first; choosing one resumes it.
    /// </summary>
    public class ResumeBrowser : uiScreen
    {
        public class RunInfo
        {
            public string m_Filename;
            public GameSerialize.GameInfo m_GameInfo;

            public RunInfo(string _filename, GameSerialize.GameInfo _gameInfo)
            {
                m_Filename = _filename;
                m_GameInfo = _gameInfo;
            }
        }

        public CanvasGroup m_CanvasGroup;
        public Text m_ErrorText;
        public Transform m_RunRoot;
        public Button m_RunPrefab;

        public override void Show()
        {
            gameObject.SetActive(true);
            m_ErrorText.text = string.Empty;
            m_CanvasGroup.interactable = true;

            // The children are copied to a list first, because DestroyImmediate removes each one
            // from the transform while the loop is still walking it.
            foreach (Transform row in m_RunRoot.Cast<Transform>().ToList())
            {
                DestroyImmediate(row.gameObject);
            }
            List<RunInfo> runs = new List<RunInfo>();
            string path = uiStartGame.GetSavePath();
            // A missing save folder leaves the list empty, and files whose info comes back null
            // are left out.
            if (Directory.Exists(path))
            {
                foreach (string file in Directory.GetFiles(path, "*.run"))
                {
                    GameSerialize.GameInfo info = GameSerialize.GetGameInfo(file);
                    if (info != null)
                    {
                        runs.Add(new RunInfo(file, info));
                    }
                }
            }
            // Comparing y to x sorts by save time in descending order, so the most recent save
            // comes first.
            runs.Sort((x, y) => y.m_GameInfo.m_SaveTime.CompareTo(x.m_GameInfo.m_SaveTime));
            foreach (RunInfo run in runs)
            {
                Button row = Instantiate(m_RunPrefab, m_RunRoot, false);
                row.GetComponentInChildren<Text>().text = GetRunText(run.m_GameInfo);
                // Copied to a local so that each button's listener keeps its own run.
                RunInfo chosen = run;
                row.onClick.AddListener(() => OnRun(chosen));
            }
            base.Show();
        }

        public static string GetRunText(GameSerialize.GameInfo _info)
        {
            GameDefinition def = GameDefManager.Instance.m_GameDefinitions[_info.m_GameDefinition];
            string mode = FTKHub.Localized<Google2u.TextMenu>(uiStartGame.Instance.m_GameModeNames[_info.m_GameType]);
            string diff = def.m_GameDifficulties[_info.m_DiffType].GetDisplayName();
            // A row reads as the adventure name, mode and difficulty, then the save time in local
            // short date-time ("g") form, joined by " - ".
            return def.GetDisplayName() + " - " + mode + " - " + diff + " - " + _info.m_SaveTime.ToLocalTime().ToString("g");
        }

        /// <summary>
        /// Takes the run's adventure, mode, difficulty and party size, then resumes it.
        /// </summary>
        public void OnRun(RunInfo _run)
        {
            // Blocks further clicks while the run loads.
            m_CanvasGroup.interactable = false;
            uiStartGame start = uiStartGame.Instance;
            start.m_GameDefName = _run.m_GameInfo.m_GameDefinition;
            start.m_ResumeFilename = _run.m_Filename;
            // The party size is the number of saved players. This reads the full save file, not
            // just its info.
            start.m_ActualMaxCharCount = GameSerialize.GetGameSerialize(_run.m_Filename).m_PlayerSerialize.Length;
            GameLogic.Instance.m_GameMode = _run.m_GameInfo.m_GameType;
            // uiStartGame's fields and the game mode are set before these two calls, which load
            // and resume the run.
            start.SetLoadGame(_run.m_Filename, _run.m_GameInfo.m_DiffType, _run.m_GameInfo.m_TOD);
            start.OnResumeGame(_run);
        }
    }
}
