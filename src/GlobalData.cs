/*
 * Holds the game's shared state as a lazily created singleton: score, combo, miss and life
 * counters, the speed that picks the level and counts stages, screen size, volume and pause flag.
 * It also holds prefabs loaded from Resources. GetInstance creates it on first use and runs
 * InitData, which sets defaults, loads the prefabs and parses the level XML into two lists. Scene
 * scripts read and change the counters directly, spawn UI at fixed world positions through the Get
 * and Create methods, and move between scenes with LoadNextStage. DestoryInstance drops the
 * references and the instance, so the next GetInstance rebuilds everything.
 */
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine;
using System.Xml;
using System.Globalization;
using System.IO;
using System.Xml.Serialization;
using System;

public class GlobalData
{
    //==========================================
    //              Constant
    //==========================================
    public const float GAME_SPRITE_DEPTH = 10;
    public const float GAME_EFFECT_DEPTH = 5;
    public const int TOTAL_GAME_COUNT = 1;                              //미니게임의 종류 카운트
    public const int TOTAL_ITEM_COUNT = 5;
    public const int USESCENE_CONUT = 1;                                //사용한 씬의 수

    public const float GAME_READY_TIME = 2.0f;
    public const float GAME_END_TIME = 1.0f;
    public const float GAME_RESULT_TIME = 2.3f;
    public const float GAME_SPEEDUP_TIME = 2.5f;

    public const float DEFAULT_MYGETEXP = 0.0f;

    //==========================================
    //              Member Variable
    //==========================================
    public int                      mMyLife;                                    //찰리 목숨
    public int                      mGatherMaxScore;                            //최대 점수 N
    /// <summary>
    /// Serves both as the 1-based level number passed to GetCatchCharlieLevel and as the stage
    /// counter that LoadNextStage raises up to 50.
    /// </summary>
    public int                      mMySpeed;                                   //미니게임 속도
    public float                    mMyExp;                                     //총 경험치
    public float                    mMyExpPer;                                  //현재 경험치의 총 경험치 대비 퍼센트
    public float                    mMyGetExp;                                  //각 미니게임의 획득 경험치
    public int                      mTotalScore;                                //총점수
    public int                      mNowScore;                                  //현재 미니게임의 점수
    public int                      mComboNum;                                  //콤보
    public int                      mMissCount;                                 //미스카운트
    public int                      mMyLevel = 1;                               //현재 나의 레벨
    public float                    mAudioVoulme = 1.0f;
    /// <summary>
    /// Polled every frame by each mosquito to freeze movement and sound.
    /// </summary>
    public bool mPause = false;
    /// <summary>
    /// Fixed to 720x1024 in InitData whatever the real screen is, and used for spawn ranges and for
    /// centring the Ready and Go UI.
    /// </summary>
    public Vector2                  mScreenSize;                                //현재 화면 크기 

    /// <summary>
    /// Untyped lists filled in XML order with CatchCharlieLevel and GlobalGameData entries, so
    /// readers must cast.
    /// </summary>
    public ArrayList                mCatchCharlieLevelList = new ArrayList();
    public ArrayList                mGlobalGameDataLevelList = new ArrayList();
    private Vector3[]               ItemPos = { new Vector3(-1464.525f, -588.0096f, -1f), new Vector3(-1412.636f, -28.92871f, -1f), new Vector3(-1360.747f, -28.92871f, -1f) };
    private bool                    mIsMissionFaile = false;
    public GameObject               mUIMissionFailed, mUIMissionSucces00, mUIMissionSucces01, mUIMissionSucces02, mUIMissionSucces03;
    public GameObject               mUIReady, mUIGo;
    public GameObject               mComboText;
    public SpriteText               mAnimBounsScoreText, mTimeBounsScoreText;
    public string[]                 mSceneList = new string[USESCENE_CONUT];
    public MessageBoxMgr            mMessageBox;

    public string SceneNames = "CatchCharlie";
    public string GameTitle = "모기를 잡아라.";
    public string GameInfo = "노숙 중인 찰리를 괴롭히는 모기를 잡아 주세요.";

    //==========================================
    //              Property
    //==========================================
    public int TotalScore
    {
        get { return mTotalScore; }
        set { mTotalScore = value; }
    }

    public int NowScore
    {
        get { return mNowScore; }
        set { mNowScore = value; }
    }

