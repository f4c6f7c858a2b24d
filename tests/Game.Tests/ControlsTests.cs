/*
 * Drives the menu and a level through the test host's text commands (press for UI buttons, click
 * for scene objects, key, wait) and asserts the active flags of named objects, the static pause
 * flag GamePlayManager.isGameActive, audio state and saved prefs after each step. Each test owns a
 * Play in a using block, so the host is disposed when the test ends. Waits of a fraction of a
 * second come after presses that open or close popups, so the host advances time before the next
 * check. The tests cover pausing, the settings and gear menus, hints, the exit popup, resetting
 * prefs and the tutorial's moving focus.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>The in-level controls and the tutorial.</summary>
    public class ControlsTests
    {
        [Fact]
        public void PauseSettingsAndHintsInTheLevel()
        {
            using var play = new Play();
            play.Level(1);
            // Do returns the host's output for these commands, and pausing must write "placement
            // 3" to it as well as showing PausePopUp and clearing isGameActive.
            Assert.Contains("placement 3", play.Do("press PauseButton", "wait 0.6"));
            Assert.True(Play.Active("PausePopUp"));
            Assert.False(GamePlayManager.isGameActive);
            play.Do("press Resume", "wait 0.6");
            Assert.False(Play.Active("PausePopUp"));
            Assert.True(GamePlayManager.isGameActive);

            // GearMusic is pressed before settings open, so SoundOn is already inactive when the
            // settings popup appears, which shows that the popup reflects the music state set from
            // the gear menu.
            play.Do("press GearButton", "wait 0.5", "press GearMusic", "press SettingsButton", "wait 0.6");
            Assert.False(Play.Active("SoundOn"));
            // Two Sound presses toggle music on and then off again, so it ends stopped, with the
            // KEY_BGSOUND pref false.
            play.Do("press Sound", "press Sound");
            Assert.False(Play.Get<AudioSource>("audio_BG").isPlaying);
            Assert.False(Play.Active("SoundOn") || MyPrefs.GetBool(MyConstants.KEY_BGSOUND));
            // A third Sound press turns music back on, while SFX turns effects off and saves false
            // under KEY_SFX_SOUND.
            play.Do("press Sound", "press SFX");
            Assert.True(Play.Get<AudioSource>("audio_BG").isPlaying && Play.Active("SoundOn"));
            Assert.False(Play.Active("SFXOn") || MyPrefs.GetBool(MyConstants.KEY_SFX_SOUND));
            // Closing settings must also resume the game, not only hide the popup.
            play.Do("press SettingsCross", "wait 0.6");
            Assert.False(Play.Active("SettingsPopUp"));
            Assert.True(GamePlayManager.isGameActive);

            // HintButton toggles: the first press shows HintOff and hides the Hand sprite, and the
            // second press brings the hand back.
            play.Do("press HintButton");
            Assert.True(Play.Active("HintOff"));
            Assert.False(Play.Get<SpriteRenderer>("Hand").enabled);
            play.Do("press HintButton");
            Assert.True(Play.Get<SpriteRenderer>("Hand").enabled);
        }

        [Fact]
        public void PausePanelExitPopupAndGearInTheLevel()
        {
            using var play = new Play();
            play.Level(1);
            // ExitButton starts inactive in a level, and Escape opens ExitPopup instead.
            Assert.False(Play.Active("ExitButton"));
            play.Do("wait 1", "key Escape", "wait 0.3");
            Assert.True(Play.Active("ExitPopup"));
            // After No closes the exit popup, PanelPause opens the pause panel, which stops the
            // game just as the pause popup does.
            play.Do("press No", "wait 0.3", "press PanelPause", "wait 0.3");
            Assert.True(Play.Active("PausePanel"));
            Assert.False(GamePlayManager.isGameActive);
            play.Do("press PanelResume", "wait 0.6");
            Assert.False(Play.Active("PausePanel"));
            Assert.True(GamePlayManager.isGameActive);

            // Worked numbers: with GearHome at y before the gear menu opens, after 0.5 s GearHome
            // sits at y - 107 and GearMusic at y - 212, both measured from GearHome's starting y
            // and checked to one decimal place.
            float y = Play.Get("GearHome").transform.localPosition.y;
            play.Do("press GearButton", "wait 0.5");
            Assert.Equal(y - 107, Play.Get("GearHome").transform.localPosition.y, 1);
            Assert.Equal(y - 212, Play.Get("GearMusic").transform.localPosition.y, 1);
            // GearMusic swaps its Image sprite between MusicOff and MusicOn, and the off state
            // stops the background AudioSource.
            play.Do("press GearMusic");
            Assert.Equal("MusicOff", Play.Get<Image>("GearMusic").sprite.name);
            Assert.False(Play.Get<AudioSource>("audio_BG").isPlaying);
            play.Do("press GearMusic");
            Assert.Equal("MusicOn", Play.Get<Image>("GearMusic").sprite.name);

            // Home on the pause panel loads the Menu scene, and isGameActive is true again
            // afterwards, so the paused flag does not carry over into the menu.
            play.Do("press PanelPause", "wait 0.3", "press PanelHome", "wait 0.1");
            Assert.Equal("Menu", Engine.ActiveSceneName);
            Assert.True(GamePlayManager.isGameActive);
        }

        [Fact]
        public void ResetPrefsForgetsTheSavedValues()
        {
            using var play = new Play();
            // ResetPrefs is pressed after Level1 has been opened, and it must leave
            // PlayerPrefs.All with no entries at all.
            play.Do("press Level1", "wait 1", "press ResetPrefs");
            Assert.Empty(PlayerPrefs.All);
        }

        [Fact]
        public void TutorialFocusMovesFromFaceToOrderToCategoryToItemAndOff()
        {
            using var play = new Play();
            // Opens the tutorial level and starts it; the 2 s wait lets the first customer and the
            // face tip appear.
            play.Do("press TutorialButton", "wait 1", "press Play", "wait 2");
            Transform focus = Play.Get("FocusCircle").transform;
            Assert.True(Play.Active("FaceTip"));
            // The focus circle starts on the face tip at (-5, 2.5, 0), and the patience bar is
            // still at full scale 1 after the wait, so patience has not begun to drain under the
            // first tip.
            Assert.Equal(new Vector3(-5, 2.5f, 0), focus.position);
            Assert.Equal(1, Play.Gp.customerScript.patienceBarToReduce.transform.localScale.x);
            // Each tip's Next arrow is a scene object, so it is clicked, and each click hides the
            // current tip, shows the next one and moves the focus.
            play.Do("click FaceTipNext", "wait 0.4");
            Assert.False(Play.Active("FaceTip"));
            Assert.True(Play.Active("OrderTip"));
            Assert.Equal(new Vector3(-2.8f, 3.3f, 0), focus.position);
            play.Do("click OrderTipNext", "wait 0.4");
            Assert.True(Play.Active("CategoryTip"));
            // The category tip focuses on CategoryFruits, and after that click the item tip
            // focuses on the single ordered item; Single makes the test fail if the tutorial
            // customer orders more or fewer than one item.
            Assert.Equal(Play.Get("CategoryFruits").transform.position, focus.position);
            play.Do("click CategoryFruits", "wait 0.4");
            Assert.True(Play.Active("ItemTip") && !Play.Active("CategoryTip"));
            string item = Play.Order().Single();
            Assert.Equal(Play.Get(item).transform.position, focus.position);
            Play.One<TutorialManager>().customerFacePopUp = null; // a scene that leaves this popup out
            play.Do("click " + item, "wait 0.5");
            // Clicking the ordered item turns off both the focus object and the item tip.
            Assert.False(Play.Active("Focus") || Play.Active("ItemTip"));
            play.ServeItem(item);
            play.Do("click CalcTotal", "wait 0.6");
            // RemainingAmountTip must show between taking the notes and giving the change, and
            // must be gone once the change is given, with one customer counted as served.
            play.TakeNotes();
            Assert.True(Play.Active("RemainingAmountTip"));
            play.GiveChange();
            Assert.False(Play.Active("RemainingAmountTip"));
            Assert.Equal(1, Play.Gp.currentCustomerServedInThisLevel);
        }
    }
}
