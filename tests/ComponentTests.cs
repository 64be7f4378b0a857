/*
 * Tests the game's self-running components one at a time in an empty scene. Each test builds bare
 * objects through Make, sets the component's public tuning fields, then advances the host clock
 * with Play.Wait and checks position, tint, active state or destruction. Play.Wait runs frames of
 * 1/30 s, so 0.5 s is 15 frames, and most expected values are a speed times the time that has
 * passed.
 */
using System;
using UnityEngine;
using Xunit;

public class ComponentTests
{
    [Fact]
    public void AnimTextsFadeAndRiseOrGlideToTheirTargetThenGo()
    {
        Play.Start("Empty");
        AutoAnimText rising = Make<AutoAnimText>();
        rising.mTime = 1f;
        rising.mAnimSpeed = 30f;
        AutoAnimText gliding = Make<AutoAnimText>();
        gliding.mType = AutoAnimText.AutoType.AutoTarget;
        gliding.mTime = 0.5f;
        gliding.mAnimSpeed = 10f;
        gliding.mTargetPos = new Vector3(100f, 0f, 0f);

        // Rising climbs at mAnimSpeed: 30 units/s for 0.5 s gives the expected y of 15.
        Play.Wait(0.5f);
        Assert.Equal(15f, rising.transform.position.y, 0);
        Assert.Equal(150f, gliding.transform.position.y, 0);
        // The tint read here is the _TintColor that Make put on the renderer, so the fade is seen
        // through that material.
        Assert.True(rising.GetComponent<Renderer>().material.GetColor("_TintColor").a < 0.3f);
        Play.Wait(0.2f);
        // 0.2 s later the gliding text has passed halfway to its target x of 100, and its y has
        // come down below 100.
        Assert.True(gliding.transform.position.x > 50f && gliding.transform.position.y < 100f);
        // At 1.1 s both are past their times of 1 s and 0.5 s and are expected destroyed.
        Play.Wait(0.4f);
        Assert.True(rising == null);
        Assert.True(gliding == null);
    }

    [Fact]
    public void AutoDestroyFadesAndGoesAfterItsTimeUnlessItsAnimIsHeld()
    {
        Play.Start("Empty");
        AutoDestroy going = Make<AutoDestroy>();
        going.mTime = 0.5f;
        AutoDestroy held = Make<AutoDestroy>();
        held.mTime = 0.5f;
        // With PlayAnim off this one is expected to outlive its 0.5 s, while going is checked at
        // 0.3 s for alpha between 0.5 and 0.6 and at 0.6 s for being gone.
        held.PlayAnim = false;

        Play.Wait(0.3f);
        Assert.InRange(going.GetComponent<Renderer>().material.GetColor("_TintColor").a, 0.5f, 0.6f);
        Play.Wait(0.3f);
        Assert.True(going == null);
        Assert.True(held != null);
    }

    [Fact]
    public void AutoOffSwitchesOffAfterItsTimeAndCountsAgainWhenSwitchedOn()
    {
        Play.Start("Empty");
        AutoOff off = Make<AutoOff>();
        off.mOffTime = 0.5f;
        Play.Wait(0.6f);
        Assert.False(off.gameObject.active);

        // Switching the object back on restarts the count: it is still on 0.3 s later, and off
        // again only after 0.6 s, past the 0.5 s mOffTime.
        off.gameObject.SetActive(true);
        Play.Wait(0.3f);
        Assert.True(off.gameObject.active);
        Play.Wait(0.3f);
        Assert.False(off.gameObject.active);
    }

    [Fact]
    public void RotationAndScrollMoveAtTheirSpeedsAndStandStillWhilePaused()
    {
        GlobalData data = Play.Start("Empty");
        AutoRotation rotation = Make<AutoRotation>();
        rotation.mSpeed = 90f;
        // The extra Sprite is what the texture scroll moves: 30 px/s for 1 s puts lowerLeftPixel.x
        // at 30.
        AutoScroll texture = Make<AutoScroll>(typeof(Sprite));
        texture.mScrollXTempo = 30f;
        AutoScroll position = Make<AutoScroll>();
        position.mType = AutoScroll.ScrollType.SType_Position;
        position.ScrollYTempo = -60f;

        Play.Wait(1f);
        // 90 degrees/s for 1 s is a 90 degree turn about z, whose quaternion z part is sin(45°) ≈
        // 0.7071.
        Assert.Equal(0.7071f, rotation.transform.rotation.z, 3);
        Assert.Equal(30f, texture.GetComponent<Sprite>().lowerLeftPixel.x, 1);
        Assert.Equal(-60f, position.transform.position.y, 1);

        // With the shared pause flag set, another second leaves the position scroller at -60.
        data.mPause = true;
        Play.Wait(1f);
        Assert.Equal(-60f, position.transform.position.y, 1);
    }

    [Fact]
    public void ABotRunnerGainsSpeedAndAUserRunnerSlowsToIdle()
    {
        Play.Start("Empty");
        AutoRuningEnemy bot = Runner(AutoRuningEnemy.AutoRunType.Type_AutoBot);
        AutoRuningEnemy user = Runner(AutoRuningEnemy.AutoRunType.Type_User);
        Play.Wait(0.1f);
        bot.BotSpeed = 400f;
        bot.SpeedTime = 1f;
        bot.MoveStart = true;
        user.AddSpeed(160f);

        Play.Wait(0.5f);
        // The bot starts from BotSpeed 400 and is expected to gain no more than 30 in 0.5 s. Its x
        // is the negative of the distance it has covered.
        Assert.InRange(bot.Speed, 400f, 430f);
        Assert.True(bot.mFastLine.active);
        Assert.Equal(-bot.MoveLength, bot.transform.position.x, 1);
        // Index 1 is Run and 0 is Idle in the list Runner sets. After 2 s more the user runner has
        // stopped, having covered 150 to 170 units from its 160 push.
        Assert.Equal(1, user.GetComponent<Sprite>().CurAnimIndex);
        Play.Wait(2f);
        Assert.Equal(0f, user.Speed);
        Assert.Equal(0, user.GetComponent<Sprite>().CurAnimIndex);
        Assert.InRange(user.MoveLength, 150f, 170f);
    }

    static T Make<T>(params Type[] more) where T : Component
    {
        // Extra component types go to the GameObject constructor. The Renderer with a white
        // _TintColor is attached before T, so a fading component has a colour to read.
        GameObject go = new GameObject(typeof(T).Name, more);
        go.AddComponent<Renderer>().material.SetColor("_TintColor", Color.white);
        return go.AddComponent<T>();
    }

    static AutoRuningEnemy Runner(AutoRuningEnemy.AutoRunType type)
    {
        AutoRuningEnemy runner = Make<AutoRuningEnemy>(typeof(Sprite));
        runner.GetComponent<Sprite>().animations = new[] { "Idle", "Run" };
        runner.mType = type;
        // mFastLine gets its own bare object, whose active flag shows when the bot runs fast.
        runner.mFastLine = new GameObject("FastLine");
        return runner;
    }
}
