/*
 * Plays scripted story cutscenes by loading a per-language CSV script for a story node and running
 * its rows as commands: portrait dialogue, narration, music, sound effects, flashes, shakes,
 * vibration, prefab animations, stage calls and gacha calls. EnterStory loads the table, resets
 * the portrait state and starts StoryCutSetting, which splits over-long text rows and hands the
 * adjusted list to PlayStory. PlayStory runs each row through PlayEvent and waits according to the
 * returned EventInfo: a fixed delay, a tap recorded by UpdateProcess, or an external
 * SetContineEvent call. ExitStory runs at the end of the script or from SkipStory; it stops both
 * coroutines, destroys the portraits and overlays, and restores the main UI according to the value
 * last passed to SetBackGameState. The component also stores the stage-event list received from
 * the server and the selected stage number, and one instance is reached through the instance
 * property and kept across scene loads.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using JsonFx.Json;

public class StoryManager : MonoBehaviour
{
    /// <summary>
    /// Cached singleton reference; filled lazily by the instance getter and cleared in
    /// OnApplicationQuit.
    /// </summary>
    private static StoryManager s_Instance = null;
    /// <summary>
    /// The getter first looks for an existing StoryManager in the loaded scenes. Only if none
    /// exists does it create a new GameObject named "StoryManager" with this component added. The
    /// result is cached, so later calls skip both the search and the creation.
    /// </summary>
    public static StoryManager instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof(StoryManager)) as StoryManager;
                if (s_Instance == null)
                {
                    GameObject container = new GameObject("StoryManager");
                    s_Instance = container.AddComponent(typeof(StoryManager)) as StoryManager;
                }
            }
            return s_Instance;
        }
    }

    /// <summary>
    /// Drops the cached reference at quit, so any later call to instance searches the scene again
    /// instead of returning the stored component.
    /// </summary>
    private void OnApplicationQuit()
    {
        s_Instance = null;
    }

    /// <summary>
    /// The story camera is disabled in Awake, enabled by EnterStory and disabled again by
    /// ExitStory, so it renders only while a story is playing.
    /// </summary>
    public Camera m_camStory;

    // 스토리 이미지
    public GameObject m_Story_Left_Frame;
    public GameObject m_Story_Right_Frame;
    public GameObject m_Story_Dialog_Frame;
    public GameObject m_Story_Flash_Frame;
    /// <summary>
    /// This label is only a measuring surface for StoryCutSetting. Long lines are written into it
    /// so the label can report where it would cut the text and how many lines it needs.
    /// </summary>
    public UILabel m_Story_Temp_Text;

    /// <summary>
    /// One row of the story CSV. The field order matches grid columns 0 to 16 in
    /// LoadStoryEventCSVTable. iCommandType selects the COMMAND_TYPE, which decides which of the
    /// other fields PlayEvent reads.
    /// </summary>
    private class StoryEventTable
    {
        public int iID;
        public int iCommandType;
        public string szCommand;
        public string szFileName;
        public int iFaceType;
        public string szName;
        public int iPosition;
        public int iPositionDown;
        public float fDelay;
        public string szSound;
        public string szEffectSound;
        public int iFlash;
        public int iShake;
        public int iVibrate;
        public string szStartAnimation;
        public int iCallStage;
        public string szLines;
    }

    /// <summary>
    /// Server-side stage event record, stored by SetStageEventReceiveOnServer and looked up by
    /// iStaticStageEventId in GetStageEventOnStaticId.
    /// </summary>
    public class StageEventDto
    {
        public int iStaticStageEventId;
        public string szTitle;
        public int iCategory;
        public int iEventType;
        public int iStartScene;
        public int iWinScene;
        public string iEnemyTip;
        public int iWaveNum;
        public string iDroplistID;
        public string szStageImage;
        public string szBgImage;
        public int iManaCost;
        public long iEndTime;
        public int iStageLevel;
    }

    public class ScenarioDto
    {
        public bool bNewNode;
        public int iStaticStageId;
        public int iStageStatus;
    }

    /// <summary>
    /// Result of PlayEvent telling PlayStory how to wait before the next row; fWaitTime is read
    /// only for WAIT_TIME.
    /// </summary>
    public class EventInfo
    {
        public EVET_TYPE eEventType;
        public float fWaitTime;
    }

    public enum BACKGROUND_GAMESTATE
    {
        GAME_NONE = 0,
        GAME_NORMAL = 1,
        GAME_STORYMAP = 2,
        GAME_BATTLE = 3,
    }

    public enum CHALLENGETYPE
    {
        CHALLENGETYPE_NONE = -1,
        CHALLENGE_TYPE_EASY = 0,
        CHALLENGE_TYPE_NORMAL = 1,
        CHALLENGE_TYPE_HARD = 2,
    }

    /// <summary>
    /// The values match the integers in CSV column 1. PlayEvent casts the column straight to this
    /// enum, and integers without a matching case fall to its default branch, which does nothing.
    /// </summary>
    public enum COMMAND_TYPE
    {
        NONE = 0,
        DELAY = 1,
        LINES = 2,
        NARRATION = 3,
        SOUND = 4,
        EFFECTSOUND = 5,
        FLASH = 6,
        SHAKE = 7,
        VIBRATE = 8,
        ANIMATION = 9,
        CALLSTAGE = 10,
        POSITIONDOWN = 11,
        BUILDINGBURN = 12,
        CALLGACHA = 13,
        POP_BATTLE_UI = 14,
        STARTGACHA = 15,
    }

    /// <summary>
    /// NORMAL makes PlayStory move to the next row in the same frame. The other three values block
    /// on a timer, on the tap flag or on the continue flag.
    /// </summary>
    public enum EVET_TYPE
    {
        NORMAL = 0,
        WAIT_TIME = 1,
        WAIT_TOUCH = 2,
        WAIT_END_EVENT = 3,
    }

    public enum Event_Category
    {
        EVENT_MODE = 1,
        HERO_MODE = 2,
    }

    public enum MISSION_STATE
    {
        MISSION_STATUS_NONE = 0,
        MISSION_STATUS_PLAY = 1,
        MISSION_STATUS_REWARD = 2,
        MISSION_STATUS_COMPLETE = 3,
    }

    public enum STAGE_DIFF
    {
        NORMAL = 0,
        HARD = 1,
        MASTER = 2,
    }

    public enum STAGE_GRADE
    {
        NORMAL = 1,
        HARD = 2,
        HELL = 3,
        ELITE = 4,
        LEGEND = 5,
    }

    public enum STAGE_STATE
    {
        NONE = 0,
        BEGIN = 1,
        PLAY = 2,
        END = 3,
    }

    /// <summary>
    /// Per-side portrait state. OFF means no portrait is tracked, FORONT_SIDE means "Illust_front"
    /// was the last animation played, and BACK_SIDE means the portrait was pushed back with
    /// "Illust_back".
    /// </summary>
    enum PERSON_IMAGE_STATE
    {
        OFF,
        FORONT_SIDE,
        BACK_SIDE
    }

    /// <summary>
    /// Read from the iPosition column. DrawPersonImage and PlayLines treat every value other than
    /// SHOW_LEFT as the right side.
    /// </summary>
    public enum PERSON_IMAGE_CONTROL_POS
    {
        SHOW_LEFT = 1,
        SHOW_RIGHT = 2
    }

    /// <summary>
    /// Read from the iPositionDown column. Values 3 to 5 are matched by HidePersonImage, and any
    /// other value only hides the dialog frame.
    /// </summary>
    public enum PERSON_IMAGE_CONTROL_HIDE
    {
        HIDE_LEFT = 3,
        HIDE_RIGHT = 4,
        HIDE_ALL = 5
    }

    private List<StageEventDto> m_StageEventList = new List<StageEventDto>();
    /// <summary>
    /// Filled by LoadStoryEventCSVTable and cleared by ExitStory. StoryCutSetting puts the same row
    /// objects into its own list, so edits it makes to a row show up here too.
    /// </summary>
    private List<StoryEventTable> m_StoryEventTableList = new List<StoryEventTable>();

    /// <summary>
    /// Stage id stored by SelectStageNumber and passed on by PopUpBattelUI.
    /// </summary>
    private int m_Stage_Select_Number = 0;

    private bool m_bStoryPlay = false;
    /// <summary>
    /// Set by UpdateProcess on a tap or click. PlayStory consumes it for WAIT_TOUCH rows, and
    /// PlayEvent clears it before each row, so a tap made while an earlier row was running does not
    /// skip the next line.
    /// </summary>
    private bool m_bNextEvent = false;
    /// <summary>
    /// Set by SetContineEvent and consumed by WAIT_END_EVENT rows. PlayEvent also clears it before
    /// each row.
    /// </summary>
    private bool m_ContineEvent = false;
    /// <summary>
    /// Fixed in Awake; it selects mouse-and-keyboard input or touch input in UpdateProcess.
    /// </summary>
    private bool m_bApplicationEditer = false;

    /// <summary>
    /// Portrait instances for each side. DrawPersonImage replaces them, HidePersonImage destroys
    /// them, and ExitStory destroys all four overlay objects.
    /// </summary>
    private GameObject m_objLeftPersonImage;
    private GameObject m_objRightPersonImage;
    private GameObject m_objDialogImage;
    private GameObject m_objFlashImage;

    /// <summary>
    /// Set by the caller through SetBackGameState before a story starts. It decides whether camera
    /// shakes apply and whether ExitStory restores the main UI. ExitStory resets it to GAME_NONE,
    /// so it must be set again for every story.
    /// </summary>
    private BACKGROUND_GAMESTATE m_eBackGameState;

    /// <summary>
    /// The prefab name last shown on each side. When the next line uses the same name, the existing
    /// instance is reused; null forces a new one to be built.
    /// </summary>
    private string m_strPrevLeftPersonFileName;
    private string m_strPrevRightPersonFileName;
    private PERSON_IMAGE_STATE m_eLeftImageState;
    private PERSON_IMAGE_STATE m_eRightImageState;

    private GameObject m_objMeteo;

    /// <summary>
    /// Marks the object to persist across scene loads and starts every story flag and the camera in
    /// the "not playing" state.
    /// </summary>
    private void Awake()
    {
        DontDestroyOnLoad(this);

        if (Application.isEditor)
        {
            m_bApplicationEditer = true;
        }
        else
        {
            m_bApplicationEditer = false;
        }

        m_camStory.enabled = false;
        m_bNextEvent = false;
        m_ContineEvent = false;
        m_bStoryPlay = false;
        m_eBackGameState = BACKGROUND_GAMESTATE.GAME_NONE;
    }

    /// <summary>
    /// Builds the table name from the current language and the story index, loads it as a TextAsset
    /// and splits it into a grid indexed [column, row]. Each row becomes one StoryEventTable in
    /// file order. Convert.ToInt32 returns 0 for a null cell and throws FormatException for
    /// non-numeric text, so a malformed numeric cell stops the load.
    /// </summary>
    private void LoadStoryEventCSVTable(int StoryIndex)
    {
        m_StoryEventTableList.Clear();

        // Example: for story index 3 the name is "tb_script_csv_" followed by the language string
        // from CallC2SGetLanguage, then "_3".
        string strTableName = "tb_script_csv_" + ValrefenModuleManager.instance.CallC2SGetLanguage() + "_" + StoryIndex.ToString();
        TextAsset textAsset = TableManager.instance.TextAssetLoader(strTableName);
        string[,] strGrid = CSVManager.instance.SplitCsvGrid(textAsset.text);
        textAsset = null;

        for (int i = 0; i < strGrid.GetUpperBound(1); i++)
        {
            StoryEventTable stStoryEventTable = new StoryEventTable();
            stStoryEventTable.iID = Convert.ToInt32(strGrid[0, i]);
            stStoryEventTable.iCommandType = Convert.ToInt32(strGrid[1, i]);
            stStoryEventTable.szCommand = strGrid[2, i];
            stStoryEventTable.szFileName = strGrid[3, i];
            stStoryEventTable.iFaceType = Convert.ToInt32(strGrid[4, i]);
            stStoryEventTable.szName = strGrid[5, i];
            stStoryEventTable.iPosition = Convert.ToInt32(strGrid[6, i]);
            stStoryEventTable.iPositionDown = Convert.ToInt32(strGrid[7, i]);
            stStoryEventTable.fDelay = Convert.ToSingle(strGrid[8, i]);
            stStoryEventTable.szSound = strGrid[9, i];
            stStoryEventTable.szEffectSound = strGrid[10, i];
            stStoryEventTable.iFlash = Convert.ToInt32(strGrid[11, i]);
            stStoryEventTable.iShake = Convert.ToInt32(strGrid[12, i]);
            stStoryEventTable.iVibrate = Convert.ToInt32(strGrid[13, i]);
            stStoryEventTable.szStartAnimation = strGrid[14, i];
            stStoryEventTable.iCallStage = Convert.ToInt32(strGrid[15, i]);
            stStoryEventTable.szLines = strGrid[16, i];
            m_StoryEventTableList.Add(stStoryEventTable);
        }

        strGrid = null;
    }

    /// <summary>
    /// Needs to be called before each EnterStory, because ExitStory sets the value back to
    /// GAME_NONE.
    /// </summary>
    public void SetBackGameState(BACKGROUND_GAMESTATE ePrvGameState)
    {
        m_eBackGameState = ePrvGameState;
    }

    /// <summary>
    /// True from EnterStory until ExitStory finishes.
    /// </summary>
    public bool GetStoryPlay()
    {
        return m_bStoryPlay;
    }

    /// <summary>
    /// Order matters here. The table must be loaded before StoryCutSetting starts, because the
    /// coroutine receives m_StoryEventTableList itself.
    /// </summary>
    public void EnterStory(int iNodeIndex)
    {
        // Passes the node index to ModuleManager and flags AndroidBackBtnManager as being in a
        // scenario; ExitStory undoes the flag.
        ModuleManager.instance.CallC2SSenarioInfo(iNodeIndex);
        AndroidBackBtnManager.instance.SetSenarioFlag(true);

        m_bStoryPlay = true;
        LoadStoryEventCSVTable(iNodeIndex);
        m_camStory.enabled = true;
        
        // Clearing the previous file names and states makes the first LINES row on each side build
        // a fresh portrait instead of reusing a stale one.
        m_strPrevLeftPersonFileName = null;
        m_strPrevRightPersonFileName = null;
        m_eLeftImageState = PERSON_IMAGE_STATE.OFF;
        m_eRightImageState = PERSON_IMAGE_STATE.OFF;

        // Started by name so that ExitStory can stop it with StopCoroutine(string), which only
        // works for coroutines started by name.
        StartCoroutine("StoryCutSetting", m_StoryEventTableList);
    }

    /// <summary>
    /// Called when PlayStory reaches the end of the list and from SkipStory. It restores the idle
    /// state in the same order that EnterStory set it up.
    /// </summary>
    public void ExitStory()
    {
        // Stopping both coroutines by name halts whichever stage is active. A skip during the
        // measuring wait therefore never reaches PlayStory. PhoneVibrateSchdule is not stopped
        // here.
        StopCoroutine("PlayStory");
        StopCoroutine("StoryCutSetting");

        m_strPrevLeftPersonFileName = null;
        m_strPrevRightPersonFileName = null;
        m_eLeftImageState = PERSON_IMAGE_STATE.OFF;
        m_eRightImageState = PERSON_IMAGE_STATE.OFF;

        m_Story_Left_Frame.SetActive(false);
        m_Story_Right_Frame.SetActive(false);
        m_Story_Dialog_Frame.SetActive(false);

        // Unity's overloaded bool test also treats already-destroyed objects as false, so each
        // Destroy runs only on a live instance.
        if (m_objFlashImage)
        {
            Destroy(m_objFlashImage);
        }

        if (m_objDialogImage)
        {
            Destroy(m_objDialogImage);
        }

        if (m_objLeftPersonImage)
        {
            Destroy(m_objLeftPersonImage);
        }

        if (m_objRightPersonImage)
        {
            Destroy(m_objRightPersonImage);
        }

        m_StoryEventTableList.Clear();
        m_camStory.enabled = false;

        m_bStoryPlay = false;

        // The main UI is restored only when the story was launched over the normal game and the
        // current node is not 0. For story-map or battle backgrounds the UI is left as the caller
        // set it.
        if (m_eBackGameState == BACKGROUND_GAMESTATE.GAME_NORMAL)
        {
            if (UserManager.instance.GetNowNodeIdx() != 0)
            {
                Game_Ui_Controller.instance.TopBar_Down_Button();
                Game_Ui_Controller.instance.MainBar_Up_Button();
                Game_Ui_Controller.instance.LMainBar_View();

                GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL);
            }
        }

        // With GAME_NONE, later camera shakes are ignored and the next ExitStory skips the UI
        // restore unless SetBackGameState is called again.
        m_eBackGameState = BACKGROUND_GAMESTATE.GAME_NONE;

        ModuleManager.instance.CallC2SMercurySenario();
        AndroidBackBtnManager.instance.SetSenarioFlag(false);
    }

    /// <summary>
    /// Runs the rows one at a time. PlayEvent performs each row's action immediately and returns
    /// how long to hold before the next row.
    /// </summary>
    private IEnumerator PlayStory(List<StoryEventTable> listStoryEventTable)
    {
		// 마지막 스크립트 제외
		listStoryEventTable.RemoveAt(listStoryEventTable.Count - 1);

        // Rows that return NORMAL do not yield, so a run of sound, flash or hide rows all take
        // effect in the same frame as the following line of dialogue.
        foreach (StoryEventTable stStoryEventTable in listStoryEventTable)
        {
            // An empty list makes the RemoveAt above throw before this loop is reached.
            EventInfo stEventInfo = PlayEvent(stStoryEventTable);

            switch(stEventInfo.eEventType)
            {
                case EVET_TYPE.WAIT_TIME:
                    {
                        // WaitForSeconds uses scaled time, so the delay stretches or shrinks with
                        // Time.timeScale.
                        yield return new WaitForSeconds(stEventInfo.fWaitTime);
                    }
                    break;
                case EVET_TYPE.WAIT_TOUCH:
                    {
                        // Polls once per frame until UpdateProcess reports a tap.
                        while (!m_bNextEvent)
                        {
                            yield return null;
                        }
                        // Consumes the tap so that it advances only one row.
                        m_bNextEvent = false;
                    }
                    break;

                case EVET_TYPE.WAIT_END_EVENT:
                {
                    // Blocks until outside code calls SetContineEvent, as after the gacha started
                    // by CALLGACHA or STARTGACHA.
                    while(!m_ContineEvent)
                    {
                        yield return null;
                    }

                    m_ContineEvent = false;
                }
                break;
            }
        }
        
        // ExitStory is reached only when every row has been played. It calls
        // StopCoroutine("PlayStory") while this coroutine is still finishing.
        ExitStory();
    }

    /// <summary>
    /// Splits long text rows into two rows when the text would need more than four lines. Each
    /// split costs a 0.05 s measuring wait before playback begins. A second half is not measured
    /// again, so a row is split at most once.
    /// </summary>
    private IEnumerator StoryCutSetting(List<StoryEventTable> listStoryEventTable)
    {
        int Count = 0;
        List<StoryEventTable> TempListStory = new List<StoryEventTable>();

        foreach (StoryEventTable stStoryEventTable in listStoryEventTable)
        {
            // Rows without text (sound, delay and similar commands) pass through unchanged.
            if (stStoryEventTable.szLines == null)
            {
                TempListStory.Add(stStoryEventTable);
            }
            else
            {
                int TextLength = stStoryEventTable.szLines.Length;

                // Text of 65 characters or fewer is never measured and is kept whole.
                if (TextLength > 65)
                {
                    // 컷팅 해준다.
                    m_Story_Temp_Text.GetComponent<UILabel>().text = stStoryEventTable.szLines;

                    // The one-frame-scale wait gives the label time to lay out the new text, so
                    // that GetCutPos and GetLineCount read the updated layout.
                    yield return new WaitForSeconds(0.05f);
                    // 컬러값 체크하여 텍스트 길이 반환.
                    int postion = PlusCutPos(stStoryEventTable.szLines);

                    // The cut index is incremented so that Substring keeps the character at the
                    // reported index in the first half.
                    int CutPos = m_Story_Temp_Text.GetCutPos();
                    CutPos += 1;

                    int LineCount = m_Story_Temp_Text.GetLineCount();
                    
                    // Four lines or fewer fit in the dialog, so the row is kept whole even though
                    // it was longer than 65 characters.
                    if (LineCount > 4)
                    {
                        string BeforeText = stStoryEventTable.szLines.Substring(0, CutPos);
                        string AfterText = string.Empty;

                        // Example: a 100-character line, reported cut 59 and one colour code give
                        // CutPos 60 and postion 7. Since 67 ≤ 100, the first half is the first 60
                        // characters and the second half is Substring(67, 33).
                        if (CutPos + postion > TextLength)
                        {
                            AfterText = stStoryEventTable.szLines.Substring(CutPos, TextLength - CutPos);
                        }
                        else
                        {
                            AfterText = stStoryEventTable.szLines.Substring(CutPos + postion, TextLength - CutPos - postion);
                        }

                        // The original row keeps its command type, portrait and name and now holds
                        // only the first half. Because it is the same object, the change also
                        // shows in m_StoryEventTableList.
                        stStoryEventTable.szLines = BeforeText;
                        TempListStory.Add(stStoryEventTable);

                        // The second half becomes a NARRATION row. Only the ID, command, face type
                        // and text are copied, so it shows with both speaker arrows hidden and no
                        // portrait change.
                        StoryEventTable tempStoryEventTable = new StoryEventTable();

                        tempStoryEventTable.iID = stStoryEventTable.iID;
                        tempStoryEventTable.iCommandType = (int)COMMAND_TYPE.NARRATION;
                        tempStoryEventTable.szCommand = stStoryEventTable.szCommand;
                        tempStoryEventTable.iFaceType = stStoryEventTable.iFaceType;
                        tempStoryEventTable.szLines = AfterText;

                        TempListStory.Add(tempStoryEventTable);
                    }
                    else
                    {
                        TempListStory.Add(stStoryEventTable);
                    }
                }
                else
                {
                    TempListStory.Add(stStoryEventTable);
                }

                Count++;
            }
        }

        // PlayStory gets the new list by name, so ExitStory can stop it. The membership of the
        // original table list is not changed.
        StartCoroutine("PlayStory", TempListStory);
    }

	/// <summary>
	/// Counts the characters taken up by NGUI colour codes of the form "[RRGGBB]", adding 7 for
	/// each one. Example: "[FF0000]Hi[00FF00]!" returns 14. A bracket group counts only when
	/// re-encoding the parsed colour gives back the same six characters in upper case, so
	/// non-colour bracket text adds nothing.
	/// </summary>
	public int PlusCutPos(string story_text)
	{
		int count = 0;
		int length = story_text.Length;

		for(int i = 0; i < length; i++)
		{
			char ch = story_text[i];

            if (ch != '[') continue;

			if( i + 2 < length && i + 7 < length)
			{
				// The closing bracket must sit exactly seven characters after the opening one,
				// which leaves room for six hex digits.
				if(story_text[i+7] == ']')
				{
					var cc = NGUITools.ParseColor(story_text, i + 1);
					string col = NGUITools.EncodeColor(cc);
					string retCode = story_text.Substring(i+1, 6).ToUpper();
					if(col == retCode)
					{
						count = count + 7;
					}
				}
			}
		}

		return count;
	}

    /// <summary>
    /// Turns one row into its on-screen action and reports how PlayStory should wait. Dialogue and
    /// narration wait for a tap, DELAY waits fDelay seconds, the two gacha commands wait for
    /// SetContineEvent, and every other command continues immediately.
    /// </summary>
    private EventInfo PlayEvent(StoryEventTable storyEventInfo)
    {
        // Both flags are cleared before the action runs, so only input that arrives after this row
        // started can release it.
        m_bNextEvent = false;
        m_ContineEvent = false;

        EventInfo eventinfo = new EventInfo();

        switch( (COMMAND_TYPE)storyEventInfo.iCommandType )
        {
            case COMMAND_TYPE.DELAY:
                {
                    eventinfo.eEventType = EVET_TYPE.WAIT_TIME;
                    eventinfo.fWaitTime = storyEventInfo.fDelay;
                    return eventinfo;
                }
            case COMMAND_TYPE.LINES:
                {
                    // iPosition is cast without checking, so any value other than 1 draws on the
                    // right side.
                    PlayLines(storyEventInfo.szName, storyEventInfo.szFileName, (PERSON_IMAGE_CONTROL_POS)storyEventInfo.iPosition, storyEventInfo.szLines, storyEventInfo.iFaceType);
                    eventinfo.eEventType = EVET_TYPE.WAIT_TOUCH;
                    return eventinfo;
                }

            case COMMAND_TYPE.NARRATION:
                {
                    PlayNarration(storyEventInfo.szLines);
                    eventinfo.eEventType = EVET_TYPE.WAIT_TOUCH;
                    return eventinfo;
                }

            case COMMAND_TYPE.SOUND:
                {
                    PlayBGMSound(storyEventInfo.szSound);
                    eventinfo.eEventType = EVET_TYPE.NORMAL;
                    return eventinfo;
                }

            case COMMAND_TYPE.EFFECTSOUND:
                {
                    PlayEffectSound(storyEventInfo.szEffectSound);
                    eventinfo.eEventType = EVET_TYPE.NORMAL;
                    return eventinfo;
                }

            case COMMAND_TYPE.FLASH:
                {
                    PlayScreenFlash(storyEventInfo.iFlash);
                    eventinfo.eEventType = EVET_TYPE.NORMAL;
                    return eventinfo;
                }

            case COMMAND_TYPE.SHAKE:
                {
                    PlayCameraShake(storyEventInfo.iShake);
                    eventinfo.eEventType = EVET_TYPE.NORMAL;
                    return eventinfo;
                }

            case COMMAND_TYPE.VIBRATE:
                {
                    PlayPhoneVibrate(storyEventInfo.iVibrate);
                    eventinfo.eEventType = EVET_TYPE.NORMAL;
                    return eventinfo;
                }

            case COMMAND_TYPE.ANIMATION:
                {
                    PlayPrefabAnimation(storyEventInfo.szStartAnimation);
                    eventinfo.eEventType = EVET_TYPE.NORMAL;
                    return eventinfo;
                }

            case COMMAND_TYPE.CALLSTAGE:
                {
                    PlayChangeStage(storyEventInfo.iCallStage);
                    eventinfo.eEventType = EVET_TYPE.NORMAL;
                    return eventinfo;
                }

            case COMMAND_TYPE.POSITIONDOWN:
                {
                    HidePersonImage((PERSON_IMAGE_CONTROL_HIDE)storyEventInfo.iPositionDown);
                    eventinfo.eEventType = EVET_TYPE.NORMAL;
                    return eventinfo;
                }

            case COMMAND_TYPE.BUILDINGBURN:
                {
                    AddWorldBuildBreak();
                    eventinfo.eEventType = EVET_TYPE.NORMAL;
                    return eventinfo;
                }

            case COMMAND_TYPE.CALLGACHA:
            {
                // The same helper serves both gacha commands and picks the gacha type from the
                // command it is given.
                PlayCallGacha(StoryManager.COMMAND_TYPE.CALLGACHA);
                eventinfo.eEventType = EVET_TYPE.WAIT_END_EVENT;
                return eventinfo;
            }

		case COMMAND_TYPE.POP_BATTLE_UI:
			{
				PopUpBattelUI();
				eventinfo.eEventType = EVET_TYPE.NORMAL;
				return eventinfo;
			}

		case COMMAND_TYPE.STARTGACHA:
			{
				PlayCallGacha(StoryManager.COMMAND_TYPE.STARTGACHA);
				eventinfo.eEventType = EVET_TYPE.WAIT_END_EVENT;
				return eventinfo;
			}

            case COMMAND_TYPE.NONE:
            default:
                {
                    eventinfo.eEventType = EVET_TYPE.NORMAL;
                    return eventinfo;
                }
        }
    }

    /// <summary>
    /// In the code shown it is reached only through the Q key in the editor. Both branches end the
    /// story, and the intro node (index 0) additionally keeps the game moving.
    /// </summary>
    private void SkipStory()
    {
        // 인트로는 배경 재생 살리고
        if (UserManager.instance.GetNowNodeIdx() == 0)
        {
            ExitStory();
            // When the intro is skipped in game, the broken-building animations are played and the
            // intro battle is started, standing in for the rows that were not played.
            if (GameLoopManager.instance.GetGameState() == GameLoopManager.INIT_STEP.INGAME)
            {
                AddWorldBuildBreak();
                PlayChangeStage(1);
            }
        }
        else
        {
            // 배경 꺼줘
            ExitStory();
        }
    }

    /// <summary>
    /// This is not a Unity callback, so its owner must call it every frame while a story is shown.
    /// It only sets flags, and PlayEvent clears them at the start of each row.
    /// </summary>
    public void UpdateProcess()
    {
        if (m_bApplicationEditer)
        {
            if (Input.GetMouseButtonDown(0))
            {
                m_bNextEvent = true;
            }

            if (Input.GetKeyDown(KeyCode.Q))
            {
                SkipStory();
            }
        }
        else
        {
            // TouchCheckProcess must run before GetTouchPressed so that the pressed state reflects
            // this frame.
            TouchCheckManager.instance.TouchCheckProcess();

            // Only a single finger that began touching this frame counts. Holding a finger down
            // therefore advances one row, not one row per frame.
            if (Input.touchCount == 1 && TouchCheckManager.instance.GetTouchPressed())
            {
                if (Input.GetTouch(0).phase == TouchPhase.Began)
                {
                    m_bNextEvent = true;
                }
            }
        }
    }

    /// <summary>
    /// Plays "Illust_back" on the other side's image if that side is in front. When the file names
    /// match, it brings the current image forward if it was pushed back; otherwise it destroys the
    /// current image. It returns true only when the previous and new file names are equal.
    /// </summary>
    private bool PersonImageControl(PERSON_IMAGE_STATE eNowImageState, PERSON_IMAGE_STATE eDiffImageState, GameObject objNowImage, GameObject objDiffImage, string strPrevImageName, string strNowImageName)
    {
        bool bRetValue = false;

        if (eDiffImageState == PERSON_IMAGE_STATE.FORONT_SIDE && objDiffImage)
        {
            objDiffImage.transform.FindChild("img").gameObject.animation.Play("Illust_back");
            eDiffImageState = PERSON_IMAGE_STATE.BACK_SIDE;
        }

        if (strPrevImageName == strNowImageName)
        {
            if (eNowImageState == PERSON_IMAGE_STATE.BACK_SIDE && objNowImage)
            {
                objNowImage.transform.FindChild("img").gameObject.animation.Play("Illust_front");
                eNowImageState = PERSON_IMAGE_STATE.FORONT_SIDE;
            }

            bRetValue = true;
        }
        else
        {
            Destroy(objNowImage);
            strPrevImageName = strNowImageName;
            eNowImageState = PERSON_IMAGE_STATE.FORONT_SIDE;
        }

        return bRetValue;
    }

    /// <summary>
    /// Brings the speaking side to the front and pushes the other side back. The speaker's portrait
    /// is reused when the prefab name matches the last one shown on that side; otherwise it is
    /// rebuilt from Resources under the frame's "_img" child, and the speaker name label is set.
    /// The left and right branches mirror each other.
    /// </summary>
    private void DrawPersonImage(PERSON_IMAGE_CONTROL_POS ePessonImageType, string strPersonName, string strPersonFileName, int iFaceAniNum = 0)
    {
        if (ePessonImageType == PERSON_IMAGE_CONTROL_POS.SHOW_LEFT)
        {
            // Pushes the other side back first, so that only one portrait appears in front at a
            // time.
            if (m_eRightImageState == PERSON_IMAGE_STATE.FORONT_SIDE && m_objRightPersonImage)
            {
                GameObject PersonImage = m_objRightPersonImage.transform.FindChild("img").gameObject;
                if(PersonImage)
				{
                	PersonImage.animation.Play("Illust_back");
				}
                m_eRightImageState = PERSON_IMAGE_STATE.BACK_SIDE;
            }

            if (m_strPrevLeftPersonFileName == strPersonFileName)
            {
                if (m_objLeftPersonImage)
                {
					GameObject PersonImage = m_objLeftPersonImage.transform.FindChild("img").gameObject;
					if(PersonImage)
					{						
                    	// The face number is applied on every line, so expressions change without
                    	// rebuilding the portrait.
                    	PersonImage.GetComponent<AniCon_OnOff>().SetAniNumber(iFaceAniNum);

                    	if (m_eLeftImageState == PERSON_IMAGE_STATE.BACK_SIDE)
                    	{
                        	PersonImage.animation.Play("Illust_front");
                    	}
					}

                    m_eLeftImageState = PERSON_IMAGE_STATE.FORONT_SIDE;
                }
            }
            else
            {
                // 새로 만들자.
                Destroy(m_objLeftPersonImage);
                // Recording the file name lets the next line from the same speaker take the reuse
                // branch above.
                m_strPrevLeftPersonFileName = strPersonFileName;
                m_eLeftImageState = PERSON_IMAGE_STATE.FORONT_SIDE;
                
                // The frame is activated before GetComponentsInChildren. That call skips inactive
                // objects by default, so the "_img" and "name" children would otherwise not be
                // found.
                m_Story_Left_Frame.SetActive(true);

                Transform[]showPersonEvent = m_Story_Left_Frame.GetComponentsInChildren<Transform>();

                foreach (Transform trsPersonEvent in showPersonEvent)
                {
                    if (trsPersonEvent.name == "_img")
                    {
                        // The prefab is loaded from "Prefab/Illust/" plus the CSV file name. A
                        // missing prefab loads as null, and the Instantiate call then throws.
                        GameObject objPersonImage = Resources.Load("Prefab/Illust/" + strPersonFileName) as GameObject;
                        m_objLeftPersonImage = Instantiate(objPersonImage,new Vector3(0,0,0.0001f),Quaternion.Euler(0,0,0.0001f)) as GameObject;
                        m_objLeftPersonImage.transform.parent = trsPersonEvent.gameObject.transform;
                        // Copying the prefab's local position and scale after parenting keeps the
                        // prefab's own layout relative to the anchor instead of its world
                        // placement.
                        m_objLeftPersonImage.transform.localPosition = objPersonImage.gameObject.transform.localPosition;
                        m_objLeftPersonImage.transform.localScale = objPersonImage.gameObject.transform.localScale;
                        objPersonImage = null;

						GameObject PersonImage = m_objLeftPersonImage.transform.FindChild("img").gameObject;
						if( PersonImage )
						{
                        	PersonImage.GetComponent<AniCon_OnOff>().SetAniNumber(iFaceAniNum);
                        	PersonImage.animation.Play("Illust_front");
						}
                    }
                    // The speaker name is written into the child label named "Right_Name" under
                    // "name", and the localized font is applied to it.
                    if (trsPersonEvent.name == "name")
                    {
                        Transform[] showPersonName = trsPersonEvent.gameObject.GetComponentsInChildren<Transform>();

                        foreach (Transform trsPersonName in showPersonName)
                        {
                            if (trsPersonName.name == "Right_Name")
                            {
                                trsPersonName.GetComponent<UILabel>().text = strPersonName;
                                LocalizeManager.instance.SetLaocalizeFont(trsPersonName.gameObject);
                            }
                        }
                    }
                } 
            }
        }
        else
        {
            // Mirror of the left branch above, with the roles of the two sides swapped.
            if (m_eLeftImageState == PERSON_IMAGE_STATE.FORONT_SIDE && m_objLeftPersonImage)
            {
                GameObject PersonImage = m_objLeftPersonImage.transform.FindChild("img").gameObject;
				if( PersonImage )
				{
                    PersonImage.animation.Play("Illust_back");
				}

                m_eLeftImageState = PERSON_IMAGE_STATE.BACK_SIDE;
            }

            if (m_strPrevRightPersonFileName == strPersonFileName)
            {
                if (m_objRightPersonImage)
                {
                   
					GameObject PersonImage = m_objRightPersonImage.transform.FindChild("img").gameObject;
					if(PersonImage)
					{						
                    	PersonImage.GetComponent<AniCon_OnOff>().SetAniNumber(iFaceAniNum);

                    	if (m_eRightImageState == PERSON_IMAGE_STATE.BACK_SIDE)
                    	{
                        	PersonImage.animation.Play("Illust_front");
                    	}
					}

                    m_eRightImageState = PERSON_IMAGE_STATE.FORONT_SIDE;
                }
            }
            else
            {
                // 새로 만들자.
                Destroy(m_objRightPersonImage);
                m_strPrevRightPersonFileName = strPersonFileName;
                m_eRightImageState = PERSON_IMAGE_STATE.FORONT_SIDE;
               
                m_Story_Right_Frame.SetActive(true);

                Transform[] showPersonEvent = m_Story_Right_Frame.GetComponentsInChildren<Transform>();

                foreach (Transform trsPersonEvent in showPersonEvent)
                {
                    if (trsPersonEvent.name == "_img")
                    {
                        GameObject objPersonImage = Resources.Load("Prefab/Illust/" + strPersonFileName) as GameObject;
                        m_objRightPersonImage = Instantiate(objPersonImage, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0)) as GameObject;
                        m_objRightPersonImage.transform.parent = trsPersonEvent.gameObject.transform;
                        m_objRightPersonImage.transform.localPosition = objPersonImage.gameObject.transform.localPosition;
                        m_objRightPersonImage.transform.localScale = objPersonImage.gameObject.transform.localScale;
                        objPersonImage = null;

						GameObject PersonImage = m_objRightPersonImage.transform.FindChild("img").gameObject;
						if( PersonImage )
						{
                        	PersonImage.GetComponent<AniCon_OnOff>().SetAniNumber(iFaceAniNum);
                        	PersonImage.animation.Play("Illust_front");
						}

                    }

                    if (trsPersonEvent.name == "name")
                    {
                        Transform[] showPersonName = trsPersonEvent.gameObject.GetComponentsInChildren<Transform>();

                        foreach (Transform trsPersonName in showPersonName)
                        {
                            if (trsPersonName.name == "Right_Name")
                            {
                                trsPersonName.GetComponent<UILabel>().text = strPersonName;
                                LocalizeManager.instance.SetLaocalizeFont(trsPersonName.gameObject);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Draws or updates the speaker's portrait, then fills the dialog box, showing the arrow on the
    /// speaker's side.
    /// </summary>
    private void PlayLines(string strPersonName, string strPersonFileName, PERSON_IMAGE_CONTROL_POS ePessonImageType, string strLines, int iFaceType = 0)
    {
        // A row with no file name shows neither a portrait nor text, although PlayEvent still
        // makes it wait for a tap.
        if (strPersonFileName == null)
        {
            return;
        }

        if (ePessonImageType == PERSON_IMAGE_CONTROL_POS.SHOW_LEFT)
        {
            DrawPersonImage(ePessonImageType, strPersonName, strPersonFileName, iFaceType);
        }
        else
        {
            DrawPersonImage(ePessonImageType, strPersonName, strPersonFileName, iFaceType);
        }

        // With a portrait but no text, only the portrait changes and the dialog box is left as it
        // was.
        if (strLines == null)
        {
            return;
        }

        // The two characters backslash-c in the CSV stand for a comma, because a literal comma
        // would split the cell.
        strLines = strLines.Replace("\\c", ",");
        
        // 스토리 하단 텍스트
        m_Story_Dialog_Frame.SetActive(true);

        // Passing true includes inactive children, so an arrow frame hidden on an earlier line can
        // be found and shown again.
        Transform[] showEvent = m_Story_Dialog_Frame.GetComponentsInChildren<Transform>(true);
        
        foreach (Transform trsEvent in showEvent)
        {
            if (ePessonImageType == PERSON_IMAGE_CONTROL_POS.SHOW_LEFT)
            {
                if (trsEvent.name == "log_arrowL_Frame")
                {
                    trsEvent.gameObject.SetActive(true);
                }
                else if (trsEvent.name == "log_arrowR_Frame")
                {
                    trsEvent.gameObject.SetActive(false);
                }
            }
            else
            {
                if (trsEvent.name == "log_arrowR_Frame")
                {
                    trsEvent.gameObject.SetActive(true);
                }
                else if (trsEvent.name == "log_arrowL_Frame")
                {
                    trsEvent.gameObject.SetActive(false);
                }
            }

            if (trsEvent.name == "Story")
            {
                
                // The two characters backslash-n in the CSV become a real line break.
                string TempText = strLines.Replace("\\n", "\n\r");
                
                trsEvent.GetComponent<UILabel>().text = TempText;
                LocalizeManager.instance.SetLaocalizeFont(trsEvent.gameObject);
            }
        }
    }

    /// <summary>
    /// Removes the portraits named by the POSITIONDOWN value and always hides the dialog box.
    /// </summary>
    private void HidePersonImage(PERSON_IMAGE_CONTROL_HIDE ePersonImage)
    {
        m_Story_Dialog_Frame.SetActive(false);
        switch (ePersonImage)
        {
            case PERSON_IMAGE_CONTROL_HIDE.HIDE_LEFT:
                {
                    if (m_objLeftPersonImage)
                    {
                        m_Story_Left_Frame.SetActive(false);
                        Destroy(m_objLeftPersonImage);
                    }

                    // The name and state are cleared even when no portrait existed, so the next
                    // LINES row on this side always builds a new one.
                    m_strPrevLeftPersonFileName = null;
                    m_eLeftImageState = PERSON_IMAGE_STATE.OFF;
                }
                break;

            case PERSON_IMAGE_CONTROL_HIDE.HIDE_RIGHT:
                {
                    if (m_objRightPersonImage)
                    {
                        m_Story_Right_Frame.SetActive(false);
                        Destroy(m_objRightPersonImage);
                    }

                    m_strPrevRightPersonFileName = null;
                    m_eRightImageState = PERSON_IMAGE_STATE.OFF;
                }
                break;

            case PERSON_IMAGE_CONTROL_HIDE.HIDE_ALL:
                if (m_objLeftPersonImage)
                {
                    m_Story_Left_Frame.SetActive(false);
                    Destroy(m_objLeftPersonImage);
                }

                if (m_objRightPersonImage)
                {
                    m_Story_Right_Frame.SetActive(false);
                    Destroy(m_objRightPersonImage);
                }

                m_strPrevLeftPersonFileName = null;
                m_strPrevRightPersonFileName = null;
                m_eLeftImageState = PERSON_IMAGE_STATE.OFF;
                m_eRightImageState = PERSON_IMAGE_STATE.OFF;
                break;

            // Unmatched values have already hidden the dialog box and change nothing else.
            default:
                break;
        }
    }

    /// <summary>
    /// Shows text in the dialog box without a speaker. Both arrow frames are hidden, so no side is
    /// pointed at.
    /// </summary>
    private void PlayNarration(string strNarration)
    {
        if (strNarration == null)
        {
            return;
        }

        // Decodes the same backslash-c comma escape used in PlayLines.
        strNarration = strNarration.Replace("\\c", ",");

        // 스토리 하단 텍스트
        m_Story_Dialog_Frame.SetActive(true);

        Transform[] showEvent = m_Story_Dialog_Frame.GetComponentsInChildren<Transform>();

        foreach (Transform trsEvent in showEvent)
        {
            if (trsEvent.name == "log_arrowL_Frame")
            {
                trsEvent.gameObject.SetActive(false);
            }
            else if (trsEvent.name == "log_arrowR_Frame")
            {
                trsEvent.gameObject.SetActive(false);
            }
            else if (trsEvent.name == "Story")
            {
                string TempText = strNarration.Replace("\\n", "\n\r");

                trsEvent.gameObject.SetActive(true);
                trsEvent.GetComponent<UILabel>().text = TempText;
                LocalizeManager.instance.SetLaocalizeFont(trsEvent.gameObject);
            }
        }
    }

    /// <summary>
    /// "BGM_off" stops the story music. Any other string is passed to the BGM manager as a track
    /// name.
    /// </summary>
    private void PlayBGMSound(string strBGMSoundMsg)
    {
        if (strBGMSoundMsg == "BGM_off")
        {
            Sound_BGM_Manager_fix.instance.StopBGMSound(Sound_BGM_Manager_fix.SOUNDBGMICHANNELNDEX.MAIN_SOUND_CHANNEL);
            
            // Outside the intro node, stopping story music resumes the music that fits the
            // background state: the field theme outside battle, or a battle theme picked by battle
            // type. Hero battles use BGM_BATTLE_02, arena battles BGM_BATTLE_03, and other battle
            // types BGM_BATTLE. On node 0 the music stays off.
            if (UserManager.instance.GetNowNodeIdx() != 0)
            {
                if (GameLoopManager.instance.GetGameState() != GameLoopManager.INIT_STEP.INGAME_BATTLE)
                {
                    Sound_BGM_Manager_fix.instance.SetBGMandPlay(Sound_BGM_Manager_fix.SOUNDBGMINDEX.BGM_INFANTASY, Sound_BGM_Manager_fix.SOUNDBGMICHANNELNDEX.MAIN_SOUND_CHANNEL);
                }
                else
                {
                    if(BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE_EVENT)
                    {
                        Sound_BGM_Manager_fix.instance.EventStageBGMPlay();
                    }

                    if (BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_HERO_BATTLE)
                    {
                        Sound_BGM_Manager_fix.instance.SetBGMandPlay(Sound_BGM_Manager_fix.SOUNDBGMINDEX.BGM_BATTLE_02, Sound_BGM_Manager_fix.SOUNDBGMICHANNELNDEX.MAIN_SOUND_CHANNEL);
                    }
                    else if(BattleManager.instance.BattleTypeValue == BattleManager.BATTLE_TYPE.BATTLE_TYPE_ARENA)
                    {
                        Sound_BGM_Manager_fix.instance.SetBGMandPlay(Sound_BGM_Manager_fix.SOUNDBGMINDEX.BGM_BATTLE_03, Sound_BGM_Manager_fix.SOUNDBGMICHANNELNDEX.MAIN_SOUND_CHANNEL);
                    }
                    else
                    {
                        Sound_BGM_Manager_fix.instance.SetBGMandPlay(Sound_BGM_Manager_fix.SOUNDBGMINDEX.BGM_BATTLE, Sound_BGM_Manager_fix.SOUNDBGMICHANNELNDEX.MAIN_SOUND_CHANNEL);
                    }
                }
            }
        }
        else
        {
            Sound_BGM_Manager_fix.instance.SetBGMandPlay(strBGMSoundMsg, Sound_BGM_Manager_fix.SOUNDBGMICHANNELNDEX.MAIN_SOUND_CHANNEL);
        }
    }

    private void PlayEffectSound(string strEffectSoundMsg)
    {
        Sound_Effect_Manager_fix.instance.SetEffectandPlay(strEffectSoundMsg, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
    }

    /// <summary>
    /// Adds a flash overlay under the flash frame that destroys itself after the given number of
    /// seconds.
    /// </summary>
    private void PlayScreenFlash(float fDestroyTime)
    {
        GameObject objFlashImage = Resources.Load("Prefab/Scenario/flash_box") as GameObject;
        m_objFlashImage = Instantiate(objFlashImage, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
        m_objFlashImage.transform.parent = m_Story_Flash_Frame.gameObject.transform;

        // Example: an iFlash value of 1 removes the overlay after one second. m_objFlashImage
        // tracks only the latest flash, so ExitStory can clean up only that one early.
        Destroy(m_objFlashImage, fDestroyTime);

        objFlashImage = null;
    }

    /// <summary>
    /// Shakes apply only over the normal game view. Story-map and battle backgrounds, and
    /// GAME_NONE, ignore the command.
    /// </summary>
    private void PlayCameraShake(int iCameraShakeTime)
    {
        switch (m_eBackGameState)
        {
            case BACKGROUND_GAMESTATE.GAME_NORMAL:
                CameraManager.instance.ShakeMainCamera(iCameraShakeTime);
                break;

            case BACKGROUND_GAMESTATE.GAME_STORYMAP:
                break;

            case BACKGROUND_GAMESTATE.GAME_BATTLE:
                break;
        }
    }

    private void PlayPhoneVibrate(int iVibrateTime)
    {
        // Runs on its own coroutine, so PlayStory does not wait for it and ExitStory does not stop
        // it.
        StartCoroutine("PhoneVibrateSchdule", iVibrateTime);
    }

    /// <summary>
    /// Example: a value of 3 gives three pulses, 0.5 s apart. A value of 0 or less gives none.
    /// </summary>
    private IEnumerator PhoneVibrateSchdule(int iVibrateTime)
    {
        for (int i = 0; i < iVibrateTime; i++)
        {
            Handheld.Vibrate();
            yield return new WaitForSeconds(0.5f);
        }
    }

    /// <summary>
    /// Spawns the meteor effect under the flash frame. Because the reference is dropped right after
    /// scheduling the destroy, ExitStory does not remove it; only the 10-second timer does.
    /// </summary>
    private void PlayMeteo()
    {
        GameObject objMeteo = Resources.Load("Prefab/Build/Ani_effect/2_MeteorWarUse") as GameObject;
        m_objMeteo = Instantiate(objMeteo, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
        m_objMeteo.transform.parent = m_Story_Flash_Frame.transform;
        m_objMeteo.transform.localPosition = objMeteo.transform.localPosition;
        if (objMeteo)
        {
            objMeteo = null;
        }

        Destroy(m_objMeteo, 10.0f);
        if (m_objMeteo)
        {
            m_objMeteo = null;
        }
    }

    /// <summary>
    /// Plays the break animation on every world building whose state is BREAK.
    /// </summary>
    private void AddWorldBuildBreak()
    {
        GameObject objBuild = BuildResourceManager.instance.m_objWorldBuild;
        Transform[] showBuild = objBuild.GetComponentsInChildren<Transform>();

        foreach (Transform trsObjBuild in showBuild)
        {
            // Buildings are matched by the default name Unity gives instantiated clones of the
            // BaseBuild prefab.
            if (trsObjBuild.name == "BaseBuild(Clone)")
            {
                if (trsObjBuild.GetComponent<BaseBuildObject>().GetBuildState() == NormalGameManager.BUILD_STATE.BREAK)
                {
                    trsObjBuild.GetComponent<BaseBuildObject>().AddBuildBrakeAnimation();
                }
            }
        }
    }

    /// <summary>
    /// "1_Meteor" starts the meteor effect, "0_Donenletter" has a case that does nothing, and any
    /// other string is ignored.
    /// </summary>
    private void PlayPrefabAnimation(string strAnimation)
    {
        switch (strAnimation)
        {
            case "0_Donenletter":
                break;

            case "1_Meteor":
                {
                    PlayMeteo();
                }
                break;
        }
    }

    /// <summary>
    /// Values of the CALLSTAGE column. Only INTRO_BATTLE_STAGE has an action in PlayChangeStage.
    /// </summary>
    enum CALL_STAGE
    {
        NONE = 0,
        INTRO_BATTLE_STAGE = 1,
        ENDING = 2,
    }

    /// <summary>
    /// Integers that are not 1, including 0 and 2, do nothing.
    /// </summary>
    private void PlayChangeStage(int iCallStage)
    {
        CALL_STAGE eStage = (CALL_STAGE)iCallStage;

        switch (eStage)
        {
            case CALL_STAGE.INTRO_BATTLE_STAGE:
                {
                    BattleManager.instance.BattleTypeValue = BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE;
                    StartFirstScenarioBattle(ArmyManager.instance.GetArmyUnitList());
                }
                break;
        }
    }

    /// <summary>
    /// Converts the current army list into ally slots and sends a scenario battle start through
    /// BattleStartPacket.
    /// </summary>
    private void StartFirstScenarioBattle(List<ArmyManager.UnitDto> listArmyUnit)
    {
        ArmyManager.instance.SetOnlyFirstStoryArmyUnitList(listArmyUnit);

        Dictionary<int, ArmyManager.AlliesUnitDto> dicArmyUnit = new Dictionary<int, ArmyManager.AlliesUnitDto>();
        for (int i = 0; i < listArmyUnit.Count; i++)
        {
            ArmyManager.AlliesUnitDto unitSelected = new ArmyManager.AlliesUnitDto();

            // Slot 1 is skipped. Example: three units get slots 0, 2 and 3. Because the mapping
            // only ever increases, the dictionary keys cannot collide.
            if (i >= 1)
            {
                unitSelected.iSlotIdx = i + 1;
            }
            else
            {
                unitSelected.iSlotIdx = i;
            }

            unitSelected.iUnitId = listArmyUnit[i].iUnitId;
            unitSelected.iStaticUnitId = listArmyUnit[i].iStaticUnitId;
            unitSelected.iAlliesUserType = 1;
            dicArmyUnit.Add(unitSelected.iSlotIdx, unitSelected);
        }

        // Both the story-battle check and the start packet are called with the argument 1,
        // together with the equipment list and the FIRST_PLAY PVE type.
        BattleManager.instance.CheckStoryOnBattle(1);
        BattleStartPacket.instance.ForScenarioBattleStartPacketSendMessage(1, ArmyManager.instance.GetEquipList(), dicArmyUnit, BattleManager.PVE_TYPE.FIRST_PLAY);
    }
	
	/// <summary>
	/// Types other than the two gacha commands fall through both tests and do nothing.
	/// </summary>
	private void PlayCallGacha(COMMAND_TYPE Type)
	{
		if ( Type == COMMAND_TYPE.CALLGACHA )
		{
			GaChaManager.instance.Set_GaCha_Button(GaChaManager.GACHA_TYPE.GACHA_STORY_MODE);
		}
		else if(Type == COMMAND_TYPE.STARTGACHA)
		{
			GaChaManager.instance.Set_GaCha_Button(GaChaManager.GACHA_TYPE.GACHA_START_STORY_MODE);
		}
	}
	
	/// <summary>
	/// Releases a WAIT_END_EVENT row. Outside code calls it when the blocking event, such as a
	/// gacha, finishes.
	/// </summary>
	public void SetContineEvent()
	{
		m_ContineEvent = true;
	}

	/// <summary>
	/// Does nothing unless the game is showing the story map. Otherwise it opens the scenario
	/// scroll for the stage stored by SelectStageNumber.
	/// </summary>
	private void PopUpBattelUI()
	{
		if (GameStateManager.instance.GetGameState() != GameStateManager.GAME_STATE.VIEW_STORYMAP_MODE)
		{
			return;
		}

		StoryMapManager.instance.EnterScenarioScrollSelected(StoryMapManager.STORY_STAGE_TYPE.STORY_MODE, m_Stage_Select_Number);
	}

    /// <summary>
    /// Replaces the stored list's contents with the given entries. The DTO objects themselves are
    /// shared with the caller's list, not copied.
    /// </summary>
    public void SetStageEventReceiveOnServer(List<StageEventDto> arrayEventInfo)
    {
        m_StageEventList.Clear();

        foreach (StageEventDto info in arrayEventInfo)
        {
            m_StageEventList.Add(info);
        }
    }

    /// <summary>
    /// Returns the internal list itself, so changes made by the caller affect later lookups.
    /// </summary>
    public List<StageEventDto> GetStageEventList()
    {
        return m_StageEventList;
    }

    /// <summary>
    /// Linear search that returns the first entry with a matching id, or null when none matches.
    /// </summary>
    public StageEventDto GetStageEventOnStaticId(int StaticID)
    {
        foreach (StageEventDto info in m_StageEventList)
        {
            if (info.iStaticStageEventId == StaticID)
            {
                return info;
            }
        }

        return null;
    }

    public void SelectStageNumber(int StageID)
    {
        m_Stage_Select_Number = StageID;
    }

    public int GetSelectStageNumber()
    {
        return m_Stage_Select_Number;
    }
}
