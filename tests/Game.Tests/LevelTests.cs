/*
 * Plays levels through the test host and checks the game's state after each step: the level start
 * popup and its targets, the basket check, an order weighed on the machine and keyed into the
 * calculator, cash and change, patience and candies, the robot and candy powers, and a level's end
 * in success or failure. Each test opens its own Play, and most start with play.Level(1) and read
 * the customer at the counter through Play.Gp.customerScript. Helpers on Play (Order, Prices,
 * ShelfOf, ServeItem, ServeAndTotal, PayCash) carry the repeated steps, while the expected numbers
 * are written out in the asserts.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>The level start, serving, paying, patience and the level's end.</summary>
    public class LevelTests
    {
        /// <summary>
        /// Read anew from Play.Gp on each use, so after a new customer arrives it refers to that
        /// customer, not the first one.
        /// </summary>
        static Customer Customer => Play.Gp.customerScript;

        [Fact]
        public void LevelStartShowsTheLevelAndItsTargetsAndPlayStartsIt()
        {
            using var play = new Play();
            play.Do("press Level3", "wait 1");
            // Level 3's start popup shows its number and the saved basket, robot and candy counts
            // before Play is pressed.
            Assert.Equal(new[] { "Level-3", "25", "5", "5" }, new[] { "LevelNumber", "StartBaskets", "StartRobots", "StartCandies" }.Select(n => Play.Get<Text>(n).text));
            Assert.StartsWith("Serve 4 customers", Play.Get<Text>("LevelGoal").text);
            // The four target icons are spaced 300 apart and centred on 0, in the order Customers,
            // Coins, Likes, Orders.
            Assert.Equal(new[] { -450f, -150f, 150f, 450f }, new[] { "Customers", "Coins", "Likes", "Orders" }.Select(t => Play.Get(t + "Target").transform.localPosition.x));
            play.Do("press Play", "wait 2");
            Assert.False(Play.Active("LevelStartPopUp"));
            // Two seconds after Play the popup is gone and the first customer stands at (-5, 1.5,
            // 0) ready to buy, with the order popup shown.
            Assert.True(Customer.isOnPositionToBuy);
            Assert.Equal(new Vector3(-5, 1.5f, 0), Customer.transform.localPosition);
            Assert.True(Play.Active("OrderPopUp"));
        }

        [Fact]
        public void TooFewBasketsShowTheBasketsRequiredPopUp()
        {
            using var play = new Play();
            // Level 2 needs 4 baskets, so with only 2 saved, Play opens BasketsRequiredPopUp and
            // generates no customer.
            PlayerPrefs.SetInt(MyConstants.MYCURRENT_BASKETSCOUNT, 2);
            play.Do("press Level2", "wait 1", "press Play", "wait 1");
            Assert.True(Play.Active("BasketsRequiredPopUp"));
            Assert.Equal("2", Play.Get<Text>("BasketsHave").text);
            Assert.Equal("4", Play.Get<Text>("BasketsRequired").text);
            Assert.Equal(0, Play.Gp.numberOfCustomerGenerated);
            play.Do("press BasketsRequiredStore", "wait 0.6");
            Assert.True(Play.Active("StorePopUp"));
        }

        [Fact]
        public void AnOrderIsWeighedKeyedAddedBasketedAndTotalled()
        {
            using var play = new Play();
            play.Level(1);
            // The culture switches only after the level has loaded; the expected price is
            // formatted with InvariantCulture, so the cost text on the machine must keep a dot
            // under de-DE.
            System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE"); // a device that writes 2,5
            var order = Play.Order();
            Assert.Equal(2, order.Count);
            string item = order[0], price = Play.Prices[item].ToString(System.Globalization.CultureInfo.InvariantCulture);
            string shelf = Play.ShelfOf(item);
            play.Do("click Category" + shelf, "wait 0.2");
            Assert.True(Play.Active("Shelf" + shelf) && Play.Active(shelf + "Selected"));
            // Putting the item on the machine shows its cost with a trailing "$", shows the item's
            // sprite, and lowers MachineBase to a local y of 0.6, checked to 3 decimal places.
            play.Do("click " + item, "wait 0.5");
            Assert.Equal(price + "$", Play.Get<TextMesh>("ItemCost").text);
            Assert.Equal(item, Play.Get<SpriteRenderer>("ItemOnMachine").sprite.name);
            Assert.Equal(0.6f, Play.Get("MachineBase").transform.localPosition.y, 3);
            // A clear before anything has been keyed shows the prompt text rather than an empty
            // display.
            play.Do("click CalcClear", "wait 0.1");
            Assert.Equal("ENTER COST HERE!", Play.Get<TextMesh>("CalculatorDisplay").text);
            // Keys the first two characters of the price, for example "2." for 2.5, and after a
            // clear the hint object must be parented under the CalcDot key.
            play.Key("Calc", price.Substring(0, 2));
            play.Do("click CalcClear", "wait 0.1");
            Assert.Same(Play.Get("CalcDot").transform, Play.Gp.hint_GO.transform.parent);
            // A further clear leaves the display empty instead of bringing the prompt back.
            play.Do("click CalcClear", "wait 0.1");
            Assert.Equal(string.Empty, Play.Get<TextMesh>("CalculatorDisplay").text);
            // Keys a 9 followed by the price, for example 9, 2, ., 5 for 2.5, and the display must
            // show just "2.5", so the leading 9 does not remain.
            play.Key("Calc", "9" + price);
            Assert.Equal(price, Play.Get<TextMesh>("CalculatorDisplay").text);
            play.Do("click CalcAdd", "wait 0.1");
            // This expected value uses the current culture, de-DE, so a price of 2.5 is expected
            // as "2,5 + ", unlike the invariant form of the cost text above.
            Assert.Equal(Play.Prices[item] + " + ", Play.Get<TextMesh>("CalculatorHistory").text);
            play.Key("Calc", "1");
            Assert.Equal(string.Empty, Play.Get<TextMesh>("CalculatorDisplay").text);
            // Clicking the item on the machine moves it into the customer's basket: the order
            // shrinks to the second item, the basket's first child shows the item's sprite, and
            // MachineBase rises back to 0.8.
            play.Do("click ItemOnMachine", "wait 1.1");
            Assert.Equal(new[] { order[1] }, Play.Order());
            Assert.Equal(item, Customer.myBasket.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite.name);
            Assert.Equal(0.8f, Play.Get("MachineBase").transform.localPosition.y, 3);
            play.ServeItem(order[1]);
            // Total, clear, then total again must still give the sum of both prices, so a clear
            // between totals does not change the bill.
            play.Do("click CalcTotal", "click CalcClear", "wait 0.1", "click CalcTotal");
            Assert.Equal(Play.Prices[order[0]] + Play.Prices[order[1]], Customer.myOrderTotalBillAmount);
        }

        [Fact]
        public void CashGoesToTheBoxChangeComesBackAndTheCustomerIsServed()
        {
            using var play = new Play();
            play.Level(1);
            int items = Play.Order().Count;
            play.ServeAndTotal();
            float payment = Customer.myOrderBillPayment;
            // Wallet notes are named by their value, so int.Parse of each name adds up to the cash
            // shown, which must be the payment rounded up and made of the fewest notes.
            var notes = Play.Gp.wallet.GetComponentsInTree<CurrencyNoteInWallet>();
            Assert.Equal(Mathf.CeilToInt(payment), notes.Sum(n => int.Parse(n.name)));
            Assert.Equal(Fewest(Mathf.CeilToInt(payment)), notes.Count);
            play.Do("click " + notes[0].name, "wait 0.3");
            // A clicked note moves under the CashBox transform.
            Assert.Same(Play.Get("CashBox").transform, notes[0].transform.parent);
            // When between 0 and 5 is still due, a Change5 click must leave the due amount
            // unchanged.
            if (Customer.myOrderRemainingDueAmount < 5 && Customer.myOrderRemainingDueAmount > 0)
            {
                float due = Customer.myOrderRemainingDueAmount;
                play.Do("click Change5", "wait 0.2");
                Assert.Equal(due, Customer.myOrderRemainingDueAmount);
            }
            play.PayCash();
            // After payment the patience bar has run down a little but not past half, so its scale
            // lies between 0.5 and 0.99.
            float patience = Customer.patienceBarToReduce.transform.localScale.x;
            Assert.InRange(patience, 0.5f, 0.99f);
            Assert.Equal(1, Play.Gp.currentCustomerServedInThisLevel);
            // Worked numbers: coins are 10 per item plus 10 × items × patience rounded, so 2 items
            // with patience 0.8 give 20 + 16 = 36.
            Assert.Equal(10 * items + Mathf.RoundToInt(10 * items * patience), Play.Gp.currentCoinsEarnedInThisLevel);
            Assert.Equal(patience, Play.Gp.totalRemainingCustomerPatience);
            // The saved basket count must be 24 after this first payment.
            Assert.Equal(24, PlayerPrefs.GetInt(MyConstants.MYCURRENT_BASKETSCOUNT));
            // Four seconds later the second customer is generated and at the counter, and the
            // Coins text shows the level's earnings.
            play.Do("wait 4");
            Assert.Equal(2, Play.Gp.numberOfCustomerGenerated);
            Assert.True(Customer.isOnPositionToBuy);
            Assert.Equal(Play.Gp.currentCoinsEarnedInThisLevel.ToString(), Play.Get<Text>("Coins").text);
        }

        /// <summary>
        /// Greedy count over the note values, largest first; Sum runs in array order while the
        /// lambda reduces amount. For example 37 gives 20, 10, 5, 1, 1, that is 5 notes.
        /// </summary>
        static int Fewest(int amount) => new[] { 100, 50, 20, 10, 5, 1 }.Sum(b => { int n = amount / b; amount %= b; return n; });

        [Fact]
        public void PatienceRunsDownThroughTheFacesAndACandyRefillsIt()
        {
            using var play = new Play();
            play.Level(1);
            Transform bar = Customer.patienceBarToReduce.transform;
            // Worked numbers: patience lasts 30 s, so after 5 s the bar is at 1 - 5/30 ≈ 0.83,
            // checked to one decimal place. The cumulative waits put the faces at happy by 5 s,
            // normal by 20 s and angry by 26 s, and the patience popup appears by 31 s.
            play.Do("wait 5");
            Assert.True(Customer.isHappy);
            Assert.Equal(1 - 5f / 30, bar.localScale.x, 1);
            // A missing sprite falls back to "Happy", so only a sprite with another name fails
            // this check.
            Assert.StartsWith("Happy", Customer.expressionsManager.myExpressionsSpriteRenderer.sprite?.name ?? "Happy");
            play.Do("wait 15");
            Assert.True(Customer.isNormal);
            play.Do("wait 6");
            Assert.True(Customer.isAngry);
            play.Do("wait 5");
            Assert.True(Play.Active("PatiencePopUp"));
            // GiveCandy spends one candy, leaving 4, sets customerPatience to 20 and refills the
            // bar above 0.9.
            play.Do("press GiveCandy", "wait 0.6");
            Assert.False(Play.Active("PatiencePopUp"));
            Assert.Equal(4, PlayerPrefs.GetInt(MyConstants.MYCURRENT_CANDIESCOUNT));
            Assert.Equal(20f, Customer.customerPatience);
            Assert.True(bar.localScale.x > 0.9f);
            // After 21 more seconds the CandyTimer fill lies between 0.2 and 0.3; NoCandy then
            // sends the customer away unserved, and 4 s later the second customer has been
            // generated.
            play.Do("wait 21");
            Assert.InRange(Play.Get<Image>("CandyTimer").fillAmount, 0.2f, 0.3f);
            play.Do("press NoCandy", "wait 4");
            Assert.Equal(0, Play.Gp.currentCustomerServedInThisLevel);
            Assert.Equal(2, Play.Gp.numberOfCustomerGenerated);
        }

        [Fact]
        public void CandyAndRobotPowersActOnTheCustomerAtTheCounterOrOpenTheStore()
        {
            using var play = new Play();
            play.Level(1);
            // Worked numbers: after 10 s the bar is at about 1 - 10/30 ≈ 0.67, and a candy adds
            // 5/30 ≈ 0.17, so about 0.83 is expected, to one decimal place.
            play.Do("wait 10");
            float before = Customer.patienceBarToReduce.transform.localScale.x;
            play.Do("press CandyButton", "wait 0.1");
            Assert.Equal(before + 5f / 30, Customer.patienceBarToReduce.transform.localScale.x, 1);
            Assert.Equal("4", Play.Get<Text>("Candies").text);
            // The robot serves the customer at the counter at once: one customer served, one robot
            // spent from the saved count, leaving 4, and 2 orders counted as served.
            play.Do("press RobotButton", "wait 0.1");
            Assert.Equal(1, Play.Gp.currentCustomerServedInThisLevel);
            Assert.Equal(4, PlayerPrefs.GetInt(MyConstants.MYCURRENT_ROBOTSCOUNT));
            Assert.Equal(2, Play.Gp.currentOrdersServedInThisLevel);
            play.Do("wait 5");
            // Setting the robot count to 0 directly makes the next RobotButton press open the
            // store and pause the game instead of serving.
            Play.Gp.myCurrentRobotsCount = 0;
            play.Do("press RobotButton", "wait 0.6");
            Assert.True(Play.Active("StorePopUp"));
            Assert.False(GamePlayManager.isGameActive);
        }

        [Fact]
        public void ALevelEndsWithItsResultStarsAndCoinsAndMovesOn()
        {
            using var play = new Play();
            play.Level(1);
            // Serves and pays three customers, waiting 4 s after each for the next one; the later
            // 6 s wait brings up the level complete popup.
            for (int i = 0; i < 3; i++)
            {
                play.ServeAndTotal();
                play.PayCash();
                play.Do("wait 4");
            }
            int earned = Play.Gp.currentCoinsEarnedInThisLevel;
            play.Do("wait 6");
            Assert.True(Play.Active("LevelCompletePopUp") && Play.Active("SuccessBanner") && Play.Active("CustomersTick"));
            Assert.Equal("3/3", Play.Get<Text>("CustomersCount").text);
            // CoinsCount reads the earned coins over 0, so level 1's coin target is shown as 0.
            Assert.Equal(earned + "/0", Play.Get<Text>("CoinsCount").text);
            Assert.Contains("Ap k Coins -- " + earned, Play.Get<Text>("LevelCompleteText").text);
            // play.Out gathers the host's output for the whole test; a completed level writes
            // "placement 4", and the failing test below expects "placement 5".
            Assert.Contains("placement 4", play.Out.ToString());
            int stars = Play.Gp.GetStarsCountForThisLevel();
            // The star count is saved under LevelStar1 and must equal the number of active objects
            // among Star1 to Star3.
            Assert.Equal(stars, PlayerPrefs.GetInt("LevelStar1"));
            Assert.Equal(stars, Enumerable.Range(1, 3).Count(i => Play.Active("Star" + i)));
            // The earned coins are saved and shown as the total only on success; the failing test
            // below expects 0 saved, and the in-level Coins text is reset to 0.
            Assert.Equal(earned, PlayerPrefs.GetInt(MyConstants.MYCURRENT_COINSCOUNT));
            Assert.Equal(earned.ToString(), Play.Get<Text>("TotalCoins").text);
            Assert.Equal("0", Play.Get<Text>("Coins").text);
            play.Do("press Restart", "wait 1");
            Assert.Equal("Level-1", Play.Get<Text>("LevelNumber").text);
            play.Do("press PauseButton", "wait 0.6", "press PauseBack", "wait 0.1");
            Assert.Equal("Menu", Engine.ActiveSceneName);
            play.Do("press Level3", "wait 1");
            // NextLevelButton is called directly while level 3 is open, and the level that then
            // opens shows Level-1.
            Play.Gp.levelPopUpsManager.NextLevelButton();
            play.Do("wait 1");
            Assert.Equal("Level-1", Play.Get<Text>("LevelNumber").text);
        }

        [Fact]
        public void AnUnmetGoalFailsTheLevelAndKeepsItsCoinsUnsaved()
        {
            using var play = new Play();
            play.Level(1);
            // The robot serves the first two customers, with 5 s waits letting the next one
            // arrive, so three customers have been generated.
            play.Do("press RobotButton", "wait 5", "key S", "press RobotButton", "wait 5");
            Assert.Equal(3, Play.Gp.numberOfCustomerGenerated);
            // NoCandy after 16 s sends the third customer away unserved, leaving 2 of the 3
            // needed, so the level fails.
            play.Do("wait 16", "press NoCandy", "wait 5");
            Assert.True(Play.Active("FailBanner") && Play.Active("CustomersCross"));
            Assert.False(Play.Active("SuccessBanner"));
            Assert.Equal("2/3", Play.Get<Text>("CustomersCount").text);
            Assert.Contains("placement 5", play.Out.ToString());
            // A failed level saves neither coins nor stars for level 1.
            Assert.Equal(0, PlayerPrefs.GetInt(MyConstants.MYCURRENT_COINSCOUNT));
            Assert.Equal(0, PlayerPrefs.GetInt("LevelStar1"));
            // SetLevelFailText writes its argument straight into the LevelFailText Text.
            Play.Gp.levelPopUpsManager.SetLevelFailText("Try again");
            Assert.Equal("Try again", Play.Get<Text>("LevelFailText").text);
            // Next on the fail popup opens Level-2.
            play.Do("press Next", "wait 1");
            Assert.Equal("Level-2", Play.Get<Text>("LevelNumber").text);
        }
    }

    /// <summary>
    /// GetComponentsInTree lists component T from each object that Engine.Tree yields for c's
    /// GameObject, dropping objects without one; the cash test uses it to gather the wallet's
    /// notes.
    /// </summary>
    static class TreeExtensions
    {
        public static System.Collections.Generic.List<T> GetComponentsInTree<T>(this Component c) =>
            Engine.Tree(c.gameObject).Select(g => g.GetComponent<T>()).Where(x => x != null).ToList();
    }
}