    public int MissCount
    {
        get { return mMissCount; }
        set { mMissCount = value; }
    }

    public int MySpeed
    {
        get { return mMySpeed; }
        set { mMySpeed = value; }
    }

    private static GlobalData instance = null;
    /// <summary>
    /// InitData runs before the first return, so every caller sees the prefabs and level lists
    /// already loaded.
    /// </summary>
    public static GlobalData GetInstance()
    {
        if (instance == null)
        {
            instance = new GlobalData();
            instance.InitData();
        }

        return instance;
    }

    /// <summary>
    /// Afterwards the next GetInstance starts over with default counters and freshly loaded
    /// resources.
    /// </summary>
    public static void DestoryInstance()
    {
        if (instance != null)
        {
            instance.DestoryResources();
        }
        instance = null;
    }

    //==========================================
    //              Member Function
    //==========================================
    void DestoryResources()
    {
        mUIMissionFailed = null;
        mUIMissionSucces00 = null;
        mUIMissionSucces01 = null;
        mUIMissionSucces02 = null;
        mUIMissionSucces03 = null;
        mUIReady = null;
        mUIGo = null;
        mComboText = null;
        mAnimBounsScoreText = null;
        mTimeBounsScoreText = null;
        mSceneList = null;

        for (int i = 0; i < mCatchCharlieLevelList.Count; i++)
        {
            mCatchCharlieLevelList.RemoveAt(i);
        }
        mCatchCharlieLevelList.Clear();
        mCatchCharlieLevelList = null;
        ItemPos = null;
    }

    void InitData()
    {
        mScreenSize.x = 720;
        mScreenSize.y = 1024;
        // Forces a fullscreen 2:3 resolution using integer division, e.g. width 1080 gives
        // (1080/2)*3 = 1620 and width 721 gives 360*3 = 1080.
        Screen.SetResolution(Screen.width, (Screen.width / 2) * 3, true);
        // Starting at 1 makes the first level lookup use the first level entry.
        mMySpeed = 1;
        mTotalScore = 0;
        mNowScore = 0;
        mComboNum = 0;
        mMissCount = 0;

        for (int i = 0; i < USESCENE_CONUT; i++)
            mSceneList[i] = string.Empty;

        //리소스 로드 부분
        mUIMissionSucces00 = (GameObject)Resources.Load("Prefabs/UI_MissionSucces00");
        mUIMissionSucces01 = (GameObject)Resources.Load("Prefabs/UI_MissionSucces01");
        mUIMissionSucces02 = (GameObject)Resources.Load("Prefabs/UI_MissionSucces02");
        mUIMissionSucces03 = (GameObject)Resources.Load("Prefabs/UI_MissionSucces03");
        mUIMissionFailed = (GameObject)Resources.Load("Prefabs/UI_MissionFailed");
        mUIReady = (GameObject)Resources.Load("Prefabs/UI_Ready");
        mUIGo = (GameObject)Resources.Load("Prefabs/UI_Go");
        mComboText = (GameObject)Resources.Load("Prefabs/ComboGroup");
        // Only the component is kept; Instantiate on a component clones its whole GameObject and
        // returns the clone's component.
        GameObject prefab = (GameObject)Resources.Load("Prefabs/BonusScoreText");
        mAnimBounsScoreText = (SpriteText)prefab.GetComponent(typeof(SpriteText));
        prefab = (GameObject)Resources.Load("Prefabs/TimeScoreText");
        mTimeBounsScoreText = (SpriteText)prefab.GetComponent(typeof(SpriteText));
        prefab = (GameObject)Resources.Load("Prefabs/MessageBox");
        mMessageBox = (MessageBoxMgr)prefab.GetComponent(typeof(MessageBoxMgr));
        
        // Requires a TextAsset at Resources path xml/Level.
        LoadLevleData();

    }

    /// <summary>
    /// Speed is reset to 0.
    /// </summary>
    public void InitGameData()
    {
        // Requires at least one GlobalGameData entry, and takes lives from the last one, the same
        // value the loader left in mMyLife.
        mMyLife = ((GlobalGameData)mGlobalGameDataLevelList[mGlobalGameDataLevelList.Count - 1])._LifeNum;
        mMyGetExp = DEFAULT_MYGETEXP;
        mMySpeed = 0;
        mTotalScore = 0;
        mNowScore = 0;
        mComboNum = 0;
        mMissCount = 0;
        mIsMissionFaile = false;
    }

