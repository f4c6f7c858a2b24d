/*
 * Drives the game scenes through Play, a scripted session disposed at the end of each test, and
 * checks what the screen-fitting scripts and animations leave behind. Play.Do runs timed commands
 * such as "press", "click", "key" and "wait", and Play.Get finds a scene object by name,
 * optionally returning one of its components. Expected sizes and positions are derived from a view
 * 10 world units tall at a 1920 by 1080 aspect.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>The screen-fitting scripts and the other animations, in the scenes that hold them.</summary>
    public class ScreenTests
    {
        /// <summary>
        /// World width of the view: 10 units high times 1920/1080 gives about 17.78, so the screen
        /// edges sit at plus or minus Width/2 on x and plus or minus 5 on y.
        /// </summary>
        const float Width = 10f * 1920 / 1080;

        [Fact]
        public void LevelObjectsFitTheScreen()
        {
            using var play = new Play();
            play.Do("press Level1", "wait 0.1");
            // The background fills a quarter of the width by a third of the height (about 4.44 by
            // 3.33), while the counter keeps a square Width/6 scale on both axes.
            Assert.Equal(new Vector3(Width / 4, 10f / 3, 1), Play.Get("Background").transform.localScale);
            Assert.Equal(new Vector3(Width / 6, Width / 6, 1), Play.Get("Counter").transform.localScale);
            Assert.Equal(new Vector3(5, 5, 0), Play.Get("Wall").transform.localScale);
            Assert.Equal(new Vector3(-Width / 2, 5, 0), Play.Get("TopLeftAnchor").transform.position);
            Assert.Equal(new Vector3(Width / 2, 0, 0), Play.Get("RightAnchor").transform.position);
            var anchor = Play.Get<MySetAnchor>("RightAnchor");
            var expected = new Dictionary<MySetAnchor.MyAnchorPoint, Vector3>
            {
                [MySetAnchor.MyAnchorPoint.Center] = new Vector3(0, 0, 0), [MySetAnchor.MyAnchorPoint.LeftBottom] = new Vector3(-Width / 2, -5, 0),
                [MySetAnchor.MyAnchorPoint.RightBottom] = new Vector3(Width / 2, -5, 0), [MySetAnchor.MyAnchorPoint.TopRight] = new Vector3(Width / 2, 5, 0),
                [MySetAnchor.MyAnchorPoint.CenterBottom] = new Vector3(0, -5, 0), [MySetAnchor.MyAnchorPoint.CenterTop] = new Vector3(0, 5, 0),
                [MySetAnchor.MyAnchorPoint.CenterLeft] = new Vector3(-Width / 2, 0, 0),
            };
            // Each anchor point is assigned directly and "key R" is expected to make the script
            // place itself again, so one object is checked at every listed corner and edge.
            foreach (var pair in expected)
            {
                anchor._MyAnchorPoint = pair.Key;
                play.Do("key R");
                Assert.Equal(pair.Value, anchor.transform.position);
            }
            Camera viewport = Play.Get<Camera>("ViewportCamera");
            // The viewport drops the part of the screen beyond 8 units from the centre on each
            // side: (8.89 − 8) / 17.78 ≈ 0.05 of the width, the same as the 0.05 margin top and
            // bottom.
            float left = (Width / 2 - 8) / Width, bottom = 0.05f;
            // Comparing the strings lets the rect's two-decimal formatting absorb float rounding
            // in the derived margins.
            Assert.Equal(new Rect(left, bottom, 1 - 2 * left, 1 - 2 * bottom).ToString(), viewport.rect.ToString());
            // Precision 3 compares the size after rounding both values to three decimals.
            Assert.Equal(4.5f, viewport.orthographicSize, 3);
            Assert.Equal(("Foreground", 5), (Play.Get<MeshRenderer>("ItemCost").sortingLayerName, Play.Get<MeshRenderer>("ItemCost").sortingOrder));
            Assert.Equal("Foreground", Play.Get<Renderer>("CoinsParticles").sortingLayerName);
        }

        [Fact]
        public void SplashFadesOutAndFadeInAndOutReachTheirAlpha()
        {
            // With pastSplash false the session starts on the splash scene, so the fade image's
            // first fade-out is observed from its start.
            using var play = new Play(pastSplash: false);
            Image fade = Play.Get<Image>("Fade");
            play.Do("wait 1.1");
            // At 1.1 s the fade-out is about halfway, so the alpha is only bounded rather than
            // matched exactly.
            Assert.InRange(fade.canvasRenderer.GetAlpha(), 0.4f, 0.6f);
            play.Do("wait 1");
            // By 2.1 s the fade has finished and the image has also been disabled.
            Assert.Equal(0f, fade.canvasRenderer.GetAlpha());
            Assert.False(fade.enabled);
            // FadeInFast must reach full alpha and re-enable the image within 0.6 s; FadeOut must
            // then return to zero and disable it within 1.1 s.
            Fade._instance.FadeInFast();
            play.Do("wait 0.6");
            Assert.Equal(1f, fade.canvasRenderer.GetAlpha());
            Assert.True(fade.enabled);
            Fade._instance.FadeOut();
            play.Do("wait 1.1");
            Assert.Equal(0f, fade.canvasRenderer.GetAlpha());
            Assert.False(fade.enabled);
            // None of the fades changes the active scene.
            Assert.Equal("Splash", Engine.ActiveSceneName);
        }

        [Fact]
        public void LevelAnimationsRun()
        {
            using var play = new Play();
            play.Level(1);
            play.Do("click CategoryDairy");
            // The dairy items start at zero scale right after the click and reach full size within
            // 0.3 s.
            Assert.Equal(Vector3.zero, Play.Get("Milk").transform.localScale);
            play.Do("wait 0.3");
            Assert.All(new[] { "Milk", "Cheese", "Butter" }, n => Assert.Equal(Vector3.one, Play.Get(n).transform.localScale));

            // Sets of distinct values seen while sampling about five seconds (150 steps of 0.0333
            // s); a customer face with no sprite is recorded as "none".
            var face = new HashSet<string>();
            var eyes = new HashSet<string>();
            var sign = new HashSet<bool>();
            for (int i = 0; i < 150; i++)
            {
                play.Do("wait 0.0333");
                face.Add(Play.Gp.customerScript.expressionsManager.myExpressionsSpriteRenderer.sprite?.name ?? "none");
                eyes.Add(Play.Get<SpriteRenderer>("Eyes").sprite.name);
                sign.Add(Play.Get<SpriteRenderer>("OpenSign").enabled);
            }
            // Sorting makes the check independent of the order in which each face or eye sprite
            // first appeared during the window.
            Assert.Equal(new[] { "Happy1", "Happy2", "Happy3", "none" }, face.OrderBy(f => f));
            Assert.Equal(new[] { "Eyes/Closed", "Eyes/HalfOpen", "Eyes/Open" }, eyes.OrderBy(e => e));
            // Seeing both true and false means the open sign switched on and off during the
            // window.
            Assert.Equal(2, sign.Count);

            // Star1 starts from zero scale once shown and reaches 1.2 times its size within 0.5 s.
            GameObject star = Play.Get("Star1");
            Play.Get("LevelCompletePopUp").SetActive(true);
            star.SetActive(true);
            Assert.Equal(Vector3.zero, star.transform.localScale);
            play.Do("wait 0.5");
            Assert.Equal(Vector3.one * 1.2f, star.transform.localScale);

            // The candy timer fills over about seven seconds: roughly half at 3.4 s, checked to
            // one decimal, and full at 6.9 s.
            Play.Gp.levelPopUpsManager.EnablePatienceCompletePopUp();
            play.Do("wait 3.4");
            Assert.Equal(0.5f, Play.Get<Image>("CandyTimer").fillAmount, 1);
            play.Do("wait 3.5");
            Assert.Equal(1f, Play.Get<Image>("CandyTimer").fillAmount, 2);
        }
    }
}
