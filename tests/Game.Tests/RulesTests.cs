/*
 * Builds single game scripts on bare objects, sets their public fields by hand and calls their
 * methods directly. The tests check arithmetic such as note counts, order splits, payment
 * rounding, item positions, star counts, time text, saved flags and file paths. Most tests start
 * with Play.Bare, which resets the game's statics and engine with no scene or prefs file. The log
 * that Bare returns catches what the code prints.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Game.Tests.Play;

namespace Game.Tests
{
    /// <summary>The rules of play that need no screen, through the game's classes on the engine stand-in.</summary>
    public class RulesTests
    {

        [Fact]
        public void WalletHandsOverTheFewestNotesInRisingSortingOrder()
        {
            // Bare gives an empty world, so the wallet's back, notes and sorting layer must all be
            // set up here.
            Play.Bare();
            var wallet = Attach<Wallet>("Wallet");
            wallet.wallet = new GameObject("WalletBack");
            wallet.wallet.transform.SetParent(wallet.transform);
            wallet.wallet.AddComponent<BoxCollider2D>();
            wallet.billsAmountList = new[] { 100, 50, 20, 10, 5, 1 };
            wallet.currenyNotesList = wallet.billsAmountList.Select(v =>
            {
                var n = Engine.Prefab(new GameObject("Note" + v));
                n.AddComponent<SpriteRenderer>();
                return n;
            }).ToArray();
            wallet.currencyNotesSortingLayer = "Notes";

            // 186.5 is covered by 100+50+20+10+5+1 = 186 plus one more 1 for the remaining 0.5,
            // which makes seven notes in all.
            wallet.GenerateCombinationSingle(186.5f);

            // Child 0 is the wallet back, so the notes are children 1 onwards.
            var notes = Enumerable.Range(1, wallet.transform.childCount - 1).Select(i => wallet.transform.GetChild(i)).ToList();
            // Each note is named by its value, not by its prefab's name.
            Assert.Equal(new[] { "100", "50", "20", "10", "5", "1", "1" }, notes.Select(n => n.name));
            // Sorting orders run from 2 to 8, so each note is drawn above the one before.
            Assert.Equal(Enumerable.Range(2, 7), notes.Select(n => n.GetComponent<SpriteRenderer>().sortingOrder));
            Assert.All(notes, n => Assert.Equal("Notes", n.GetComponent<SpriteRenderer>().sortingLayerName));
            Assert.Equal(new Vector3(-0.3f, -0.3f, -0.3f), notes[6].localPosition);
            // The wallet back's collider is switched off once the notes are handed over.
            Assert.False(wallet.wallet.GetComponent<Collider2D>().enabled);
        }

        [Fact]
        public void OrdersAreSpreadOverCustomersWithTheRemainderFirst()
        {
            Play.Bare();
            var gp = Attach<GamePlayManager>();
            gp.levelManager = Attach<LevelManager>();
            gp.levelManager.currentLevelInfo = new LevelInfo { totalOrderCount = 7, totalCustomerCount = 3 };

            // 7 orders over 3 customers gives 2 each with 1 left over, and that one goes to the
            // first customer: 3, 2, 2.
            gp.GetOrdersPerCustomer();
            gp.GenerateCustomerOrderCombination();

            Assert.Equal(2, gp.ordersPerCustomer);
            Assert.Equal(new[] { 3, 2, 2 }, gp.customerOrderCombination);
        }

        [Fact]
        public void CustomerPaysRoundSumsExactlyAndOthersUpToTheNextFiveOrTen()
        {
            Play.Bare();
            var customer = Attach<Customer>();
            customer.myOrderTotalBillAmount = 30;
            // A round bill of 30 is paid exactly, which leaves nothing due.
            Assert.Equal(30f, customer.PayOrderBillAmount());
            Assert.Equal(0f, customer.myOrderRemainingDueAmount);

            // 40 tries at 12.5 must produce both 15 and 20 and nothing else, so the amount paid is
            // chosen at random.
            var paid = Enumerable.Range(0, 40).Select(i =>
            {
                customer.myOrderTotalBillAmount = 12.5f;
                return (pay: customer.PayOrderBillAmount(), due: customer.myOrderRemainingDueAmount);
            }).ToList();
            Assert.Equal(new[] { 15f, 20f }, paid.Select(p => p.pay).Distinct().OrderBy(p => p));
            // The due amount is the change the player owes back, either 2.5 or 7.5.
            Assert.All(paid, p => Assert.Equal(p.pay - 12.5f, p.due));
        }

        [Fact]
        public void OrderItemsAreCentredOnOddAndEvenRows()
        {
            Play.Bare();
            var popup = Attach<OrderPopUp>();
            popup.itemsOffset = 1;
            foreach (int count in new[] { 3, 4 })
            {
                popup.itemsToBuy.Clear();
                for (int i = 0; i < count; i++) popup.AddOrderItem(new GameObject("Item" + i, typeof(SpriteRenderer)));
                popup.ArrangeOrderItems();
                // With offset 1, three items sit at 1, 0 and -1, and four sit at 1.5, 0.5, -0.5
                // and -1.5, running right to left around the popup's centre.
                float[] expected = count == 3 ? new[] { 1f, 0f, -1f } : new[] { 1.5f, 0.5f, -0.5f, -1.5f };
                Assert.Equal(expected, popup.itemsToBuy.Select(g => g.transform.localPosition.x));
                Assert.All(popup.itemsToBuy, g => Assert.Same(popup.transform, g.transform.parent));
            }
        }

        [Fact]
        public void StarsFollowTheAveragePatienceLeftWithTwoFromPointTwo()
        {
            Play.Bare();
            var gp = Attach<GamePlayManager>();
            gp.numberOfCustomerGenerated = 5;
            // Average patience is the total over 5 customers: 2 gives 0.4 and three stars, 1 gives
            // 0.2 and two, 1.5 gives 0.3 and two, and 0.5 gives 0.1 and one.
            int Stars(float total) { gp.totalRemainingCustomerPatience = total; return gp.GetStarsCountForThisLevel(); }
            Assert.Equal(3, Stars(2f));
            Assert.Equal(2, Stars(1f));
            Assert.Equal(2, Stars(1.5f));
            Assert.Equal(1, Stars(0.5f));
        }

        [Fact]
        public void ItemsArrangeCentresPositionsAroundItsCentre()
        {
            Play.Bare();
            var arrange = Attach<ItemsArrange>();
            arrange.numberOfItems = 4;
            arrange.spacing = 2;
            // Four items 2 apart centre on 0 at 3, 1, -1 and -3; three items around centre point 1
            // give 1+2, 1 and 1-2.
            arrange.Arranged();
            Assert.Equal(new[] { 3f, 1f, -1f, -3f }, arrange.posItems);
            arrange.numberOfItems = 3;
            arrange.centerPoint = 1;
            arrange.Arranged();
            Assert.Equal(new[] { 3f, 1f, -1f }, arrange.posItems);
        }

        [Fact]
        public void SecondsReadAsAtMostTwoUnits()
        {
            // 90061 s is 1 d 1 h 1 m 1 s, and only the days and hours are shown.
            Assert.Equal("1d 1h", Numbers.SecToString(90061));
            // A zero second unit leaves a trailing space, as in 2d with no hours.
            Assert.Equal("2d ", Numbers.SecToString(172800));
            Assert.Equal("1h 2m 5s", Numbers.SecToString(3725));
            // 3605 is 1 h 0 m 5 s, yet it reads 1h, so a zero minute part drops the seconds as
            // well.
            Assert.Equal("1h ", Numbers.SecToString(3605));
            Assert.Equal("1m 5s", Numbers.SecToString(65));
            Assert.Equal("1m ", Numbers.SecToString(60));
            Assert.Equal("0s", Numbers.SecToString(0));
        }

        [Fact]
        public void SavedValuesReadBackAndFlagsAreTrueOnlyForOne()
        {
            Play.Bare();
            MyPrefs.SetInt("coins", 12);
            MyPrefs.SetFloat("speed", 1.5f);
            MyPrefs.SetString("name", "shop");
            MyPrefs.SetBool("on", true);
            // MyUtils and MyPrefs write to and read from the same store, so a value set through
            // one reads back through the other.
            MyUtils.SetBool("off", false);
            MyUtils.SetInt("two", 2);
            Assert.Equal(12, MyUtils.GetInt("coins"));
            Assert.Equal(1.5f, MyPrefs.GetFloat("speed"));
            Assert.Equal("shop", MyUtils.GetString("name"));
            Assert.True(MyUtils.GetBool("on"));
            Assert.False(MyPrefs.GetBool("off"));
            // A bool is true only for the value 1: the value 2 and a missing key both read false.
            Assert.False(MyPrefs.GetBool("two"));
            Assert.False(MyUtils.GetBool("missing"));
        }

        [Fact]
        public void DocumentsFileSitsBesideTheDataFolderOnEachPlatform()
        {
            // Application's paths and platform are static and shared, so they are saved here and
            // restored in finally.
            var (platform, data, persistent) = (Application.platform, Application.dataPath, Application.persistentDataPath);
            try
            {
                Application.dataPath = "/var/app/Game.app/Data";
                Application.persistentDataPath = "/data/user/files";
                Application.platform = RuntimePlatform.IPhonePlayer;
                // On iPhone, Documents is placed in the folder two levels above dataPath, so
                // /var/app/Game.app/Data gives /var/app/Documents.
                Assert.Equal("/var/app/Documents/save.txt", MyUtils.pathForDocumentsFile("save.txt"));
                Application.platform = RuntimePlatform.Android;
                // On Android the file goes in the parent of persistentDataPath, here /data/user.
                Assert.Equal("/data/user/save.txt", MyUtils.pathForDocumentsFile("save.txt"));
                Application.platform = RuntimePlatform.LinuxPlayer;
                // On other platforms the file sits in dataPath's parent folder.
                Assert.Equal("/var/app/Game.app/save.txt", MyUtils.pathForDocumentsFile("save.txt"));
            }
            finally { (Application.platform, Application.dataPath, Application.persistentDataPath) = (platform, data, persistent); }
        }

        [Fact]
        public void BillsPrintEachValueWithItsCount()
        {
            // Bare routes engine output to the returned writer, which is where
            // PrintBillsCombination's lines land.
            var log = Play.Bare();
            new Bills { requiredAmount = 70, billValue = { 50, 20 }, billCount = { 1, 1 } }.PrintBillsCombination();
            // The value and the count print back to back, with no space between the two pieces.
            Assert.Contains("-- Bill Amount -- 50-- Bill Count -- 1", log.ToString());
            Assert.Contains("-- Bill Amount -- 20-- Bill Count -- 1", log.ToString());
        }
    }
}