    //콤보 띄워 주는 부분
    public void DrawCombo()
    {
        // A combo of 0 or 1 shows nothing; from 2 on, the label starts at size 200 at z -25 and
        // slides to z -17 at the same x and y.
        if (mComboNum <= 1)
            return;

        Vector3 startPos = new Vector3(-1400f, -23f, -25f);
        GameObject ob = (GameObject)UnityEngine.Object.Instantiate(mComboText, startPos, Quaternion.identity);
        ComboGroup combo = (ComboGroup)ob.GetComponent(typeof(ComboGroup));
        combo.SetComboNum(mComboNum);
        combo.SetAnim(new Vector3(-1400f, -23f, -17f), 200f);
    }

    //다음 미니게임 불러 오기
    public void LoadNextStage()
    {
        // Game over needs both no lives left and the last stage failed; lives at 0 with the
        // failure flag cleared still go on to the next stage.
        if (mMyLife <= 0 && IsGameOver())
        {
            SceneManager.LoadScene("TotalScore");
        }
        else if (mMySpeed >= 50)
        {
            UnityEngine.Object.Destroy(GameObject.Find("WillyAndCharlieManager"));
            UnityEngine.Object.Destroy(GameObject.Find("SoundManager"));
            SceneManager.LoadScene("Guidance");
        }
        else
        {
            mNowScore = 0;
            SceneManager.LoadScene("CatchCharlie");
            // Unity finishes a non-additive LoadScene on a later frame, so the increment lands
            // before the new scene's Start reads the speed.
            mMySpeed++;
        }
    }

