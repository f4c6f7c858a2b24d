/*
 * Buys the card or NFC machine in a level's store and plays the level until a customer offers that
 * way of paying. It then drags, clicks and keys through the payment. Each test checks where the
 * card, phone and receipt are parented and how many customers were served.
 */
using System.Globalization;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Card and phone payments once the machines are bought in the store.</summary>
    public class PaymentTests
    {
        /// <summary>
        /// Reads whichever customer the current GamePlayManager holds, so it follows each new
        /// arrival.
        /// </summary>
        static Customer Customer => Play.Gp.customerScript;

        /// <summary>Buys the machine in the level's store, starts the level, and serves customers in cash until one brings `thing`.</summary>
        static Play UntilACustomerBrings(int level, string buy, string thing, int seed = 1)
        {
            var play = new Play(seed: seed);
            // With 100 coins set, the check that follows shows that the purchase spent all of
            // them.
            PlayerPrefs.SetInt(MyConstants.MYCURRENT_COINSCOUNT, 100);
            play.Do("press Level" + level, "wait 1", "press StoreButton", "wait 0.6", "press MachinesTab", "press " + buy, "press StoreCross", "wait 0.6", "press Play", "wait 2");
            Assert.Equal(0, PlayerPrefs.GetInt(MyConstants.MYCURRENT_COINSCOUNT));
            // At most four customers are tried; each cash payer is paid in full, and the next
            // customer arrives within 5 s.
            for (int i = 0; i < 4; i++)
            {
                play.ServeAndTotal();
                if (Play.Active(thing)) return play;
                play.PayCash();
                play.Do("wait 5");
            }
            throw new Xunit.Sdk.XunitException("no customer brought " + thing);
        }

        [Fact]
        public void CardIsSwipedKeyedEnteredAndHandedBackWithItsReceipt()
        {
            // Seed 2 fixes the random customers so that one with a card comes within four tries on
            // level 2.
            using var play = UntilACustomerBrings(2, "BuyCardMachine", "Card", seed: 2);
            int served = Play.Gp.currentCustomerServedInThisLevel;
            CultureInfo.CurrentCulture = new CultureInfo("de-DE"); // a device that writes 11,5
            play.Do("drag Card CardMachineOnTable", "wait 0.6");
            Assert.True(Play.Active("CardMachine"));
            Assert.Same(Play.Get("CardMachineOnTable").transform, Customer.myCreditCard.transform.parent);
            play.Do("click SwipeCard", "wait 0.6");
            Assert.Equal(new Vector3(1.2f, 1.4f, 0), Play.Get("SwipeCard").transform.localPosition);
            // The total is keyed with a dot, so under de-DE the machine must still show it as the
            // invariant text.
            string total = Customer.myOrderTotalBillAmount.ToString(CultureInfo.InvariantCulture);
            play.Key("Card", total);
            Assert.Equal(total, Play.Get<TextMesh>("CardDisplay").text);
            var machine = Play.Gp.creditCardMachine;
            // Clearing and then entering must not take the payment: the machine stays at full
            // scale.
            play.Do("click CardClear", "wait 0.1", "click CardEnter", "wait 0.6");
            Assert.Equal(Vector3.one, machine.transform.localScale);
            // Keying only the final character before Enter is then enough for the machine to close
            // and for the receipt to move onto the card.
            play.Key("Card", total.Substring(total.Length - 1));
            play.Do("click CardEnter", "wait 1.5");
            Assert.Equal(Vector3.zero, machine.transform.localScale);
            Assert.Same(Customer.myCreditCard.transform, Play.Get("CardReceipt").transform.parent);
            // Clicking the card hands it back, counts the customer, and returns the receipt and
            // the collider to the machine.
            play.Do("click Card", "wait 1.7");
            Assert.Equal(served + 1, Play.Gp.currentCustomerServedInThisLevel);
            Assert.Same(Play.Get("CardMachineOnTable").transform, Play.Get("CardReceipt").transform.parent);
            Assert.True(Play.Get<BoxCollider2D>("CardMachineOnTable").enabled);
        }

        [Fact]
        public void PhoneIsTappedOnTheNFCMachineAndHandedBack()
        {
            using var play = UntilACustomerBrings(3, "BuyNFCMachine", "Phone");
            int served = Play.Gp.currentCustomerServedInThisLevel;
            play.Do("drag Phone NFCMachineOnTable", "wait 1");
            Assert.Same(Play.Get("NFCMachineOnTable").transform, Customer.myMobile.transform.parent);
            // The NFC machine finishes on its own within a second of the phone landing, with no
            // keying.
            Assert.True(Play.Gp.nfcMachine.isDoneNFCOperation);
            Assert.Same(Customer.myMobile.transform, Play.Get("NFCReceipt").transform.parent);
            play.Do("click Phone", "wait 1.2");
            Assert.Equal(served + 1, Play.Gp.currentCustomerServedInThisLevel);
            // Handing the phone back resets the flag for the next customer.
            Assert.False(Play.Gp.nfcMachine.isDoneNFCOperation);
        }
    }
}
