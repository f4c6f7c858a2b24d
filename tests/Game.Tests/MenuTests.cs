/*
 * Drives the game host through its menu screens with typed commands such as press, wait and key,
 * then checks saved prefs, object positions, active popups, audio sources and the host's output
 * log. Each test builds a fresh Play, which resets the game's statics and, unless told otherwise,
 * waits past the splash. Disposing the Play fails the test if the run logged any error. A few
 * tests call the sound and ad controllers directly and read the log for what those calls produced.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>First launch, the menu, sound and ads.</summary>
    public class MenuTests
    {
        /// <summary>
        /// The splash is checked at 1 s, 1.3 s and 5.1 s from launch (1 + 0.3 + 3.8), the same 5.1
        /// s that Play waits when pastSplash is true.
        /// </summary>
        [Fact]
        public void FirstLaunchSeedsTheStockAnimatesTheSplashAndOpensTheMenu()
        {
            using var play = new Play(pastSplash: false);
            play.Do("wait 1");
            // A first launch with no prefs file must write the starting stock: 0 coins, 25
            // baskets, 5 robots, 5 candies and 3 for LevelStar0.
            Assert.Equal(new[] { 0, 25, 5, 5, 3 }, new[] { "myCurrentCoinsCount", "myCurrentBasketsCount", "myCurrentRobotsCount", "myCurrentCandiesCount", "LevelStar0" }
                .Select(PlayerPrefs.GetInt));
            Assert.True(MyPrefs.GetBool(MyConstants.KEY_BGSOUND) && MyPrefs.GetBool(MyConstants.KEY_SFX_SOUND));
            // Precision 1 compares to one decimal place, so one second in the bar must read about
            // 0.2.
            Assert.Equal(0.2f, Play.Get<Image>("LoadingBar").fillAmount, 1);
            Assert.True(Play.Get("Logo").transform.localPosition.y < 600);
            // Precision 0 rounds to whole units, so by this point the logo has settled at 150.
            Assert.Equal(150f, Play.Get("Logo").transform.localPosition.y, 0);
            play.Do("wait 0.3");
            Assert.Equal(0.00f, Play.Get<Image>("Fade").canvasRenderer.GetAlpha(), 0);
            Assert.True(Play.Active("Dot1") || Play.Active("Dot3"));
            play.Do("wait 3.8");
            Assert.Equal("Menu", Engine.ActiveSceneName);
            Assert.True(Play.Get<AudioSource>("audio_BG").isPlaying);
        }

        [Fact]
        public void StockIsSeededOnlyOnTheFirstLaunch()
        {
            // Each line of the prefs file is a type, a key and a value separated by tabs, and the
            // file already marks the first launch as done, so seeding must be skipped.
            string file = Path.GetTempFileName();
            File.WriteAllLines(file, new[] { "int\tFirstTimeLaunch_Key\t1", "int\tmyCurrentCoinsCount\t40", "int\tBGSound_Key\t0" });
            // Disposing straight away still runs the whole splash in the constructor and checks
            // the log for errors.
            using (new Play(prefsFile: file)) { }
            Assert.Equal(40, PlayerPrefs.GetInt(MyConstants.MYCURRENT_COINSCOUNT));
            // The music flag reads 1 even though the file stored 0, so launch turns music back on
            // whether or not it is the first launch.
            Assert.Equal(1, PlayerPrefs.GetInt(MyConstants.KEY_BGSOUND));
            // The 40 coins are still in the file afterwards, so a later launch keeps them.
            Assert.Contains("myCurrentCoinsCount\t40", File.ReadAllText(file));
        }

        [Fact]
        public void LevelAndTutorialButtonsOpenTheirScenes()
        {
            using var play = new Play();
            play.Do("press Level2", "wait 0.1");
            Assert.Equal(MyConstants.GAMEPLAY, Engine.ActiveSceneName);
            // The level index is zero-based: the Level2 button sets 1 while the label shows
            // Level-2.
            Assert.Equal(1, LevelManager.currentLevel);
            Assert.Equal("Level-2", Play.Get<Text>("LevelNumber").text);
            // GearHome returns from gameplay to the menu, so the tutorial button can be reached in
            // the same run.
            play.Do("press GearHome", "wait 0.1", "press TutorialButton", "wait 0.1");
            Assert.Equal(MyConstants.TUTORIAL, Engine.ActiveSceneName);
            Assert.True(Play.Gp.isTutorial);
        }

        [Fact]
        public void MenuPopupsOpenAndClose()
        {
            using var play = new Play();
            // Each tuple is an open button, a popup and a close button; the special offer appears
            // twice so that both of its close buttons are covered.
            foreach (var (open, popup, close) in new[] { ("StoreButton", "StorePopUp", "StoreCross"), ("SpecialOfferButton", "SpecialOfferPopUp", "SpecialCross"),
                ("SpecialOfferButton", "SpecialOfferPopUp", "SpecialOfferClose"), ("NFCInfoButton", "NFCMachinePopUp", "NFCCross"), ("CardInfoButton", "CardMachinePopUp", "CreditCross") })
            {
                play.Do("press " + open, "wait 0.6");
                Assert.True(Play.Active(popup), popup);
                // Waiting 0.6 s lets the open animation finish, which leaves the panel at full
                // scale.
                Assert.Equal(Vector3.one, Play.Get(popup + "Panel").transform.localScale);
                play.Do("press " + close, "wait 0.6");
                Assert.False(Play.Active(popup), popup);
            }
            // Opening and closing every popup must leave the game marked active.
            Assert.True(GamePlayManager.isGameActive);
        }

        [Fact]
        public void SettingsSlideOutWithMusicRateAndHome()
        {
            using var play = new Play();
            float homeY = Play.Get("HomeButton").transform.localPosition.y;
            play.Do("press SettingsButton", "wait 0.3");
            // Settings slides Home 125 units down within 0.3 s, and Rate comes out to x 123.
            Assert.Equal(homeY - 125, Play.Get("HomeButton").transform.localPosition.y, 1);
            Assert.Equal(123f, Play.Get("RateButton").transform.localPosition.x, 1);
            Assert.True(Play.Get<Button>("SettingsButton").interactable);
            play.Do("press MusicButton");
            Assert.Equal("MusicOff", Play.Get<Image>("MusicButton").sprite.name);
            Assert.False(Play.Get<AudioSource>("audio_BG").isPlaying);
            // MyUtils reads the same key that MyPrefs wrote, so muting is saved as well as
            // stopping the source.
            Assert.False(MyUtils.GetBool(MyConstants.KEY_BGSOUND));
            play.Do("press MusicButton");
            Assert.True(Play.Get<AudioSource>("audio_BG").isPlaying);
            // The host logs each URL it opens, so Do returns that line from the output added by
            // this press.
            Assert.Contains("OpenURL: " + MyConstants.RATE_URL, play.Do("press RateButton"));
            play.Do("press SettingsButton", "wait 0.3");
            // Pressing Settings again slides the buttons back, with Home resting at (-6, 0, 0).
            Assert.Equal(new Vector3(-6, 0, 0), Play.Get("HomeButton").transform.localPosition);
            play.Do("press HomeButton", "wait 0.1");
            Assert.Equal("Menu", Engine.ActiveSceneName);
            Assert.Equal(0f, Play.Get("HomeButton").transform.localPosition.y);
        }

        [Fact]
        public void EscapeOpensTheExitPopupAfterTheDelayWhereNoClosesAndYesQuits()
        {
            using var play = new Play();
            // An Escape right after the splash is ignored; only after the extra 3 s does it open
            // the popup.
            play.Do("key Escape");
            Assert.False(Play.Active("ExitPopup"));
            play.Do("wait 3", "key Escape", "wait 0.3");
            Assert.True(Play.Active("ExitPopup"));
            Assert.Equal(Vector3.one, Play.Get("ExitPanel").transform.localScale);
            // The exit popup shows an ad, and placement 7 is the one the ads test below gets from
            // SHOW_ON_EXIT, the eighth placement call.
            Assert.Contains("placement 7", play.Out.ToString());
            play.Do("press No", "wait 0.3");
            Assert.False(Play.Active("ExitPopup"));
            Assert.True(GamePlayManager.isGameActive);
            // The ExitButton opens the same popup, and Yes ends the host shell.
            play.Do("press ExitButton", "wait 0.3", "press Yes");
            Assert.True(play.Shell.Ended);
        }

        [Fact]
        public void MenuAnimationsRun()
        {
            using var play = new Play();
            Vector3 clouds = Play.Get("Clouds").transform.position, bike = Play.Get("Bike").transform.position, truck = Play.Get("Truck").transform.position;
            var blinks = new System.Collections.Generic.HashSet<bool>();
            var rotations = new System.Collections.Generic.HashSet<float>();
            var characters = new System.Collections.Generic.HashSet<string>();
            // 90 steps of 0.0333 s cover about three seconds, collecting each state that the
            // blink, the reward-ad wobble and the character cycle pass through.
            for (int i = 0; i < 90; i++)
            {
                play.Do("wait 0.0333");
                blinks.Add(Play.Get<Image>("EyeBlink").enabled);
                rotations.Add(Play.Get("RewardAd").transform.localRotation.eulerAngles.z);
                characters.Add(Play.Get<Image>("Character").sprite.name);
            }
            // Seeing both true and false means the eye blinked at least once.
            Assert.Equal(2, blinks.Count);
            Assert.True(rotations.Count > 5);
            Assert.Equal(new[] { "Character1", "Character2", "Character3" }, characters.OrderBy(c => c));
            Assert.True(Play.Get("Clouds").transform.position.x > clouds.x);
            Assert.True(Play.Get("Bike").transform.position.x > bike.x && Play.Get("Truck").transform.position.x < truck.x);
            Assert.True(Play.Get<AudioSource>("audio_Bike").isPlaying && Play.Get<AudioSource>("audio_Truck").isPlaying);
            // Level3 sits 600 units to the right of Level1 in the level list.
            Assert.Equal(Play.Get("Level1").transform.localPosition.x + 600, Play.Get("Level3").transform.localPosition.x);
            // The expected scale works out to about 4.44 wide and 3.33 high.
            Assert.Equal(new Vector3(10f * 1920 / 1080 / 4, 10f / 3, 1), Play.Get("Background").transform.localScale);
        }

        [Fact]
        public void EffectsPlayOnlyWhileEffectsAreOnAndMusicOnlyWhileMusicIsOn()
        {
            using var play = new Play();
            SoundController sound = SoundController._soundController;
            // With effects off, neither effect call may play, and timesPlayed shows this for the
            // calculator button.
            MyPrefs.SetBool(MyConstants.KEY_SFX_SOUND, false);
            sound.Play_CalculatorButton();
            sound.Play_Truck();
            Assert.Equal(0, sound.audio_CalculatorButton.timesPlayed);
            MyPrefs.SetBool(MyConstants.KEY_SFX_SOUND, true);
            sound.Play_CalculatorButton();
            Assert.True(sound.audio_CalculatorButton.isPlaying);
            sound.Play_CustomerAutoServed();
            Assert.True(sound.audio_CustomerAutoServed.isPlaying);
            // Disable_BG blocks Play_BG until Enable_BG is called.
            sound.Disable_BG();
            sound.Play_BG();
            Assert.False(sound.audio_BG.isPlaying);
            sound.Enable_BG();
            sound.Play_BG();
            Assert.True(sound.audio_BG.isPlaying);
        }

        [Fact]
        public void EveryAdPlacementShowsThroughConsoliAds()
        {
            using var play = new Play();
            AdsController ads = AdsController._ads;
            string shown = play.Do();
            // These are eight placement calls, in the order that gives placements 0 to 7 in the
            // log; the rewarded one is the seventh, so it must log 6.
            ads.SHOW_MAINMENU_AD(); ads.SHOW_LOADING_1_AD(); ads.SHOW_LOADING_2_AD(); ads.SHOW_ON_PAUSE_AD();
            ads.SHOW_ON_SUCCESS(); ads.SHOW_ON_FAIL(); ads.SHOW_REWARDED(); ads.SHOW_ON_EXIT();
            string log = play.Out.ToString();
            for (int i = 0; i < 8; i++) Assert.Contains("placement " + i, log);
            Assert.Contains("rewarded video shown, placement 6", log);
        }
    }
}
