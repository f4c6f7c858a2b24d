// The scenes, in build order, built as Unity's scene files would hold them: the game's own objects
// with their fields set. The game ships no art: every sprite is a blank placeholder named after
// what it shows. This file holds the building kit, the Splash and the Menu; GamePlay.cs the rest.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace GameHost
{
    public static partial class Scenes
    {
        /// <summary>
        /// Maps each scene name to the method that builds it. GamePlay and Tutorial share one
        /// builder and differ only by the flag their lambdas pass: false for the level, true for
        /// the tutorial.
        /// </summary>
        public static void Register()
        {
            Engine.RegisterScene("Splash", Splash);
            Engine.RegisterScene("Menu", Menu);
            Engine.RegisterScene(MyConstants.GAMEPLAY, () => GamePlay(false));
            Engine.RegisterScene(MyConstants.TUTORIAL, () => GamePlay(true));
        }

        // ---- the kit ----

        static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, bool active = true) =>
            Place(new GameObject(name), parent, x, y, active);

        /// <summary>
        /// Same as Obj, but the object is created with a RectTransform so it can sit under the
        /// canvas as a UI element.
        /// </summary>
        static GameObject UI(string name, GameObject parent, float x = 0, float y = 0, bool active = true) =>
            Place(new GameObject(name, typeof(RectTransform)), parent, x, y, active);

        /// <summary>
        /// The shared tail of Obj and UI. It parents the object, positions it, then sets its active
        /// state, and returns the same object so calls can be chained.
        /// </summary>
        static GameObject Place(GameObject g, GameObject parent, float x, float y, bool active)
        {
            // With worldPositionStays false, the child keeps its local values instead of being
            // shifted to hold its world position. The next line then sets x and y relative to the
            // parent, or to the world when there is no parent.
            if (parent != null) g.transform.SetParent(parent.transform, false);
            g.transform.localPosition = new Vector3(x, y, 0);
            // Activation comes last, after parenting and positioning, so an object created
            // inactive still sits at its intended spot when something switches it on later.
            g.SetActive(active);
            return g;
        }

        /// <summary>
        /// Adds a component and lets the caller fill its fields through set before the component is
        /// returned. When set is null the component keeps its defaults.
        /// </summary>
        static T Add<T>(GameObject g, Action<T> set = null) where T : Component
        {
            T c = g.AddComponent<T>();
            set?.Invoke(c);
            return c;
        }

        static Sprite Art(string name, float w = 1, float h = 1) => Sprite.Placeholder(name, w, h);

        /// <summary>
        /// Gives an object a placeholder sprite of the given world size. The order is its sorting
        /// order: the Menu background at -10 sits behind touchable objects at 2.
        /// </summary>
        static SpriteRenderer Look(GameObject g, string sprite, float w = 1, float h = 1, int order = 0) =>
            Add<SpriteRenderer>(g, r => { r.sprite = Art(sprite, w, h); r.sortingOrder = order; });

        static BoxCollider2D Box(GameObject g, float w, float h, bool trigger = false) =>
            Add<BoxCollider2D>(g, c => { c.size = new Vector2(w, h); c.isTrigger = trigger; });

        /// <summary>A world object the player touches: a sprite and a box collider.</summary>
        static GameObject Touch(string name, GameObject parent, float x, float y, float w = 0.5f, float h = 0.5f, bool active = true)
        {
            GameObject g = Obj(name, parent, x, y, active);
            // The sprite and the collider get the same width and height, so the touchable area
            // matches what is drawn. The sprite takes the object's own name.
            Look(g, name, w, h, 2);
            Box(g, w, h);
            return g;
        }

        static Text Label(string name, GameObject parent, string text = "", bool tween = false, bool active = true)
        {
            GameObject g = UI(name, parent, 0, 0, active);
            // An optional pulse: the scale swings between 1 and 1.2 every 0.3 seconds, ping-pong
            // style. The tween is left disabled, so it only runs once some script enables it.
            if (tween) Add<TweenScale>(g, t => { t.from = Vector3.one; t.to = Vector3.one * 1.2f; t.duration = 0.3f; t.style = UITweener.Style.PingPong; t.enabled = false; });
            return Add<Text>(g, t => t.text = text);
        }

        static Image Picture(string name, GameObject parent, string sprite = null, bool active = true)
        {
            GameObject g = UI(name, parent, 0, 0, active);
            return Add<Image>(g, i => i.sprite = Art(sprite ?? name));
        }

        static Button Btn(string name, GameObject parent, Action click, float x = 0, float y = 0)
        {
            GameObject g = UI(name, parent, x, y);
            Add<Image>(g, i => i.sprite = Art(name));
            Button b = Add<Button>(g);
            b.onClick.AddListener(click);
            return b;
        }

        /// <summary>A popup as the game's prefabs have it: PopUps on an inactive root, its panel the first child.</summary>
        static GameObject Popup(string name, GameObject parent, bool pause = true)
        {
            // The root starts inactive, so the popup stays hidden until opened. It holds a dim
            // image, and the panel created next becomes its first child, which Panel depends on.
            GameObject root = UI(name, parent, 0, 0, false);
            Image dim = Add<Image>(root, i => i.sprite = Art("Transparent"));
            GameObject panel = UI(name + "Panel", root);
            Add<Image>(panel, i => i.sprite = Art(name));
            // PopUps gets the panel, the dim image and whether opening it pauses the game. The
            // info and warning popups pass false.
            Add<PopUps>(root, p => { p.thisPopUp = panel; p.transparent = dim; p.isToPauseGame = pause; });
            return root;
        }

        /// <summary>
        /// Relies on Popup creating the panel as child 0 of the root. A child added to the root
        /// before the panel would make this return the wrong object.
        /// </summary>
        static GameObject Panel(GameObject popup) => popup.transform.GetChild(0).gameObject;
        static void Close(GameObject popup, string button) => Btn(button, Panel(popup), popup.GetComponent<PopUps>().DisablePopUpFunction);

        static GameObject Camera(string name = "Main Camera")
        {
            GameObject g = Obj(name);
            // Camera.main looks for the MainCamera tag, so Shell's screen-point math needs this
            // tag. z -10 keeps the camera in front of sprites at z 0.
            g.tag = "MainCamera";
            g.transform.localPosition = new Vector3(0, 0, -10);
            Add<Camera>(g);
            return g;
        }

        static GameObject Canvas() => UI("Canvas", null);

        // ---- 0: Splash ----

        static void Splash()
        {
            Camera();
            Obj("SplashManager").AddComponent<SplashManager>();
            GameObject sound = Obj("SoundController");
            SoundController sc = Add<SoundController>(sound);
            // Reflection fills every public AudioSource field of SoundController. Each field gets
            // a child object named after it, holding a new source, so a field added to
            // SoundController gets its source here with no other change.
            foreach (var f in typeof(SoundController).GetFields().Where(f => f.FieldType == typeof(AudioSource)))
            {
                // Only the source for the field named audio_BG plays on awake; the others wait to
                // be played.
                AudioSource source = Add<AudioSource>(Obj(f.Name, sound), a => a.playOnAwake = f.Name == "audio_BG");
                f.SetValue(sc, source);
            }
            Obj("AdsController").AddComponent<AdsController>();
            GameObject canvas = Canvas();
            Picture("Background", canvas, "SplashBackground");
            Add<Fade>(Picture("Fade", canvas).gameObject);
            GameObject logo = UI("Logo", canvas, 0, 600);
            Add<Image>(logo, i => i.sprite = Art("Logo"));
            // The logo starts at y 600 and is given y 150 as its end point, with one second to get
            // there.
            Add<Logo>(logo, l => { l.thisLogo = logo; l.endingPosition = new Vector3(0, 150, 0); l.timeToAnimate = 1f; });
            GameObject dots = UI("LoadingDots", canvas, 0, -300);
            Add<LoadingDotAnim>(dots, d =>
            {
                d.GO1 = Picture("Dot1", dots, "Dot", false).gameObject;
                d.GO2 = Picture("Dot2", dots, "Dot", false).gameObject;
                d.GO3 = Picture("Dot3", dots, "Dot", false).gameObject;
            });
            Image bar = Picture("LoadingBar", canvas);
            // The bar's fill goes from 0 to 1 over 5 seconds.
            Add<FillRateScript>(bar.gameObject, f => { f.thisImage = bar; f.timeToFillImage = 5f; f.initialFillAmount = 0f; f.finalFillAmount = 1f; });
        }

        // ---- 1: Menu ----

        static void Menu()
        {
            Camera();
            GameObject bg = Obj("Background");
            // A 4 by 3 background at sorting order -10, behind the other sprites.
            // BgScaleToScreenSize is added to fit it to the screen.
            Look(bg, "MenuBackground", 4, 3, -10);
            bg.AddComponent<BgScaleToScreenSize>();
            GameObject canvas = Canvas();
            var selection = Add<SelectionManager>(Obj("SelectionManager"));
            GameObject levels = UI("Levels", canvas, -600, 300);
            // Builds Level1 to Level3. Each lambda captures its own i, so Level1 sets level number
            // 0, Level2 sets 1 and Level3 sets 2, before the gameplay scene loads.
            Button[] levelButtons = Enumerable.Range(0, 3).Select(i => Btn("Level" + (i + 1), levels, () =>
            {
                selection.SetLevelNumber(i);
                selection.LoadScene(MyConstants.GAMEPLAY);
            })).ToArray();
            // The repositioner gets the three buttons' RectTransforms, spaced 300 apart
            // horizontally and 0 vertically.
            Add<ScrollingItemRepos>(levels, r => { r.rectItems = levelButtons.Select(b => (RectTransform)b.transform).ToArray(); r.spacingX = 300; r.spacingY = 0; });

            // The exit popup is built in its main-menu form. The LoadSceneManager created next is
            // handed it, so the popup must exist first.
            Exit exit = ExitPopup(canvas, true);
            var loader = Add<LoadSceneManager>(Obj("LoadSceneManager"), l => l.exitScript = exit);
            Btn("TutorialButton", canvas, () => loader.LoadScene(MyConstants.TUTORIAL), 0, -300);

            var popups = Add<SelectionPopUpsManager>(UI("SelectionPopUpsManager", canvas));
            (GameObject store, GameObject offer, ShopMenuButton coinsTab) = Store(canvas, null, null);
            popups.storePopUp = store;
            popups.specialOfferPopUp = offer;
            Btn("StoreButton", canvas, popups.EnableStorePopUp, 700, 400);
            Btn("StoreCross", Panel(store), popups.StoreCrossButton);
            Btn("SpecialOfferButton", canvas, () => offer.SetActive(true), 700, 250);
            Btn("SpecialCross", Panel(offer), popups.SpecialCrossButton);
            popups.NFCMachinepopUp = Popup("NFCMachinePopUp", canvas, false);
            Label("NFCMachineInfo", Panel(popups.NFCMachinepopUp), "Take payments by phone: buy the NFC machine in the store.");
            Btn("NFCInfoButton", canvas, () => popups.NFCMachinepopUp.SetActive(true), 700, 100);
            Btn("NFCCross", Panel(popups.NFCMachinepopUp), popups.NFCCrossButton);
            popups.creditCardMachinePopUp = Popup("CardMachinePopUp", canvas, false);
            Label("CardMachineInfo", Panel(popups.creditCardMachinePopUp), "Take payments by card: buy the card machine in the store.");
            Btn("CardInfoButton", canvas, () => popups.creditCardMachinePopUp.SetActive(true), 700, -50);
            Btn("CreditCross", Panel(popups.creditCardMachinePopUp), popups.CreditCrossButton);

            GameObject settings = UI("Settings2", canvas, -800, 450);
            var s2 = Add<SettingButtonsScript2>(settings);
            s2.settingBtn = Btn("SettingsButton", settings, s2.settingBtnClick).gameObject;
            s2.homeBtn = Btn("HomeButton", settings, () => s2.HomeButtonClick("Menu")).gameObject;
            s2.musicBtn = Btn("MusicButton", settings, s2.MusicBtnClick).gameObject;
            s2.rateBtn = Btn("RateButton", settings, s2.RateButtonClick).gameObject;
            // Moving the settings button to last sibling puts it after the home, music and rate
            // buttons in the hierarchy, which in Unity UI draws it over them.
            s2.settingBtn.transform.SetAsLastSibling();
            s2.imgMusicBtn = s2.musicBtn.GetComponent<Image>();
            s2.musicOnSprite = Art("MusicOn");
            s2.musicOffSprite = Art("MusicOff");

            Image character = Picture("Character", canvas, "Character0");
            // Four frames, Character0 to Character3, at speed 0.1. The picture already shows
            // Character0, so the first frame is visible before the animation runs.
            Add<MainMenuCharacterAnim>(character.gameObject, m => { m.character = character; m.sprites = Enumerable.Range(0, 4).Select(i => Art("Character" + i)).ToArray(); m.speed = 0.1f; });
            Picture("EyeBlink", canvas, "EyesClosed").gameObject.AddComponent<EyeBlinkCanvas>();
            // Clouds, bike and truck are world sprites outside the canvas, each with a start and
            // an end point. The clouds go from x -9 to 9 over 20 seconds, the bike from -10 to 10
            // over 6, and the truck the other way, from 10 to -10 over 8.
            Add<Clouds>(Look(Obj("Clouds", null, -9, 4), "Clouds", 3, 1).gameObject, c => { c.endingPosition = new Vector3(9, 4, 0); c.timeToAnimate = 20f; });
            Add<Bike>(Look(Obj("Bike", null, -10, -4), "Bike", 1, 1).gameObject, b => { b.endingPosition = new Vector3(10, -4, 0); b.timeToAnimateBike = 6f; });
            Add<Truck>(Look(Obj("Truck", null, 10, -3.5f), "Truck", 3, 2).gameObject, t => { t.endingPosition = new Vector3(-10, -3.5f, 0); t.timeToAnimateTruck = 8f; });
            // Opens the store, then switches it to the coins tab that Store returned.
            Button reward = Btn("RewardAd", canvas, () => { popups.EnableStorePopUp(); coinsTab.ChangeMenu(); }, 700, -200);
            Add<RewardAdButton>(UI("RewardAdButton", canvas), r => r.rewardButton = reward.gameObject);
        }

        // ---- shared by the Menu and the level ----

        static Exit ExitPopup(GameObject canvas, bool mainMenu)
        {
            GameObject root = UI("Exit", canvas);
            var exit = Add<Exit>(root);
            exit.myParent = root;
            // Everything but the exit button lives under ExitPopup, which starts inactive. The
            // exit button goes straight on the canvas, so it stays reachable while the popup is
            // off.
            exit.exitPopupParent = UI("ExitPopup", root, 0, 0, false);
            exit.transBG = Picture("ExitDim", exit.exitPopupParent, "Transparent").gameObject;
            exit.popup = UI("ExitPanel", exit.exitPopupParent);
            // The panel starts at zero scale, so it stays invisible even while ExitPopup is
            // active, until its scale is raised.
            exit.popup.transform.localScale = Vector3.zero;
            Label("ExitQuestion", exit.popup, "Do you want to quit?");
            Btn("Yes", exit.popup, exit.YesClick, -150, -100);
            Btn("No", exit.popup, exit.NoClick, 150, -100);
            exit.exitButtonGO = Btn("ExitButton", canvas, exit.ExitClicked, 800, -450).gameObject;
            exit.isMainMenu = mainMenu;
            exit.exitDelay = 3f;
            return exit;
        }

        /// <summary>The store, with its tabs, and the special offer; gp and levelPopUps are null in the Menu.</summary>
        static (GameObject, GameObject, ShopMenuButton) Store(GameObject canvas, GamePlayManager gp, LevelPopUpsManager levelPopUps)
        {
            // The purchase object is made first, without its shop. The shop is built with it and
            // then wired back to it at the next assignment, so the two reference each other.
            var purchase = Add<MyInAppPurchase>(Obj("InAppPurchase"), p => p.gp_Manager = gp);
            GameObject store = Popup("StorePopUp", canvas);
            GameObject panel = Panel(store);
            var shop = Add<ShopManager>(store, s =>
            {
                s.gp_Manager = gp; s.levelPopUpsManager = levelPopUps; s.myInAppPurchase = purchase;
                s.storePopUp = store; s.myPopUpScript = store.GetComponent<PopUps>();
            });
            purchase.shopManager = shop;
            shop.coinsCount = Label("StoreCoins", panel, "0");
            GameObject holder = UI("BonusCoinsHolder", panel);
            // The first bonus label carries the pulse tween and starts inactive; the second is
            // active but empty.
            shop.bonusCoinsText1 = Label("BonusCoins1", holder, "", true, false);
            shop.bonusCoinsText2 = Label("BonusCoins2", holder, "");
            string[] tabs = { "Powers", "Machines", "Coins" };
            // One page per tab; only the Powers page starts active.
            GameObject[] pages = tabs.Select(t => UI(t + "Page", panel, 0, 0, t == "Powers")).ToArray();
            GameObject[] onImages = new GameObject[3];
            Image[] offImages = new Image[3];
            ShopMenuButton coinsTab = null;
            for (int i = 0; i < 3; i++)
            {
                int index = i;
                // tab is declared inside the loop, so each button's click lambda calls its own
                // ShopMenuButton. It is still null when Btn runs and is assigned two lines later,
                // before any click can happen.
                ShopMenuButton tab = null;
                Button b = Btn(tabs[i] + "Tab", panel, () => tab.ChangeMenu(), -300 + 300 * i, 300);
                offImages[i] = b.GetComponent<Image>();
                // Each tab gets an "on" image as its child. Only the first, Powers, starts active,
                // matching the active page.
                onImages[i] = Picture(tabs[i] + "TabOn", b.gameObject, tabs[i] + "TabOn", i == 0).gameObject;
                // All three tabs share the same arrays of on images, off images and pages. The
                // arrays fill as the loop runs, so they are complete only after it ends. The index
                // tells each tab which entries are its own.
                tab = Add<ShopMenuButton>(b.gameObject, m => { m.ButtonEnabledImages = onImages; m.ButtonDisabledImages = offImages; m.MenuItems = pages; m.ButtonOnImageIndex = index; });
                if (i == 2) coinsTab = tab;
            }
            shop.coinsMenuButton = coinsTab;
            Btn("BuyBasket", pages[0], () => shop.BasketUpgrade(10));
            Btn("BuyRobot", pages[0], () => shop.RobotUpgrade(20));
            Btn("BuyCandy", pages[0], () => shop.CandiesUpgrade(15));
            shop.weightMachineUpgradeButton = Btn("BuyWeighingMachine", pages[1], () => shop.WeightMachineUpgrade(100));
            shop.creditCardMachineUpgradeButton = Btn("BuyCardMachine", pages[1], () => shop.CreditCardMachineUpgrade(100));
            shop.NFCMachineUpgradeButton = Btn("BuyNFCMachine", pages[1], () => shop.NFCMachineUpgrade(100));
            Btn("CoinsPack1", pages[2], shop.CoinsPack1);
            Btn("CoinsPack2", pages[2], shop.CoinsPack2);
            Btn("CoinsPack3", pages[2], shop.CoinsPack3);
            Btn("WatchVideo", pages[2], shop.CoinsRewardedVideo);
            Btn("SpecialPackage", pages[2], shop.SpecialPackage);
            Btn("ShopClose", panel, shop.CrossButton);
            // The not-enough-coins popup does not pause the game and closes through its own close
            // button.
            shop.coinsRequiredPopUp = Popup("CoinsRequiredPopUp", canvas, false);
            Label("CoinsRequiredText", Panel(shop.coinsRequiredPopUp), "Not enough coins");
            Close(shop.coinsRequiredPopUp, "CoinsRequiredClose");

            GameObject offer = Popup("SpecialOfferPopUp", canvas);
            var special = Add<SpecialOffer>(offer, s => { s.myInAppPurchase = purchase; s.thisPopUp = Panel(offer); s.myPopUpScript = offer.GetComponent<PopUps>(); });
            Label("SpecialOfferText", Panel(offer), "30 baskets, 5 robots, 10 candies and 500 coins");
            Btn("SpecialOfferBuy", Panel(offer), special.SpecialPackage);
            Btn("SpecialOfferClose", Panel(offer), special.CrossButton);
            shop.specialOfferPopUp = offer;
            return (store, offer, coinsTab);
        }
    }
}
