/*
 * Registers three scene builders and the named prefabs with Host, then builds each scene's objects
 * and sets their script fields directly. Host runs a builder in building mode, so no Awake runs
 * until it returns; then every active object is woken together. Prefabs go through Host.Prefab,
 * which keeps them out of the scene. Those given a path are stored in Host's prefab table under
 * it, and the rest are held only by the fields they are assigned to. The helpers give every object
 * a renderer of a set size, so Program's print can list it.
 */
using System;
using UnityEngine;

/// <summary>
/// The engine's part: builds, through the engine stand-in, the scenes and prefabs that the editor
/// holds, with only the objects and fields that the scripts use. Art and sounds are blank.
/// The cameras see 720 x 1080 pixels, one world unit a pixel: the play field around (360, -540),
/// the UI around (-1288, -302).
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // Host.Load looks each name up here and builds nothing for a name not registered, leaving
        // only the kept objects.
        Host.RegisterScene("Logo", Logo);
        Host.RegisterScene("CatchCharlie", CatchCharlie);
        Host.RegisterScene("Guidance", Guidance);
        // Each iteration gets its own name variable, so every lambda builds a prefab named after
        // its own path, such as an object UI_Go under Prefabs/UI_Go.
        foreach (string name in new[] { "UI_MissionSucces00", "UI_MissionSucces01", "UI_MissionSucces02",
                                        "UI_MissionSucces03", "UI_MissionFailed", "UI_Ready", "UI_Go" })
            Host.Prefab("Prefabs/" + name, () => Quad(name, 0f, 0f, 400f, 120f));
        Host.Prefab("Prefabs/ComboGroup", () =>
        {
            // mComboText points at the prefab's own SpriteText, and Instantiate's relinking moves
            // that reference to the clone's SpriteText.
            GameObject label = Quad("ComboGroup", 0f, 0f, 200f, 60f, typeof(SpriteText), typeof(ComboGroup));
            label.GetComponent<ComboGroup>().mComboText = label.GetComponent<SpriteText>();
            label.GetComponent<ComboGroup>().mScaleSpeed = 400f;
            return label;
        });
        Host.Prefab("Prefabs/BonusScoreText", () => Quad("BonusScoreText", 0f, 0f, 200f, 50f, typeof(SpriteText)));
        Host.Prefab("Prefabs/TimeScoreText", () => Quad("TimeScoreText", 0f, 0f, 200f, 50f, typeof(SpriteText)));
        Host.Prefab("Prefabs/MessageBox", () =>
        {
            // The buttons are built at their offsets while the box sits at (0, 0), and the parent
            // setter keeps world position. Their local offsets are therefore x -100, 100 or 0 and
            // y -80.
            GameObject box = Quad("MessageBox", 0f, 0f, 500f, 300f, typeof(SpriteText), typeof(MessageBoxMgr));
            MessageBoxMgr mgr = box.GetComponent<MessageBoxMgr>();
            mgr.mMessageText = box.GetComponent<SpriteText>();
            mgr.mYesBtn = Button(box, "YesButton", -100f);
            mgr.mNoBtn = Button(box, "NoButton", 100f);
            mgr.mOkBtn = Button(box, "OkButton", 0f);
            return box;
        });
    }

    static void Logo()
    {
        Cam("Main Camera", 0f, 0f, "MainCamera");
        GameObject logo = Quad("Logo", 0f, 0f, 400f, 200f, typeof(SpriteRenderer), typeof(LogoMgr));
        logo.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);
        logo.GetComponent<LogoMgr>().mLogo = logo.GetComponent<SpriteRenderer>();
    }

    static void CatchCharlie()
    {
        Cam("Main Camera", 360f, -540f, "MainCamera");
        // The main camera spans x 0 to 720 and the UI camera x -1648 to -928. Because these do not
        // overlap, Program's print finds at most one camera for each object.
        Cam("UI Camera", -1288f, -302f, "Untagged");

        // When a SoundManager kept from an earlier load is still alive, this one's Awake queues
        // its own destruction and the kept one's clips stay in use.
        SoundManager sound = new GameObject("SoundManager", typeof(AudioSource), typeof(SoundManager)).GetComponent<SoundManager>();
        sound.mWinSound = new AudioClip { name = "Win" };
        sound.mLoseSound = new AudioClip { name = "Lose" };
        sound.mBalloonSound = new AudioClip { name = "Balloon" };
        sound.mCatchFailSound = new AudioClip { name = "CatchFail" };

        CatchCharlieMgr mgr = new GameObject("CatchCharlieMgr", typeof(CatchCharlieMgr)).GetComponent<CatchCharlieMgr>();
        // A prefab with no path is stored nowhere in Host, gets no frame calls and is missed by
        // Find; the manager holds only its CatchMosquito component.
        mgr.mMosquito = Host.Prefab(null, () =>
        {
            GameObject mos = Mosquito("Mosquito", 80f, typeof(CatchMosquito));
            GameObject blood = Anim("BloodMosquito", 0f, 0f, typeof(CatchBloodMosquito), "right", "left");
            blood.transform.parent = mos.transform;
            // The blood child starts inactive at the mosquito's origin, so each clone carries it
            // hidden at offset zero, with mBloodMosquito relinked to the clone's own child.
            blood.SetActive(false);
            mos.GetComponent<CatchMosquito>().mBloodMosquito = blood.transform;
            return mos;
        }).GetComponent<CatchMosquito>();
        mgr.mBossMosquito = Host.Prefab(null, () =>
        {
            GameObject boss = Mosquito("BossMosquito", 140f, typeof(BossCatchMosquito));
            GameObject bar = Quad("BossHpBar", 0f, 90f, 120f, 12f, typeof(UIProgressBar));
            bar.transform.parent = boss.transform;
            boss.GetComponent<BossCatchMosquito>().mBossHpBar = bar.GetComponent<UIProgressBar>();
            return boss;
        }).GetComponent<BossCatchMosquito>();
        mgr.mScratch = Host.Prefab(null, () => Quad("CatchScratch", 0f, 0f, 60f, 60f));

        // The main camera spans y -1080 to 0, so the face parts at y -900 and -960 sit in the
        // lower part of the field.
        mgr.mEye = new[] { Anim("EyeLeft", 320f, -900f, null, "open", "blink", "squint").GetComponent<Sprite>(),
                           Anim("EyeRight", 400f, -900f, null, "open", "blink", "squint").GetComponent<Sprite>() };
        mgr.mMouth = Anim("Mouth", 360f, -960f, null, "shut", "open", "cry").GetComponent<Sprite>();
        // The UI camera spans y -842 to 238, so both texts at y 180 sit near its top.
        mgr.mScoreText = Quad("ScoreText", -1500f, 180f, 200f, 50f, typeof(SpriteText)).GetComponent<SpriteText>();
        mgr.mMissCountText = Quad("MissCountText", -1100f, 180f, 200f, 50f, typeof(SpriteText)).GetComponent<SpriteText>();

        GameObject life = new GameObject("LifeManager", typeof(LifeManager));
        for (int i = 0; i < 5; i++)
        {
            GameObject heart = Quad("Heart" + i, -1600f + 50f * i, 120f, 40f, 40f, typeof(SimpleSprite), typeof(AutoAlphaOff));
            heart.GetComponent<Renderer>().material.SetColor("_TintColor", Color.white);
            heart.GetComponent<SimpleSprite>().SetSize(40f, 40f);
            heart.GetComponent<AutoAlphaOff>().mAlpha = 2f;
            heart.transform.parent = life.transform;
        }
        mgr.mLifeMgr = life.GetComponent<LifeManager>();

        TimerMgr timer = new GameObject("TimerMgr", typeof(TimerMgr)).GetComponent<TimerMgr>();
        timer.mTimerBar = Quad("TimerBar", -1288f, 60f, 400f, 20f, typeof(UIProgressBar)).GetComponent<UIProgressBar>();
        timer.mClockIcon = Anim("ClockIcon", -1520f, 60f, null, "tick").GetComponent<Sprite>();
        mgr.mTimerMgr = timer;

        // The two bars and the twinkle share one centre at y -780, which is 62 units above the UI
        // view's bottom edge. The twinkle and the full-view shine start inactive.
        mgr.mFeverBar = Quad("FeverBar", -1288f, -780f, 400f, 20f, typeof(UIProgressBar)).GetComponent<UIProgressBar>();
        mgr.mFeverEffectBar = Quad("FeverEffectBar", -1288f, -780f, 400f, 20f, typeof(UIProgressBar)).GetComponent<UIProgressBar>();
        mgr.mFeverGaugeTwinkle = Quad("FeverGaugeTwinkle", -1288f, -780f, 420f, 30f);
        mgr.mFeverGaugeTwinkle.SetActive(false);
        mgr.mFeverShine = Quad("FeverShine", -1288f, -302f, 720f, 1080f);
        mgr.mFeverShine.SetActive(false);

        MiniGameTitleMgr title = new GameObject("MiniGameTitle", typeof(MiniGameTitleMgr)).GetComponent<MiniGameTitleMgr>();
        title.mInfoBox = new[] { InfoBox("InfoBox"), InfoBox("InfoBoxKorean") };
        title.mReadyBtn = Slider(Quad("ReadyButton", -1288f, -650f, 200f, 80f, typeof(UICharacterAnim)));
        foreach (GameObject part in new[] { title.mInfoBox[0], title.mInfoBox[1], title.mReadyBtn.gameObject })
            part.transform.parent = title.transform;
    }

    static void Guidance()
    {
        Cam("UI Camera", -1288f, -302f, "MainCamera");
        new GameObject("GuidanceManager", typeof(GuidanceManager));
    }

    // An object with a renderer of the given size, at x, y.
    static GameObject Quad(string name, float x, float y, float width, float height, params Type[] components)
    {
        GameObject go = new GameObject(name, components);
        // A Renderer is added only when none of the given types already supplies one; for the
        // Logo, its SpriteRenderer serves.
        if (go.GetComponent<Renderer>() == null) go.AddComponent<Renderer>();
        go.GetComponent<Renderer>().size = new Vector2 { x = width, y = height };
        go.transform.position = new Vector3(x, y, 0f);
        return go;
    }

    static GameObject Anim(string name, float x, float y, Type script, params string[] animations)
    {
        // Animation indices follow the given order, so PlayAnim(0) on ClockIcon plays tick, as
        // TimerMgr.PlayClockIcon does.
        GameObject go = Quad(name, x, y, 60f, 60f, typeof(Sprite));
        go.GetComponent<Sprite>().animations = animations;
        if (script != null) go.AddComponent(script);
        return go;
    }

    static GameObject Mosquito(string tag, float size, Type script)
    {
        // The tag equals the name, Mosquito or BossMosquito, and the animation indices run right
        // 0, left 1, swatted 2, squashed 3.
        GameObject mos = Quad(tag, 0f, 0f, size, size, typeof(Sprite), typeof(AudioSource), script);
        mos.tag = tag;
        mos.GetComponent<Sprite>().animations = new[] { "right", "left", "swatted", "squashed" };
        return mos;
    }

    // Slides up out of the UI camera's view once MiniGameTitleMgr enables it.
    static UICharacterAnim Slider(GameObject go)
    {
        UICharacterAnim anim = go.GetComponent<UICharacterAnim>();
        // Each frame Lerp moves the object 3 × 1/30 = 0.1 of the remaining gap. For the ready
        // button, going from -650 to 400, that gives -545 after one frame. Its centre passes the
        // view's top edge at 238 after 18 frames, 0.6 s.
        anim.mTargetPos = new Vector3(go.transform.position.x, 400f, 0f);
        anim.mSpeed = 3f;
        return anim;
    }

    static GameObject InfoBox(string name)
    {
        GameObject box = Quad(name, -1288f, -302f, 600f, 400f, typeof(UICharacterAnim));
        Slider(box);
        GameObject text = Quad(name + "Text", -1288f, -302f, 500f, 300f, typeof(AutoDestroy));
        text.GetComponent<Renderer>().material.SetColor("_TintColor", Color.white);
        text.GetComponent<AutoDestroy>().mTime = 1f;
        text.transform.parent = box.transform;
        box.SetActive(false);
        return box;
    }

    static UIButton Button(GameObject box, string name, float x)
    {
        GameObject button = Quad(name, x, -80f, 150f, 60f, typeof(BoxCollider), typeof(UIButton));
        // UIButton registers a tap only when a ray hits this collider, so the collider's size
        // matches the 150 × 60 face.
        button.GetComponent<BoxCollider>().size = new Vector3(150f, 60f, 0f);
        button.transform.parent = box.transform;
        return button.GetComponent<UIButton>();
    }

    static void Cam(string name, float x, float y, string tag)
    {
        GameObject cam = new GameObject(name, typeof(Camera)) { tag = tag };
        // At z -50 the camera is in front of the objects at z 0. An orthographicSize of 540 is
        // half the 1080-pixel height, giving one unit a pixel.
        cam.transform.position = new Vector3(x, y, -50f);
        cam.GetComponent<Camera>().orthographicSize = 540f;
    }
}