    //게임 오버 체크 
    public bool IsGameOver()
    {
        // The flag is set by GetMissionFaildedUI and cleared only by InitGameData.
        if (mIsMissionFaile)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    // 성공 UI Return
    public GameObject GetMissionSuccesUI_00()
    {
        // The four success UIs differ only in prefab and all appear at the same world position.
        return (GameObject)UnityEngine.Object.Instantiate(mUIMissionSucces00, new Vector3(-1178f, -301f, -15f), Quaternion.identity);
    }
    public GameObject GetMissionSuccesUI_01()
    {
        return (GameObject)UnityEngine.Object.Instantiate(mUIMissionSucces01, new Vector3(-1178f, -301f, -15f), Quaternion.identity);
    }
    public GameObject GetMissionSuccesUI_02()
    {
        return (GameObject)UnityEngine.Object.Instantiate(mUIMissionSucces02, new Vector3(-1178f, -301f, -15f), Quaternion.identity);
    }
    public GameObject GetMissionSuccesUI_03()
    {
        return (GameObject)UnityEngine.Object.Instantiate(mUIMissionSucces03, new Vector3(-1178f, -301f, -15f), Quaternion.identity);
    }

    //실패 UI Return
    public GameObject GetMissionFaildedUI()
    {
        // Each call costs a life, resets the combo and marks the failure, so calling it twice in a
        // stage removes two lives.
        mComboNum = 0;
        mIsMissionFaile = true;
        mMyLife--;
        return (GameObject)UnityEngine.Object.Instantiate(mUIMissionFailed, new Vector3(-1178f, -301f, -15f), Quaternion.identity);
    }

    //GO UI Return

    public GameObject GetGoUI()
    {
        Vector3 pos;
        // With the 720x1024 logical screen this centres the UI at (360, -512) at effect depth 5.
        pos.x = mScreenSize.x / 2;
        pos.y = -(mScreenSize.y / 2);
        pos.z = GAME_EFFECT_DEPTH;
        return (GameObject)UnityEngine.Object.Instantiate(mUIGo, pos, Quaternion.identity);
    }

    //GetReady UI Return
    public GameObject GetReadyUI()
    {
        Vector3 pos;
        pos.x = mScreenSize.x / 2;
        pos.y = -(mScreenSize.y / 2);
        pos.z = GAME_EFFECT_DEPTH;
        return (GameObject)UnityEngine.Object.Instantiate(mUIReady, pos, Quaternion.identity);
    }

    //Level 데이터 로드
    void LoadLevleData()
    {
        // Root children named CatchCharlie or GlobalGameData are handed to their loaders, and any
        // other child name is ignored.
        TextAsset txtAsset = (TextAsset)Resources.Load("xml/Level", typeof(TextAsset));
        XmlTextReader reader = new XmlTextReader(new StringReader(txtAsset.text));

        if (reader != null)
        {
            // With no resolver set, external entities and DTDs referenced by the document are not
            // fetched.
            reader.XmlResolver = null;
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(reader);

            //해당 XML문서의 최상위 요소
            XmlNode root_Node = doc.DocumentElement;
            //해당 노드를 parent로 가지는 child노드들이 있다면...
            if (root_Node.HasChildNodes)
            {
                for (int i = 0; i < root_Node.ChildNodes.Count; i++)
                {
                    XmlNodeList childList = root_Node.ChildNodes;
                    if (childList[i].Name == "CatchCharlie")
                    {
                        //해당 노드의 속성을 로드한다.
                        LoadCatchCharlieLevel(childList[i].ChildNodes);
                    }
                    else if (childList[i].Name == "GlobalGameData")
                    {
                        //해당 노드의 속성을 로드한다.
                        GlobalGameDataLevel(childList[i].ChildNodes);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Every child needs all six attributes; a missing one throws, and decimals are read with a dot
    /// on every device.
    /// </summary>
    void LoadCatchCharlieLevel(XmlNodeList childList)
    {
        for (int i = 0; i < childList.Count; i++)
        {
            XmlNode node = childList[i];
            CatchCharlieLevel levelData;

            levelData = new CatchCharlieLevel();
            levelData._GameTime = float.Parse(node.Attributes["gameTime"].Value, CultureInfo.InvariantCulture);
            levelData._SpawnNum = int.Parse(node.Attributes["spawnNum"].Value);
            levelData._BossSpawnNum = int.Parse(node.Attributes["bossSpawnNum"].Value);
            levelData._BossMosSpeed = float.Parse(node.Attributes["bossMosSpeed"].Value, CultureInfo.InvariantCulture);
            levelData._BossMosquitoHpNum = int.Parse(node.Attributes["bossMosquitoHpNum"].Value);
            levelData._MosSpeed = float.Parse(node.Attributes["mosSpeed"].Value, CultureInfo.InvariantCulture);
            mCatchCharlieLevelList.Add(levelData);
        }
    }

    void GlobalGameDataLevel(XmlNodeList childList)
    {
        for (int i = 0; i < childList.Count; i++)
        {
            XmlNode node = childList[i];
            GlobalGameData levelData;

            levelData = new GlobalGameData();
            levelData._LifeNum = int.Parse(node.Attributes["LifeNum"].Value);
            levelData._GatherMaxScore = int.Parse(node.Attributes["GatherMaxScore"].Value);

            // Every entry overwrites these two fields, so after loading they hold the values of
            // the last entry.
            mMyLife = levelData._LifeNum;
            mGatherMaxScore = levelData._GatherMaxScore;

            mGlobalGameDataLevelList.Add(levelData);
        }
    }

    //레벨 데이터 가져오기
    public CatchCharlieLevel GetCatchCharlieLevel(int level)
    {
        CatchCharlieLevel levelData;
        // Levels are 1-based: with 5 entries, level 3 reads index 2, while levels 5 or 9 both take
        // the last entry through this branch.
        if (level >= mCatchCharlieLevelList.Count)
        {
            levelData = (CatchCharlieLevel)mCatchCharlieLevelList[mCatchCharlieLevelList.Count - 1];
        }
        else
        {
            levelData = (CatchCharlieLevel)mCatchCharlieLevelList[level - 1];
        }
        return levelData;
    }

    //시간 보너스 띄우기
    public void CreateTimeBounsText(Vector3 pos, string score)
    {
        // The clone is recoloured white and given its text; nothing here removes it later.
        SpriteText ob = (SpriteText)UnityEngine.Object.Instantiate(mTimeBounsScoreText, pos, Quaternion.identity);
        ob.Color = Color.white;
        ob.Text = score;
    }

    public MessageBoxMgr CreateMessageBox(string msg, MessageBoxMgr.MSGBOX_TYPE type)
    {
        MessageBoxMgr message;
        // The box appears at a fixed world position, and its buttons are only wired up in its own
        // Start.
        message = (MessageBoxMgr)UnityEngine.Object.Instantiate(mMessageBox, new Vector3(-1288.249f, -302.4102f, -25), Quaternion.identity);
        message.CreateMessageBox(msg, type);
        return message;
    }

}
