/*
 * Buys through the store by pressing its buttons with Play.Do and reads the results back from
 * PlayerPrefs, MyPrefs flags and the store's texts. Coins reads the saved coin count. Real-money
 * packs go through GSSInAppPurchases, which answers cancelled unless ApproveNextPurchase was
 * called before the purchase.
 */
using System.Linq;
using BravaVoGSS.Analytics;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>The store.</summary>
    public class ShopTests
    {
        static int Coins => PlayerPrefs.GetInt(MyConstants.MYCURRENT_COINSCOUNT);

        [Fact]
        public void PowersAndMachinesAreBoughtWithCoinsAndTooFewShowTheCoinsTab()
        {
            using var play = new Play();
            // Without enough coins the basket purchase opens the coins-required popup and switches
            // the store to the coins page, leaving 25 baskets.
            play.Do("press StoreButton", "wait 0.6", "press BuyBasket", "wait 0.6");
            Assert.True(Play.Active("CoinsRequiredPopUp") && Play.Active("CoinsPage"));
            Assert.False(Play.Active("PowersPage"));
            Assert.Equal(25, PlayerPrefs.GetInt(MyConstants.MYCURRENT_BASKETSCOUNT));
            // Coins are set straight in the prefs; the three powers then cost 45 together (200 →
            // 155) and raise the counts to 26, 6 and 6.
            PlayerPrefs.SetInt(MyConstants.MYCURRENT_COINSCOUNT, 200);
            play.Do("press CoinsRequiredClose", "wait 0.6", "press PowersTab", "press BuyBasket", "press BuyRobot", "press BuyCandy");
            Assert.Equal(new[] { 26, 6, 6 }, new[] { MyConstants.MYCURRENT_BASKETSCOUNT, MyConstants.MYCURRENT_ROBOTSCOUNT, MyConstants.MYCURRENT_CANDIESCOUNT }
                .Select(PlayerPrefs.GetInt));
            Assert.Equal("155", Play.Get<Text>("StoreCoins").text);
            // The weighing machine costs 100 (155 → 55), sets its upgrade flag and disables its
            // button.
            play.Do("press MachinesTab", "press BuyWeighingMachine");
            Assert.True(MyPrefs.GetBool(MyConstants.IS_WEIGHTMACHINE_UPGRADED));
            Assert.False(Play.Get<Button>("BuyWeighingMachine").interactable);
            Assert.Equal(55, Coins);
            // 55 coins are too few for the card machine, so its flag stays false and the popup
            // returns.
            play.Do("press BuyCardMachine", "wait 0.6");
            Assert.False(MyPrefs.GetBool(MyConstants.IS_CREDITCARDMACHINE_AVAILABLE));
            Assert.True(Play.Active("CoinsRequiredPopUp"));
        }

        [Fact]
        public void InTheLevelPurchasesReachTheCountsAndTheMachines()
        {
            using var play = new Play();
            // 210 coins cover the basket, weighing machine and NFC machine bought from the store
            // opened inside level 1.
            PlayerPrefs.SetInt(MyConstants.MYCURRENT_COINSCOUNT, 210);
            play.Do("press Level1", "wait 1", "press StoreButton", "wait 0.6", "press BuyBasket", "press MachinesTab", "press BuyWeighingMachine", "press BuyNFCMachine");
            // The purchase updates both the starting and in-level basket counters, and the
            // upgraded machine swaps its sprite and moves ItemCost to (0.85, 0.5, 0).
            Assert.Equal("26", Play.Get<Text>("StartBaskets").text);
            Assert.Equal("26", Play.Get<Text>("Baskets").text);
            Assert.Equal("UpgradedWeighingMachine", Play.Get<SpriteRenderer>("WeighingMachine").sprite.name);
            Assert.Equal(new Vector3(0.85f, 0.5f, 0), Play.Get("ItemCost").transform.localPosition);
            Assert.True(Play.Active("NFCMachineOnTable"));
            Assert.False(GamePlayManager.isMobileAvailable);
        }

        [Fact]
        public void TheStoreAnswersUnpaidUnlessATestApprovesAndAVideoGivesFifty()
        {
            using var play = new Play();
            play.Do("press StoreButton", "wait 0.6", "press CoinsTab");
            // Both unapproved packs report "Purchase Cancelled" in Play.Do's output and add no
            // coins.
            Assert.Contains("Purchase Cancelled", play.Do("press CoinsPack1", "press SpecialPackage"));
            Assert.Equal(0, Coins);
            // One approval lets one pack through: pack 2 adds 2200.
            GSSInAppPurchases.ApproveNextPurchase();
            play.Do("press CoinsPack2");
            Assert.Equal(2200, Coins);
            Assert.Equal("2200", Play.Get<Text>("StoreCoins").text);
            // The video adds 50 after its 1.6 s wait and shows "+50".
            play.Do("press WatchVideo", "wait 1.6");
            Assert.Equal(2250, Coins);
            Assert.Equal("+50", Play.Get<Text>("BonusCoins1").text);
            // The approved special offer adds 500 coins and raises baskets, robots and candies to
            // 55, 10 and 15.
            GSSInAppPurchases.ApproveNextPurchase();
            play.Do("press StoreCross", "wait 0.6", "press SpecialOfferButton", "wait 0.6", "press SpecialOfferBuy");
            Assert.Equal(new[] { 2750, 55, 10, 15 }, new[] { MyConstants.MYCURRENT_COINSCOUNT, MyConstants.MYCURRENT_BASKETSCOUNT, MyConstants.MYCURRENT_ROBOTSCOUNT, MyConstants.MYCURRENT_CANDIESCOUNT }
                .Select(PlayerPrefs.GetInt));
            // The second press has no approval, so coins stay at 2750.
            play.Do("press SpecialOfferBuy");
            Assert.Equal(2750, Coins);
        }
    }
}
