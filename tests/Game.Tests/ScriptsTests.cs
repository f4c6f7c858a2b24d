/*
 * Attaches single game scripts to bare objects, sets their fields as a scene would, and advances
 * the engine one frame at a time before checking transforms, texts and the log. Each test begins
 * with Play.Bare, whose return value is the log some tests search; Attach, imported statically
 * from Play, gives a new component of the requested type, on an object named when a name is
 * passed. MainCamera supplies the camera that mouse positions are converted through, so pixel
 * (1920, 1080) lands at world (Width/2, 5).
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.Play;

namespace Game.Tests
{
    /// <summary>The scripts that no screen holds, attached to objects as a scene would, run through the engine's frames.</summary>
    public class ScriptsTests
    {
        static void Frames(int n) { for (int i = 0; i < n; i++) Engine.Frame(); }
        static Camera MainCamera()
        {
            // The tag lets Camera.main return this camera, and at z −10 it looks at the plane z 0
            // where the tests place their objects.
            var cam = Attach<Camera>("Main Camera");
            cam.gameObject.tag = "MainCamera";
            cam.transform.position = new Vector3(0, 0, -10);
            return cam;
        }

        [Fact]
        public void EconomyCountersCountUpAndDownOnTheirTexts()
        {
            Play.Bare();
            // Each counter is raised then lowered so both directions run: 5 − 2 = 3 coins, 2 − 1 =
            // 1 life, 3 − 1 = 2 xp, with ten frames after each change for the texts to reach the
            // values.
            var economy = Attach<EconomyManager>();
            economy.coinsText = Attach<Text>();
            economy.livesText = Attach<Text>();
            economy.xpText = Attach<Text>();
            economy.AddCoins(5);
            economy.AddLives(2);
            economy.AddXp(3);
            Frames(10);
            economy.SubCoins(2);
            economy.SubLives(1);
            economy.SubXp(1);
            Frames(10);
            // The script is expected to register itself in the static _economyManager field.
            Assert.Same(economy, EconomyManager._economyManager);
            Assert.Equal((3, 1, 2), (economy.Coins, economy.Lives, economy.Xp));
            Assert.Equal(new[] { "3", "1", "2" }, new[] { economy.coinsText, economy.livesText, economy.xpText }.Select(t => t.text));
        }

        [Fact]
        public void TemplateToolsAreDraggedReturnedAndHandOnToTheNext()
        {
            Play.Bare();
            MainCamera();
            // Builds a tool at (2, 1, 0) with a collider, a disabled ping-pong pulse and two state
            // objects with the moveable one hidden; the offset and size are the collider values
            // applied while dragging.
            TemplateTool Tool(string name, bool canMove)
            {
                var t = new GameObject(name);
                t.transform.position = new Vector3(2, 1, 0);
                t.AddComponent<BoxCollider2D>();
                var pulse = t.AddComponent<TweenScale>();
                pulse.style = UITweener.Style.PingPong;
                pulse.enabled = false;
                var tool = t.AddComponent<TemplateTool>();
                tool.canMove = canMove;
                tool.stationaryGO = new GameObject("Stationary");
                tool.moveableGO = new GameObject("Moveable");
                tool.moveableGO.SetActive(false);
                tool.moveableColliderOffset = new Vector2(0.5f, 0);
                tool.moveableColliderSize = new Vector2(2, 2);
                return tool;
            }
            // Only the first tool can move at first, and nextTool links it to the second.
            TemplateTool first = Tool("First", true), second = Tool("Second", false);
            first.nextTool = second.gameObject;
            // One frame lets the tools' start-up code run before any mouse event reaches them.
            Frames(1);
            Engine.Mouse(first.gameObject, "OnMouseDown");
            // Mouse down swaps which object is visible and grows the collider to
            // moveableColliderSize.
            Assert.True(first.moveableGO.activeSelf && !first.stationaryGO.activeSelf);
            Assert.Equal(new Vector2(2, 2), first._boxCollider2D.size);
            // The top-right pixel of a 1920 by 1080 screen maps to world (Width/2, 5), about
            // (8.89, 5), and the dragged tool follows it with z kept at 0.
            Input.mousePosition = new Vector3(1920, 1080, 0);
            Engine.Mouse(first.gameObject, "OnMouseDrag");
            Assert.Equal(new Vector3(10f * 1920 / 1080 / 2, 5, 0), first.transform.position);
            // After release, 31 frames are enough for the tool to return to its start, shrink the
            // collider back to 1 by 1 and start pulsing.
            Engine.Mouse(first.gameObject, "OnMouseUp");
            Frames(31);
            Assert.Equal(new Vector3(2, 1, 0), first.transform.localPosition);
            Assert.Equal(Vector2.one, first._boxCollider2D.size);
            Assert.True(first._tweenScale.enabled);
            // MoveBack hands control on: within four frames the first tool's collider is off while
            // the second can move and pulses.
            first.SendMessage("MoveBack");
            Frames(4);
            Assert.False(first._boxCollider2D.enabled);
            Assert.True(second.canMove && second._tweenScale.enabled);
        }

        [Fact]
        public void PointerScriptsFollowRayAndReportThePointer()
        {
            var log = Play.Bare();
            MainCamera();
            var eye = Attach<LookAtMouse>("Eye");
            eye.mainCamera = Camera.main;
            // Pointer at the right edge, mid-height: the eye's target is (8.89, 0, −9.7), 0.3 in
            // front of the camera; after one frame it has covered 5/30 of the way from the origin,
            // and 60 frames later it sits at x 8.89 to two decimals.
            Input.mousePosition = new Vector3(1920, 540, 0);
            Frames(1);
            Assert.Equal(new Vector3(10f * 1920 / 1080 / 2, 0, -9.7f) * (5f / 30), eye.transform.position);
            Frames(60);
            Assert.Equal(10f * 1920 / 1080 / 2, eye.transform.position.x, 2);

            // Target collider at x 3, ray object at x 1, pointer at the screen centre, which is
            // world (0, 0).
            var target = new GameObject("Target");
            target.transform.position = new Vector3(3, 0, 0);
            target.AddComponent<BoxCollider2D>();
            var ray = Attach<MyRayCast>("Ray");
            ray.transform.position = new Vector3(1, 0, 0);
            Input.mousePosition = new Vector3(960, 540, 0);
            Frames(1);
            // Nothing naming Target is logged while no button is held; holding button 0 makes the
            // log name it.
            Assert.DoesNotContain("Target", log.ToString());
            Input.SetMouseButton(0, true);
            Frames(1);
            Assert.Contains("Target", log.ToString());

            // A child at local (1, 0, 0) under a parent at (1, 2, 0) is at world (2, 2, 0); after
            // two frames the script's world and local fields hold both.
            var parent = new GameObject("Parent");
            parent.transform.position = new Vector3(1, 2, 0);
            var position = Attach<MyPosition>("Child");
            position.transform.SetParent(parent.transform, false);
            position.transform.localPosition = new Vector3(1, 0, 0);
            Frames(2);
            Assert.Equal((new Vector3(2, 2, 0), new Vector3(1, 0, 0)), (position.world, position.local));
        }

        [Fact]
        public void TimeScaleTestSetsTheScaleAndLogsOnRealTime()
        {
            var log = Play.Bare();
            // At scale 0.5, 31 frames give about 0.5 s of game time, so each frame is about 1/30
            // s; the log must hold 11 entries, one plus one for every three of the 30 later
            // frames.
            Attach<TimeScaleTest>().timeScale = 0.5f;
            Frames(31);
            Assert.Equal(0.5f, Time.timeScale);
            Assert.InRange(Time.time, 0.5f, 0.55f);
            Assert.Equal(1 + 30 / 3, Regex.Matches(log.ToString(), "ajeeb time").Count);
        }

        [Fact]
        public void SpriteMaskExamplesRotateScaleSwingAndFade()
        {
            Play.Bare();
            var rotator = Attach<SpriteMaskExample06Rotator>();
            rotator.clockwise = new[] { new GameObject("A").transform };
            rotator.counterclockwise = new[] { new GameObject("B").transform };
            var scaller = Attach<SpriteMaskExample06Scaller>();
            scaller.target = new GameObject("C").transform;
            var translator = Attach<SpriteMaskExample06Translator>();
            translator.target = new GameObject("D").transform;
            translator.target.localPosition = new Vector3(1, 1, 0);
            translator.max = new Vector2(2, 1);
            var blood = Attach<SpriteMaskExample07DestroyBlood>("Blood");
            blood.sr = blood.gameObject.AddComponent<SpriteRenderer>();
            // After 46 frames each motion is checked against the current Time.time t: rotation 10t
            // degrees each way (360 − 10t counterclockwise), scale 1 ∓ 0.2 sin t on x and y, and
            // position (1, 1) plus max (2, 1) times sin t.
            Frames(46);
            float s = Mathf.Sin(Time.time);
            Assert.Equal(Time.time * 10, rotator.clockwise[0].localRotation.eulerAngles.z, 1);
            Assert.Equal(360 - Time.time * 10, rotator.counterclockwise[0].localRotation.eulerAngles.z, 1);
            Assert.Equal(new Vector3(1 - 0.2f * s, 1 + 0.2f * s, 0), scaller.target.localScale);
            Assert.Equal(new Vector3(1 + 2 * s, 1 + s, 0), translator.target.localPosition);
            // The blood sprite is about half faded here and destroyed within 50 more frames; a
            // destroyed Unity object converts to false.
            Assert.Equal(0.5f, blood.sr.color.a, 1);
            Frames(50);
            Assert.False(blood.gameObject);
        }

        [Fact]
        public void ReceiptMovesToItsNewPosition()
        {
            Play.Bare();
            var receipt = Attach<Receipt>();
            // Once GenerateReceipt runs, ten frames are enough for the receipt to reach
            // myNewPosition.
            receipt.myNewPosition = new Vector3(0, 2, 0);
            receipt.GenerateReceipt();
            Frames(10);
            Assert.Equal(new Vector3(0, 2, 0), receipt.transform.localPosition);
        }
    }
}
