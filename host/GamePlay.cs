// Scenes 2 and 3: the level (GamePlayNew) and the Tutorial, the same screen with
// GamePlayManager.isTutorial, a TutorialManager and the TutorialPopUpButtons that move it on.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace GameHost
{
    public static partial class Scenes
    {
        /// <summary>
        /// Builds the shop screen used both for the levels and for the tutorial: GamePlay creates
        /// the background, weighing machine, calculator, category shelves, cash box, payment
        /// machines, two customer prefabs and the UI, then wires each component to the shared
        /// GamePlayManager and to each other by setting fields. The tutorial flag changes the level
        /// list, cuts each shelf to one item, adds a TutorialManager and ends with Tutorial setting
        /// up its focus circle and tips; in a level every t_Manager field gets null. Build order
        /// matters where later parts read earlier ones, such as the card placement each customer's
        /// card copies from the manager and the positions Tutorial reads. The three static tables
        /// are indexed by category, then item.
        /// </summary>
        static readonly string[] categoryNames = { "Fruits", "Dairy", "Bakery" };
        static readonly string[][] itemNames = { new[] { "Apple", "Banana", "Orange" }, new[] { "Milk", "Cheese", "Butter" }, new[] { "Bread", "Cake", "Cookie" } };
        /// <summary>
        /// Prices line up with itemNames by position: itemPrices[1][1] is 7.5, the price of Cheese
        /// in Dairy.
        /// </summary>
        static readonly float[][] itemPrices = { new[] { 2.5f, 3f, 4f }, new[] { 5f, 7.5f, 6f }, new[] { 3.5f, 8f, 2f } };

        /// <summary>
        /// Packs one level's settings into a LevelInfo. requiredBaskets is set from the customer
        /// count, and levelTargetsCount counts the true flags in targets: {true, true, false, true}
        /// gives 3. The four flags follow the order of mustServe, coinsGoal, likesGoal and
        /// ordersGoal (customers, coins, likes, orders), as the level texts show. That is also the
        /// order of the goal rows LevelPopUps builds.
        /// </summary>
        static LevelInfo Level(int number, int orders, int customers, int timePerOrder, int coinsPerOrder, int mustServe, int coinsGoal,
            int likesGoal, int ordersGoal, bool[] targets, int[] categories, bool card, bool phone, string text) => new LevelInfo
        {
            levelNumber = number, totalOrderCount = orders, totalCustomerCount = customers, timePerOrder = timePerOrder,
            coinsPerOrder = coinsPerOrder, requiredBaskets = customers, numberOfCustomersMustBeServed = mustServe, coinsToEarn = coinsGoal,
            likesToEarn = likesGoal, orderToServe = ordersGoal, levelTargets = targets, levelTargetsCount = targets.Count(t => t),
            categoriesAvailable = categories, isCreditAvailable = card, isMobileAvailable = phone, levelString = text
        };

        /// <summary>
        /// In the tutorial all three entries are the same one-customer level, with only category 0
        /// open and targets for customers and orders. Otherwise levels 1 to 3 go from one target to
        /// all four, turning on the card machine in level 2 and the phone in level 3. Their target
        /// counts of 1, 3 and 4 pick among target1Position to target4Positions in LevelPopUps.
        /// </summary>
        static LevelInfo[] Levels(bool tutorial) => tutorial
            ? Enumerable.Range(0, 3).Select(i => Level(1, 1, 1, 20, 10, 1, 0, 0, 1, new[] { true, false, false, true }, new[] { 0 }, false, false,
                "Serve your first customer")).ToArray()
            : new[]
            {
                Level(1, 5, 3, 15, 10, 3, 0, 0, 0, new[] { true, false, false, false }, new[] { 0, 1 }, false, false, "Serve 3 customers"),
                Level(2, 6, 4, 15, 10, 3, 60, 0, 5, new[] { true, true, false, true }, new[] { 0, 1, 2 }, true, false,
                    "Serve 3 customers, earn 60 coins and sell 5 items.\nCards are taken here."),
                Level(3, 8, 4, 12, 12, 4, 80, 2, 8, new[] { true, true, true, true }, new[] { 1, 2 }, false, true,
                    "Serve 4 customers, earn 80 coins, win 2 likes and sell 8 items.\nPhones are taken here."),
            };

        /// <summary>
        /// Makes a named object carrying a TextMesh that shows text, active unless told otherwise;
        /// callers read the TextMesh back with GetComponent.
        /// </summary>
        static GameObject Say(string name, GameObject parent, float x, float y, string text, bool active = true)
        {
            GameObject g = Obj(name, parent, x, y, active);
            Add<TextMesh>(g, t => t.text = text);
            return g;
        }

        /// <summary>A payment machine on the table, tagged for the trigger that the card or phone meets, and its receipt.</summary>
        static (GameObject, GameObject) TableMachine(string kind, float x, float width)
        {
            // Both table machines sit at the counter height of -3.6; only their x and width
            // differ.
            GameObject machine = Obj(kind + "MachineOnTable", null, x, -3.6f);
            // The tag is the object's own name, so the card machine is tagged CardMachineOnTable.
            machine.tag = machine.name;
            Look(machine, machine.name, width, 1, 2);
            Box(machine, width, 1, true);
            GameObject receipt = Obj(kind + "Receipt", machine, 0, 0.2f);
            // Sorting order -1 draws the receipt behind its machine (order 2). Its local position
            // (0, 0.2) is the receiptDefaultPosition that the card and NFC machine scripts are
            // given.
            Look(receipt, "Receipt", 0.5f, 0.8f, -1);
            return (machine, receipt);
        }

        /// <summary>
        /// Builds the whole scene for a level (tutorial false) or the tutorial (true). The
        /// GamePlayManager comes first so every script can point at it. The weighing machine is
        /// built before the shelf items that use it, and the table machines before the customers'
        /// cards and phones. The UI comes last, and then Tutorial reads the positions of the
        /// finished category button and first item.
        /// </summary>
        static void GamePlay(bool tutorial)
        {
            Camera();
            GameObject bg = Obj("Background");
            Look(bg, "ShopBackground", 4, 3, -10);
            // Each backdrop layer gets a script that sizes it to the screen: the background whole,
            // the wall by height, the counter by width.
            bg.AddComponent<BgScaleToScreenSize>();
            Look(Obj("Wall", null, 0, 1.5f), "Wall", 4, 2, -9).gameObject.AddComponent<ScaleHeightToScreenHeight>();
            Look(Obj("Counter", null, 0, -3.2f), "Counter", 6, 1, -5).gameObject.AddComponent<ScaleWidthToScreenWidth>();
            Add<MySetAnchor>(Obj("TopLeftAnchor"), a => a._MyAnchorPoint = MySetAnchor.MyAnchorPoint.TopLeft);
            Add<MySetAnchor>(Obj("RightAnchor"), a => a._MyAnchorPoint = MySetAnchor.MyAnchorPoint.CenterRight);
            GameObject viewport = Obj("ViewportCamera");
            Add<Camera>(viewport);
            // The viewport spans 16 by 9 world units, from (-8, 4.5) to (8, -4.5), with fullSize
            // 5.
            Add<UIViewport>(viewport, v => { v.topLeft = Obj("ViewTopLeft", null, -8, 4.5f).transform; v.bottomRight = Obj("ViewBottomRight", null, 8, -4.5f).transform; v.fullSize = 5; });
            Look(Obj("OpenSign", null, 7.5f, 4.3f), "OpenSign", 1, 0.5f, 1).gameObject.AddComponent<SpriteRendererOnOff>();

            GameObject gpObject = Obj("GamePlayManager");
            // The same tutorial flag also picks the level list and the shelf size, and decides
            // whether a TutorialManager exists.
            var gp = Add<GamePlayManager>(gpObject, g => g.isTutorial = tutorial);
            gp.levelManager = Add<LevelManager>(Obj("LevelManager"), l => l.levelInfo = Levels(tutorial));
            // The hint starts inactive under the manager. The hand's sorting order of 20 puts it
            // above every scene sprite except the tutorial's focus circle and tips.
            gp.hint_GO = Obj("Hint", gpObject, 0, 0, false);
            Look(Obj("Hand", gp.hint_GO), "HandHint", 0.6f, 0.8f, 20);
            // Chained assignment: all three hint offsets get (0.3, -0.3), and the next line gives
            // the card and phone offsets (0.2, -0.2).
            gp.hintPositionOnItemMachine = gp.hintPositionOnWallet = gp.hintPositionOnCashBox = new Vector3(0.3f, -0.3f, 0);
            gp.hintPositionOnCreditCard = gp.hintPositionOnMobile = new Vector3(0.2f, -0.2f, 0);
            gp.hintPositionCreditCardForCustomer = new Vector3(0, -0.4f, 0);
            gp.coinsParticles = Add<ParticleSystem>(Obj("CoinsParticles", null, 0, 3));
            Add<ParticleSortLayerScript>(gp.coinsParticles.gameObject, p => p.particle = gp.coinsParticles);
            // In a level tm stays null, and that null is passed on to the category buttons and
            // customers through their t_Manager fields.
            TutorialManager tm = tutorial ? Add<TutorialManager>(Obj("TutorialManager")) : null;
            gp.t_Manger = tm;

            // The weighing machine, with the item on it and its price.
            GameObject machine = Obj("WeighingMachine", null, -1.5f, -1.6f);
            var weigher = Add<WeightMachineScript>(machine);
            gp.weightMachineMain_SR = Look(machine, "WeighingMachine", 2, 1.5f, 1);
            // The base starts at local (0, 0.8), the value later given to
            // weigher.defaultBasePosition.
            GameObject machineBase = Obj("MachineBase", machine, 0, 0.8f);
            gp.weightMachineBase_SR = Look(machineBase, "WeighingMachineBase", 1.6f, 0.3f, 2);
            gp.upgradedWeightMachineMainSprite = Art("UpgradedWeighingMachine", 2, 1.5f);
            gp.upgradedWeightMachineBaseSprite = Art("UpgradedWeighingMachineBase", 1.6f, 0.3f);
            // The item on the machine is a child of the base, so it moves with it. Its order of 3
            // draws it above the base (2) and the machine (1).
            GameObject onMachine = Obj("ItemOnMachine", machineBase, 0, 0.4f);
            SpriteRenderer onMachineSprite = Add<SpriteRenderer>(onMachine, r => r.sortingOrder = 3);
            Box(onMachine, 1.2f, 0.8f);
            var itemOnMachine = Add<ItemOnMachineScript>(onMachine, i =>
            {
                i.gp_Manager = gp; i.weightMachine = weigher; i.centrePositionForBasketItem = new Vector3(0, 1.2f, 0);
                // Four spots for basket items, placed around the basket centre at (0, 1.2).
                i.basketItemsPositionsList = new[] { new Vector3(-0.3f, 0.1f, 0), new Vector3(0.3f, 0.1f, 0), new Vector3(-0.15f, 0.3f, 0), new Vector3(0.15f, 0.3f, 0) };
                i.sortingLayerForBasketItem = "MainGamePlay"; i.sortingOrderForBasketItem = 6;
            });
            gp.itemOnMachine = itemOnMachine;
            // The cost label starts empty. Its TextMesh is one shared instance: the weighing
            // machine gets it as itemCostTextMesh and the calculator as itemCostText.
            GameObject cost = Say("ItemCost", machine, 0.6f, -0.3f, string.Empty);
            TextMesh costText = cost.GetComponent<TextMesh>();
            Add<TextMeshScript>(cost, t => { t.textMesh = costText; t.sortingLayerName = "Foreground"; t.sortingOrder = 5; });
            gp.itemCostOnMachineText_GO = cost;
            // The weighing machine is wired last, once the base, the cost text and the item's
            // SpriteRenderer exist.
            weigher.machineBase = machineBase; weigher.itemCostTextMesh = costText; weigher.itemOnMachineSpriteRenderer = onMachineSprite;
            weigher.yPositionForBase = 0.6f; weigher.defaultBasePosition = new Vector3(0, 0.8f, 0); weigher.gameManager = gp;

            // The calculator: digits indexed by value, '.' last, then Add, Total and Clear.
            GameObject calc = Obj("Calculator", null, 12, -2);
            Look(calc, "Calculator", 2.4f, 3.2f, 1);
            var calculator = Add<CalculatorManager>(calc, c =>
            {
                c.itemCostText = costText; c.historyTextLength = 20; c.gp_Manager = gp; c.myStartingPosition = new Vector3(12, -2, 0);
                c.myStoppingPosition = new Vector3(6.5f, -2, 0); c.hintPositionOnCalculatorButtons = new Vector3(0.2f, -0.2f, 0);
            });
            // The display starts with a prompt, and the history line above it starts empty.
            calculator.calculatorDisplayText = Say("CalculatorDisplay", calc, 0, 1.2f, "ENTER COST HERE!").GetComponent<TextMesh>();
            calculator.calculatorHistoryText = Say("CalculatorHistory", calc, 0, 1.5f, string.Empty).GetComponent<TextMesh>();
            // Makes one keypad key on a three-column grid with 0.6 spacing. Slot s goes to column
            // s % 3 and row s / 3 (integer division), so slot 0 lands at (-0.6, 0.6) and slot 13
            // at (0, -1.8). T only decides which script is added: a CalculatorButton tied to the
            // calculator, or a CreditCardMachineButton tied to the card keypad. Both get the name
            // and name + Pressed sprites, the key value and the function name to call. Numeric
            // keys are never special; the others always are.
            GameObject Key<T>(string name, GameObject parent, int slot, char value, string call, bool numeric) where T : MonoBehaviour
            {
                GameObject k = Touch(name, parent, -0.6f + 0.6f * (slot % 3), 0.6f - 0.6f * (slot / 3));
                if (typeof(T) == typeof(CalculatorButton))
                    Add<CalculatorButton>(k, b => { b.normalSprite = Art(name); b.pressedSprite = Art(name + "Pressed"); b.hasNumericValue = numeric; b.isSpecialButton = !numeric; b.myNumericValue = value; b.functionToCall = call; b.calculatorManager = parent; });
                else
                    Add<CreditCardMachineButton>(k, b => { b.normalSprite = Art(name); b.pressedSprite = Art(name + "Pressed"); b.hasNumericValue = numeric; b.isSpecialButton = !numeric; b.myNumericValue = value; b.functionToCall = call; b.creditCardMachineManager = parent; });
                return k;
            }
            // Slot for each key, indexed by digit, with the decimal point at index 10. 7, 8 and 9
            // fill the top row (slots 0 to 2), 4 to 6 the second and 1 to 3 the third. 0 and '.'
            // take slots 10 and 11, beside the action key in slot 9. Both keypads use this table.
            int[] slots = { 10, 6, 7, 8, 3, 4, 5, 0, 1, 2, 11 };
            // Element d is the key for digit d and element 10 is the point. Each key sends its
            // character through UpdateDisplayText.
            calculator.calculatorButtons = Enumerable.Range(0, 11).Select(d => Key<CalculatorButton>(d < 10 ? "Calc" + d : "CalcDot", calc, slots[d], d < 10 ? (char)('0' + d) : '.', "UpdateDisplayText", true)).ToArray();
            // Add takes slot 9 at (-0.6, -1.2), left of 0; Total and Clear take slots 12 and 13 on
            // a fifth row, and Clear is not stored on the calculator.
            calculator.addButton = Key<CalculatorButton>("CalcAdd", calc, 9, ' ', "AddButton", false);
            calculator.totalButton = Key<CalculatorButton>("CalcTotal", calc, 12, ' ', "TotalButton", false);
            Key<CalculatorButton>("CalcClear", calc, 13, ' ', "ClearButton", false);
            gp.calculatorManager = calculator;

            // The category buttons and their shelves.
            GameObject categories = Obj("CategoryButtons", null, 4.5f, 4.2f);
            var categoryManager = Add<CategoryButtonManager>(categories);
            // One entry per category, indexed by category id.
            categoryManager.categoryButtonsEnabled = new GameObject[3];
            categoryManager.categoryButtonsNormal = new GameObject[3];
            categoryManager.categoryItemsParent = new GameObject[3];
            for (int c = 0; c < 3; c++)
            {
                // id is a per-iteration copy, and the lambdas below capture it instead of c. A for
                // loop's variable is one variable shared by all iterations, so any lambda run
                // after the loop would read 3.
                int id = c;
                // The three buttons sit 1.5 apart, at x -1.5, 0 and 1.5 under the CategoryButtons
                // parent.
                GameObject button = Touch("Category" + categoryNames[c], categories, -1.5f + 1.5f * c, 0, 1.2f, 0.6f);
                // Only the first category starts with its selected overlay and its shelf active,
                // so Fruits is the open shelf when the scene starts.
                GameObject selected = Obj(categoryNames[c] + "Selected", button, 0, 0, c == 0);
                Look(selected, categoryNames[c] + "Selected", 1.2f, 0.6f, 3);
                Add<CategoryButton>(button, b =>
                {
                    b.buttonEnabledSprite_GO = new[] { selected }; b.myCategoryID = id; b.myCategoryName = categoryNames[id];
                    // In the tutorial only the Fruits button is marked isInTutorial; in a level tm
                    // is null.
                    b.categoryButtonManager = categoryManager; b.gp_Manager = gp; b.isInTutorial = tutorial && id == 0; b.t_Manager = tm;
                });
                categoryManager.categoryButtonsEnabled[c] = selected;
                categoryManager.categoryButtonsNormal[c] = button;
                GameObject shelf = Obj("Shelf" + categoryNames[c], null, 4.5f, 2.2f, c == 0);
                categoryManager.categoryItemsParent[c] = shelf;
                var items = new List<TableItem>();
                // The tutorial's shelves hold one item each, so its order is the item it focuses on.
                for (int i = 0; i < (tutorial ? 1 : 3); i++)
                {
                    // item is copied for the same reason as id.
                    int item = i;
                    GameObject g = Touch(itemNames[c][i], shelf, -1.3f + 1.3f * i, 0, 0.9f, 0.9f);
                    items.Add(Add<TableItem>(g, t =>
                    {
                        // One sprite serves the item on the shelf, on the machine and in the order
                        // bubble. Price and ids come from the tables by category and item index:
                        // category 2, item 1 gives Cake at 8.
                        t.itemSpriteOnTable = t.itemSpriteOnMachine = t.itemSpriteInOrderPopUp = Art(itemNames[id][item]);
                        t.itemPrice = itemPrices[id][item]; t.myCategoryID = id; t.myItemID = item; t.myCategoryName = categoryNames[id];
                        t.weightMachineScript = weigher; t.gp_Manager = gp; t.itemOnMachine = itemOnMachine;
                    }));
                }
                Add<CategorySelectAnimation>(shelf, a => a.categoryItemsOnTable = items.Select(t => t.gameObject).ToArray());
                // categoryItems is filled in category order, so
                // categoryItems[c].tableItemScript[i] is item i of category c. The Tutorial call
                // at the end relies on this to reach the first Fruits item.
                gp.categoryItems.Add(new CategoryItems { tableItemScript = items });
            }

            // The cash box and its change notes.
            GameObject box = Obj("CashBox", null, 1.5f, -8);
            Look(box, "CashBox", 3, 1.2f, 1);
            gp.cashBox = Add<CashBox>(box, b => { b.myStartingPosition = new Vector3(1.5f, -8, 0); b.myStoppingPosition = new Vector3(1.5f, -4, 0); });
            // One change-note prefab, shared by all three change buttons.
            GameObject changeNote = Engine.Prefab(Obj("ChangeNote"));
            Look(changeNote, "ChangeNote", 0.8f, 0.4f, 8);
            Add<CurrencyNoteInCashBox>(changeNote, n => n.gp_Manager = gp);
            // Change buttons for 5, 1 and 0.5 sit at x -1, 0 and 1 inside the box; value is copied
            // each pass so each lambda keeps its own amount.
            float[] change = { 5f, 1f, 0.5f };
            for (int i = 0; i < change.Length; i++)
            {
                float value = change[i];
                Add<DummyNote>(Touch("Change" + value, box, -1 + i, 0, 0.8f, 0.4f), d => { d.note = changeNote; d.gp_Manager = gp; d.myValue = value; });
            }
            // Bills go from largest to smallest, and walletNotes[i] is the prefab for bills[i].
            // Every customer's wallet gets this same pair of arrays.
            int[] bills = { 100, 50, 20, 10, 5, 1 };
            GameObject[] walletNotes = bills.Select(v =>
            {
                GameObject n = Engine.Prefab(Obj("Note" + v));
                Look(n, "Note" + v, 1, 0.5f, 5);
                Box(n, 1, 0.5f);
                Add<CurrencyNoteInWallet>(n, w => { w.myValue = v; w.cashBox = box; w.gp_Manager = gp; });
                return n;
            }).ToArray();

            // The card machine and the NFC machine on the table, and the card machine's keypad.
            var (cardTable, cardReceipt) = TableMachine("Card", -4.2f, 1.2f);
            gp.cardMachineOnTable = Add<CardMachineOnTable>(cardTable, m =>
            {
                // The receipt slides from local y 0.2, where TableMachine placed it, up to 0.9.
                m.thisReceipt = cardReceipt; m.receiptStoppingPosition = new Vector3(0, 0.9f, 0); m.receiptDefaultPosition = new Vector3(0, 0.2f, 0);
                m.receiptDefaultRotation = Vector3.zero; m.receiptDefaultScale = Vector3.one;
            });
            gp.creditCardMachine_GO = cardTable;
            // The keypad is a separate 4 by 4 panel that starts inactive, at order 10. The table
            // machine is pointed at it once it exists.
            GameObject keypad = Obj("CardMachine", null, 0, 0.5f, false);
            Look(keypad, "CardMachine", 4, 4, 10);
            var cardMachine = Add<CreditCardMachineManager>(keypad, m =>
            {
                m.gp_Manager = gp; m.hintPositionOnMachineButtons = new Vector3(0.2f, -0.2f, 0); m.hintPositionOnCreditCard = new Vector3(0.3f, -0.2f, 0);
            });
            cardMachine.stringDisplayText = Say("CardCaption", keypad, 0, 1.6f, "ENTER AMOUNT").GetComponent<TextMesh>();
            cardMachine.costDisplayText = Say("CardDisplay", keypad, 0, 1.3f, string.Empty).GetComponent<TextMesh>();
            // Uses the same Key function and slot table as the calculator, so the digits sit in
            // the same places. Enter takes the calculator's Add slot and Clear its Total slot.
            cardMachine.machineButtons = Enumerable.Range(0, 11).Select(d => Key<CreditCardMachineButton>(d < 10 ? "Card" + d : "CardDot", keypad, slots[d], d < 10 ? (char)('0' + d) : '.', "UpdateDisplayText", true)).ToArray();
            cardMachine.enterButton = Key<CreditCardMachineButton>("CardEnter", keypad, 9, ' ', "EnterButton", false);
            Key<CreditCardMachineButton>("CardClear", keypad, 12, ' ', "ClearButton", false);
            // The card to swipe starts at (-1.4, 1.4), its myDefaultPosition, and moves to (1.2,
            // 1.4) when swiped.
            GameObject swipe = Touch("SwipeCard", keypad, -1.4f, 1.4f, 0.6f, 0.4f);
            cardMachine.creditCardToSwipe = Add<CreditCardToSwipe>(swipe, s => { s.creditCardSwipingPosition = new Vector3(1.2f, 1.4f, 0); s.myDefaultPosition = new Vector3(-1.4f, 1.4f, 0); s.creditCardMachineManager = cardMachine; });
            gp.creditCardMachine = cardMachine;
            gp.cardMachineOnTable.cardMachineManager = cardMachine;
            // These placements and gp.nfcMachine must be set before the customer loop, whose cards
            // copy the position and rotation and whose phones read gp.nfcMachine.
            gp.creditCardPositionOnMachine = new Vector3(0, 0.1f, 0);
            gp.creditCardRotationOnMachine = new Vector3(0, 0, 90);
            gp.creditCardScaleOnMachine = new Vector3(0.8f, 0.8f, 1);
            var (nfcTable, nfcReceipt) = TableMachine("NFC", -2.6f, 1);
            gp.nfcMachine = Add<NFCMachineManager>(nfcTable, n =>
            {
                n.thisReceipt = nfcReceipt; n.gp_Manager = gp; n.receiptStoppingPosition = new Vector3(0, 0.9f, 0); n.receiptDefaultPosition = new Vector3(0, 0.2f, 0);
                // (1.2, -1.2) is also each phone's local position on its customer and
                // gp.mobileDefaultPositionOnCustomer.
                n.receiptDefaultRotation = Vector3.zero; n.receiptDefaultScale = Vector3.one; n.mobileDefaultPosition = new Vector3(1.2f, -1.2f, 0);
            });
            gp.NFCMachine_GO = nfcTable;
            gp.mobilePositionOnNFCMachine = new Vector3(0, 0.2f, 0);

            // The customers: two prefabs, each with its order, patience bar, face, basket, card, phone and wallet.
            gp.customerParentReference = Obj("Customers");
            // The same as each customer's startingPosition, off screen at x -12.
            gp.defaultPosiotionForCustomer = new Vector3(-12, 1.75f, 0);
            gp.mobileDefaultPositionOnCustomer = new Vector3(1.2f, -1.2f, 0);
            // Two customer prefabs, built the same way except for the sprite name.
            for (int n = 1; n <= 2; n++)
            {
                GameObject c = Engine.Prefab(Obj("Customer" + n));
                Look(c, "Customer" + n, 2, 3, 0);
                GameObject order = Obj("OrderPopUp", c, 2.2f, 1.8f);
                Look(order, "OrderBubble", 2.5f, 1, 1);
                GameObject bar = Obj("PatienceBar", c, 0, 1.9f);
                Look(bar, "PatienceBarBack", 1.5f, 0.2f, 1);
                GameObject fill = Obj("PatienceFill", bar);
                Look(fill, "PatienceBarFill", 1.5f, 0.2f, 2);
                GameObject face = Obj("Face", c, 0, 1);
                SpriteRenderer faceSprite = Look(face, "Face", 1, 1, 1);
                // Each mood gets three frames, for example Angry1 to Angry3, changed every 0.1
                // seconds.
                var expressions = Add<ExpressionsManager>(face, e =>
                {
                    e.AngrySprites = Enumerable.Range(1, 3).Select(i => Art("Angry" + i)).ToArray();
                    e.HappySprites = Enumerable.Range(1, 3).Select(i => Art("Happy" + i)).ToArray();
                    e.NormalSprites = Enumerable.Range(1, 3).Select(i => Art("Normal" + i)).ToArray();
                    e.myExpressionsSpriteRenderer = faceSprite; e.timeToChangeExpressionsSprite = 0.1f;
                });
                GameObject eyes = Obj("Eyes", c, 0, 1.1f);
                // The eyes start on the same sprite path the blink script is given as its
                // full-open location.
                Look(eyes, "Eyes/Open", 0.6f, 0.2f, 2);
                Add<SpriteRendererEyeBlink>(eyes, e => { e.eyeFullOpenLocation = "Eyes/Open"; e.eyeHalfOpenLocation = "Eyes/HalfOpen"; e.eyeFullClosLocation = "Eyes/Closed"; });
                GameObject basket = Obj("Basket", c, 0.8f, -1);
                Look(basket, "Basket", 1, 0.6f, 3);
                // Card, phone and wallet start inactive. Card and phone share the local spot (1.2,
                // -1.2), which is also the card's myDefaultPosition.
                GameObject card = Obj("Card", c, 1.2f, -1.2f, false);
                Look(card, "CreditCard", 0.6f, 0.4f, 6);
                BoxCollider2D cardBox = Box(card, 0.6f, 0.4f);
                // Every customer's card shares the one card-machine receipt and copies the machine
                // placement set earlier on gp.
                var creditCard = Add<CreditCardOnCustomer>(card, k => { k.gp_Manager = gp; k.myCollider = cardBox; k.myDefaultPosition = new Vector3(1.2f, -1.2f, 0); k.positionOnCreditCardMachine = gp.creditCardPositionOnMachine; k.rotationOnCreditCardMachine = gp.creditCardRotationOnMachine; k.cardReceipt = cardReceipt; });
                GameObject phone = Obj("Phone", c, 1.2f, -1.2f, false);
                Look(phone, "Phone", 0.4f, 0.7f, 6);
                BoxCollider2D phoneBox = Box(phone, 0.4f, 0.7f);
                var mobile = Add<Mobile>(phone, m => { m.nfcMachine = gp.nfcMachine; m.gp_Manager = gp; m.myCollider = phoneBox; });
                GameObject wallet = Obj("Wallet", c, -0.9f, -1.2f, false);
                GameObject back = Obj("WalletBack", wallet);
                Look(back, "WalletBack", 1.2f, 0.8f, 4);
                Box(back, 1.2f, 0.8f);
                // One child of its own: with the hand hint parked on the wallet, CurrencyNoteInWallet
                // counts fewer than 3 children once the last note has left.
                Look(Obj("WalletFront", back), "WalletFront", 1.2f, 0.8f, 9);
                // Both wallets get identical bill values, note prefabs and amount settings.
                var walletScript = Add<Wallet>(wallet, w => { w.billsAmountList = bills; w.currenyNotesList = walletNotes; w.wallet = back; w.currencyNotesSortingLayer = "MainGamePlay"; w.ekValue = 37; w.minAmount = 1; w.maxAmount = 100; w.combinationDiff = 1; });
                var customer = Add<Customer>(c, u =>
                {
                    u.productsOrderPopUp = order; u.patienceBarMain = bar; u.patienceBarToReduce = fill; u.myWallet = wallet; u.myCreditCard = card; u.myMobile = phone;
                    u.myBasket = basket; u.customerPatience = 30; u.speedToMoveCustomer = 8; u.maxOrderCount = 3;
                    // The customer walks from x -12 and stops at (-5, 1.5); the tutorial's focus
                    // positions are built from this stop.
                    u.startingPosition = new Vector3(-12, 1.75f, 0); u.stoppingPosition = new Vector3(-5, 1.5f, 0);
                    // The order bubble script is added here, on the OrderPopUp child, and pointed
                    // at the calculator.
                    u.my_orderPopUp = Add<OrderPopUp>(order, o => { o.maxItemsCanOrder = 4; o.itemsOffset = 0.6f; o.calculatorManagger = calculator; });
                    u.gp_Manager = gp; u.expressionsManager = expressions; u.t_Manager = tm;
                });
                gp.customersList.Add(c);
                // Both customers join customersList, but only Customer1's scripts become the
                // manager's direct customer, wallet, card and phone references.
                if (n == 1) { gp.customerScript = customer; gp.wallet = walletScript; gp.creditCard = creditCard; gp.mobile = mobile; }
            }

            GameObject canvas = Canvas();
            var ui = Add<UIManager>(UI("UIManager", canvas), u =>
            {
                // Every HUD count label starts at 0.
                u.gp_Manager = gp; u.coinsCountText = Label("Coins", canvas, "0", true); u.shineOnCoins = UI("CoinsShine", canvas, 0, 0, false);
                u.coinsParticles = Add<ParticleSystem>(UI("HUDCoinsParticles", canvas)); u.basketsCountText = Label("Baskets", canvas, "0", true);
                u.customersCountText = Label("Customers", canvas, "0", true); u.candiesCountText = Label("Candies", canvas, "0", true);
                u.robotsCountText = Label("Robots", canvas, "0", true);
            });
            gp.uiManager = ui;
            // LevelPopUps takes the UIManager because its level coin text is the HUD's
            // coinsCountText.
            var lp = LevelPopUps(canvas, gp, ui);
            gp.levelPopUpsManager = lp;
            gp.levelCompleteText = lp.levelCompleteText;
            Btn("RobotButton", canvas, gp.RobotAutoServe);
            // The candy button adds 5 to patience; the candy offered in the patience pop-up adds
            // 20.
            Btn("CandyButton", canvas, () => gp.UpdateCustomerPatience(5f));
            Btn("ResetPrefs", canvas, gp.ResetAllPrefs);
            // The button is made with an empty action because the HintButton script that handles
            // it is only added on the next line; ToggleHint is then attached as a listener.
            GameObject hintButton = Btn("HintButton", canvas, () => { }).gameObject;
            var hints = Add<HintButton>(hintButton, h => { h.gp_Manager = gp; h.hintOFFSprite_GO = new[] { Picture("HintOff", hintButton, "HintOff", false).gameObject }; });
            hintButton.GetComponent<Button>().onClick.AddListener(hints.ToggleHint);

            GameObject pauseRoot = UI("PausePanelRoot", canvas);
            var pause = Add<Pause>(pauseRoot, p => { p.myParent = pauseRoot; p.selectionSceneIndex = 1; });
            // The pause panel starts inactive, with its box at scale zero.
            pause.pausePopupParent = UI("PausePanel", pauseRoot, 0, 0, false);
            pause.transBG = Picture("PausePanelDim", pause.pausePopupParent, "Transparent").gameObject;
            pause.popup = UI("PausePanelBox", pause.pausePopupParent);
            pause.popup.transform.localScale = Vector3.zero;
            // PanelPause opens this panel; Resume and Home are inside the box.
            Btn("PanelPause", canvas, pause.PauseClicked);
            Btn("PanelResume", pause.popup, pause.ResumeClick);
            Btn("PanelHome", pause.popup, pause.Home);
            ExitPopup(canvas, false);

            // The gear sits at (800, 450) on the canvas, and its home button goes to the scene
            // named Menu.
            GameObject gear = UI("Gear", canvas, 800, 450);
            var gearScript = Add<SettingButtonsScript>(gear);
            gearScript.homeBtn = Btn("GearHome", gear, () => gearScript.HomeButtonClick("Menu")).gameObject;
            gearScript.musicBtn = Btn("GearMusic", gear, gearScript.MusicBtnClick).gameObject;
            gearScript.settingBtn = Btn("GearButton", gear, gearScript.settingBtnClick).gameObject;
            // The music button's Image is stored together with the on and off sprites.
            gearScript.imgMusicBtn = gearScript.musicBtn.GetComponent<Image>();
            gearScript.musicOnSprite = Art("MusicOn");
            gearScript.musicOffSprite = Art("MusicOff");

            // Only in the tutorial, once the whole scene exists, Tutorial is given the Fruits
            // button and the first item on its shelf.
            if (tutorial) Tutorial(tm, gp, categoryManager.categoryButtonsNormal[0], gp.categoryItems[0].tableItemScript[0].gameObject);
        }

        /// <summary>
        /// Builds the level pop-ups on the canvas and returns their manager with its fields filled;
        /// the caller copies levelCompleteText onto the GamePlayManager. Buttons are wired straight
        /// to methods on the pop-up manager or on the GamePlayManager.
        /// </summary>
        static LevelPopUpsManager LevelPopUps(GameObject canvas, GamePlayManager gp, UIManager ui)
        {
            // The level coin text is the HUD coin label itself, not a new label.
            var lp = Add<LevelPopUpsManager>(UI("LevelPopUpsManager", canvas), l => { l.gp_Manager = gp; l.levelCoinsText = ui.coinsCountText; });
            lp.levelStartPopUp = Popup("LevelStartPopUp", canvas);
            GameObject start = Panel(lp.levelStartPopUp);
            lp.levelNumberText = Label("LevelNumber", start);
            lp.levelStartText = Label("LevelGoal", start);
            lp.basketsCountTextAtLevelStart = Label("StartBaskets", start);
            lp.robotsCountTextAtLevelStart = Label("StartRobots", start);
            lp.candiesCountTextAtLevelStart = Label("StartCandies", start);
            Btn("Play", start, gp.StartGamePlay);

            lp.patiencePopUp = Popup("PatiencePopUp", canvas);
            Label("PatienceText", Panel(lp.patiencePopUp), "The customer is out of patience: give a candy?");
            Image timer = Picture("CandyTimer", Panel(lp.patiencePopUp));
            // The candy timer fills over 5 seconds.
            Add<GenericFillAmountTimer>(timer.gameObject, t => { t.imgToFill = timer; t.timeInSeconds = 5; });
            // Giving a candy calls PatienceUpgrade with 20; NoCandy calls NoPatienceUpgrade.
            Btn("GiveCandy", Panel(lp.patiencePopUp), () => lp.PatienceUpgrade(20f));
            Btn("NoCandy", Panel(lp.patiencePopUp), lp.NoPatienceUpgrade);
            lp.candiesRequiredPopUp = Popup("CandiesRequiredPopUp", canvas, false);
            Label("CandiesRequiredText", Panel(lp.candiesRequiredPopUp), "No candies left");
            Close(lp.candiesRequiredPopUp, "CandiesRequiredClose");

            // The result screen is a plain UI object that starts inactive, with its success and
            // fail banners both inactive at y 400.
            lp.levelCompletePopUp = UI("LevelCompletePopUp", canvas, 0, 0, false);
            GameObject result = lp.levelCompletePopUp;
            lp.levelSuccess = UI("SuccessBanner", result, 0, 400, false);
            lp.levelCompleteText = Label("LevelCompleteText", lp.levelSuccess, "Level complete");
            lp.levelFail = UI("FailBanner", result, 0, 400, false);
            lp.levelFailText = Label("LevelFailText", lp.levelFail, "Level failed");
            // Three inactive stars, each with a Stars script.
            lp.stars = Enumerable.Range(1, 3).Select(i => { GameObject s = Picture("Star" + i, result, "Star", false).gameObject; s.AddComponent<Stars>(); return s; }).ToArray();
            // Goal rows are placed by how many targets the level has, 300 apart at y 100. One
            // target sits at x 0, two at ±150, three at -300, 0 and 300, and four at ±150 and
            // ±450.
            lp.target1Position = new Vector3(0, 100, 0);
            lp.target2Positions = new[] { new Vector3(-150, 100, 0), new Vector3(150, 100, 0) };
            lp.target3Positions = new[] { new Vector3(-300, 100, 0), new Vector3(0, 100, 0), new Vector3(300, 100, 0) };
            lp.target4Positions = new[] { new Vector3(-450, 100, 0), new Vector3(-150, 100, 0), new Vector3(150, 100, 0), new Vector3(450, 100, 0) };
            // The rows follow the order of a level's targets flags: customers, coins, likes,
            // orders. counts, ticks and crosses share that index and are unpacked into named
            // fields below.
            string[] goals = { "Customers", "Coins", "Likes", "Orders" };
            var counts = new Text[4];
            var ticks = new GameObject[4];
            var crosses = new GameObject[4];
            // levelTargetsOnLevelCompletePopUp[i] is the row for goals[i]; each row starts
            // inactive with its tick and cross hidden.
            lp.levelTargetsOnLevelCompletePopUp = goals.Select((g, i) =>
            {
                GameObject t = UI(g + "Target", result, 0, 0, false);
                counts[i] = Label(g + "Count", t);
                ticks[i] = Picture(g + "Tick", t, "Tick", false).gameObject;
                crosses[i] = Picture(g + "Cross", t, "Cross", false).gameObject;
                return t;
            }).ToArray();
            lp.customersCountTextAtLevelComplete = counts[0]; lp.coinsCountTextAtLevelComplete = counts[1];
            lp.likesCountTextAtLevelComplete = counts[2]; lp.ordersCountTextAtLevelComplete = counts[3];
            lp.customersTick = ticks[0]; lp.customersCross = crosses[0]; lp.coinsTick = ticks[1]; lp.coinsCross = crosses[1];
            lp.likesTick = ticks[2]; lp.likesCross = crosses[2]; lp.ordersTick = ticks[3]; lp.ordersCross = crosses[3];
            lp.totalCoinsCountTextAtLevelComplete = Label("TotalCoins", result, "0", true);
            lp.shineOnTotalCoins = UI("TotalCoinsShine", result, 0, 0, false);
            lp.coinsParticle = Add<ParticleSystem>(UI("ResultCoinsParticles", result));
            lp.bonusText1 = Label("Bonus1", result, "", true, false);
            lp.bonusText2 = Label("Bonus2", result);
            // Restart, Back and Next sit along y -400, at x -300, 0 and 300.
            Btn("Restart", result, lp.RestartLevelButton, -300, -400);
            Btn("Back", result, lp.BackButton, 0, -400);
            Btn("Next", result, lp.NextLevelButton, 300, -400);

            lp.basketRequiredPopUp = Popup("BasketsRequiredPopUp", canvas);
            lp.basketHaveText = Label("BasketsHave", Panel(lp.basketRequiredPopUp));
            lp.basketRequiredText = Label("BasketsRequired", Panel(lp.basketRequiredPopUp));
            Btn("BasketsRequiredCross", Panel(lp.basketRequiredPopUp), lp.DisableBasketsRequiredPopUp);
            // This pop-up opens the store through gp.EnableStorePopUp, while the StoreButton on
            // the canvas uses lp.EnableStorePopUp.
            Btn("BasketsRequiredStore", Panel(lp.basketRequiredPopUp), gp.EnableStorePopUp);

            (lp.storePopUp, lp.specialOfferPopUp, _) = Store(canvas, gp, lp);
            Btn("StoreButton", canvas, lp.EnableStorePopUp);
            Btn("StoreCross", Panel(lp.storePopUp), lp.StoreCrossButton);
            Btn("SpecialOfferButton", canvas, lp.EnableSpecialOffer);
            Btn("SpecialOfferCross", Panel(lp.specialOfferPopUp), lp.SpecialOfferCrossButton);

            lp.pausePopUp = Popup("PausePopUp", canvas);
            // This pause pop-up, with Resume, Restart and Back, is separate from the Pause panel
            // built in GamePlay.
            Btn("PauseButton", canvas, lp.PauseButton);
            Btn("Resume", Panel(lp.pausePopUp), lp.ResumeButton);
            Btn("PauseRestart", Panel(lp.pausePopUp), lp.RestartLevelButton);
            Btn("PauseBack", Panel(lp.pausePopUp), lp.BackButton);

            lp.settingsPopUp = Popup("SettingsPopUp", canvas);
            Btn("SettingsButton", canvas, lp.SettingsButton);
            // The Sound and SFX buttons each carry an on picture, stored as soundONSprite and
            // musicONSprite.
            lp.soundONSprite = Picture("SoundOn", Btn("Sound", Panel(lp.settingsPopUp), lp.SoundButton).gameObject, "SoundOn").gameObject;
            lp.musicONSprite = Picture("SFXOn", Btn("SFX", Panel(lp.settingsPopUp), lp.MusicSFXButton).gameObject, "SFXOn").gameObject;
            Btn("SettingsCross", Panel(lp.settingsPopUp), lp.SettingCrossButton);
            return lp;
        }

        /// <summary>
        /// Wires the TutorialManager to the first category button and its table item, and builds
        /// the focus circle and tip pop-ups. The button and item focus positions are read from
        /// their transforms here, so the scene must already be built; later moves of those objects
        /// are not followed.
        /// </summary>
        static void Tutorial(TutorialManager tm, GamePlayManager gp, GameObject categoryButton, GameObject tableItem)
        {
            tm.categoryButton = categoryButton;
            tm.tableItem = tableItem;
            // The focus parent starts inactive. The circle at order 30 and the tips at 31 sit
            // above the hand hint at 20.
            tm.focusCircleParent = Obj("Focus", null, 0, 0, false);
            tm.focusCircle = Obj("FocusCircle", tm.focusCircleParent);
            Look(tm.focusCircle, "FocusCircle", 2, 2, 30);
            // These equal the customer's stopping point (-5, 1.5) plus the local offsets of its
            // face (0, 1) and its order bubble (2.2, 1.8).
            tm.focusPositionOnCustomerFace = new Vector3(-5, 2.5f, 0);
            tm.focusPositionOnCustomerOrder = new Vector3(-2.8f, 3.3f, 0);
            tm.focusPositionOnCategoryButton = categoryButton.transform.position;
            tm.focusPositionOnTableItem = tableItem.transform.position;
            tm.focusScaleOnCustomerFace = Vector3.one * 1.2f;
            tm.focusScaleOnCustomerOrder = new Vector3(1.6f, 1, 1);
            tm.focusScaleOnCategoryButton = new Vector3(0.8f, 0.5f, 1);
            tm.focusScaleOnTableItem = Vector3.one * 0.7f;
            // Makes an inactive tip with its text and a 3 by 1 backing at order 31. When next is
            // given, a Next button at (1.2, -0.4) calls that function by name on the
            // TutorialManager's object, and it is told which pop-up it belongs to.
            GameObject Tip(string name, float x, float y, string text, string next)
            {
                GameObject tip = Say(name, null, x, y, text, false);
                Look(tip, name, 3, 1, 31);
                if (next != null)
                    Add<TutorialPopUpButton>(Touch(name + "Next", tip, 1.2f, -0.4f), b => { b.gameObjectForNextFunction = tm.gameObject; b.functionToCall = next; b.thisPopUp = tip; });
                return tip;
            }
            // Only the face and order tips get Next buttons, which move on to the order focus and
            // then to the category button; the category, item and change tips get none here.
            tm.customerFacePopUp = Tip("FaceTip", -2.5f, 3.2f, "This is your customer: keep them happy before their patience runs out.", "EnableFocusOnCustomerOrder");
            tm.customerOrderpopUp = Tip("OrderTip", -1, 2.5f, "These are the items they want.", "EnableCategoryButton");
            tm.categoryButtonPopUp = Tip("CategoryTip", 2.5f, 3.2f, "Open the shelf of the item.", null);
            tm.tableItemPopUp = Tip("ItemTip", 2.5f, 1, "Put the item on the weighing machine.", null);
            tm.remainingAmountPopUp = Tip("RemainingAmountTip", 1.5f, -2.5f, "Give back the change shown on the calculator.", null);
        }
    }
}
