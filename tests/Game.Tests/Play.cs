using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using GameHost;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// One fresh run of the game through the host, as a player types it; fails the test on any
    /// error that the run logs. The game's static fields start as in a new process.
    /// </summary>
    public sealed class Play : IDisposable
    {
        static readonly List<(FieldInfo field, object value)> statics = typeof(GamePlayManager).Assembly.GetTypes()
            .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            .Where(f => !f.IsLiteral && !f.IsInitOnly).Select(f => (f, f.GetValue(null))).ToList();

        public readonly StringWriter Out = new StringWriter();
        public readonly Shell Shell;

        /// <summary>An empty world with no scene, for scripts that no screen holds.</summary>
        public static StringWriter Bare()
        {
            foreach (var (field, value) in statics) field.SetValue(null, value);
            Engine.Reset();
            PlayerPrefs.UseFile(null);
            var log = new StringWriter();
            Engine.Output = log;
            return log;
        }

        public Play(bool pastSplash = true, string prefsFile = null, int seed = 1)
        {
            foreach (var (field, value) in statics) field.SetValue(null, value);
            UnityEngine.Random.InitState(seed);
            Shell = new Shell(Out, prefsFile);
            if (pastSplash) Do("wait 5.1");
        }

        public string Do(params string[] commands)
        {
            int start = Out.GetStringBuilder().Length;
            foreach (string c in commands) Shell.Execute(c);
            return Out.ToString().Substring(start);
        }

        public static GameObject Get(string name) => Shell.Find(name, false) ?? throw new InvalidOperationException("no " + name);
        public static T Get<T>(string name) => Get(name).GetComponent<T>();
        public static T One<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();
        public static GamePlayManager Gp => One<GamePlayManager>();
        /// <summary>A new object with the script on it, as a scene would hold it.</summary>
        public static T Attach<T>(string name = "Test") where T : Component => new GameObject(name).AddComponent<T>();
        public static bool Active(string name) => Shell.Find(name) != null;

        public void Level(int n) => Do("press Level" + n, "wait 1", "press Play", "wait 2");

        public static readonly Dictionary<string, float> Prices = new Dictionary<string, float>
        {
            ["Apple"] = 2.5f, ["Banana"] = 3, ["Orange"] = 4, ["Milk"] = 5, ["Cheese"] = 7.5f, ["Butter"] = 6, ["Bread"] = 3.5f, ["Cake"] = 8, ["Cookie"] = 2
        };
        static readonly string[] shelves = { "Fruits", "Dairy", "Bakery" };

        public static List<string> Order() => Gp.customerScript.my_orderPopUp.itemsToBuy.Select(g => g.name).ToList();

        public static string ShelfOf(string item) => shelves.First(s => Engine.Tree(Get("Shelf" + s)).Any(g => g.name == item));

        public void Key(string prefix, string digits)
        {
            foreach (char c in digits) Do("click " + prefix + (c == '.' ? "Dot" : c.ToString()), "wait 0.1");
        }

        /// <summary>Puts one ordered item on the machine, keys its price, adds it and taps it into the basket.</summary>
        public void ServeItem(string item)
        {
            Do("click Category" + ShelfOf(item), "wait 0.2", "click " + item, "wait 0.5");
            Key("Calc", Prices[item].ToString(System.Globalization.CultureInfo.InvariantCulture));
            Do("click CalcAdd", "wait 0.1", "click ItemOnMachine", "wait 1.1");
        }

        /// <summary>Serves the whole order and totals it; the customer then shows how they pay.</summary>
        public void ServeAndTotal()
        {
            foreach (string item in Order()) ServeItem(item);
            Do("click CalcTotal", "wait 0.6");
        }

        /// <summary>Takes every note from the wallet, then hands back the change, largest note first.</summary>
        public void PayCash()
        {
            TakeNotes();
            GiveChange();
        }

        public void TakeNotes()
        {
            foreach (Transform note in Gp.wallet.transform)
                if (note.GetComponent<CurrencyNoteInWallet>() != null) Do("click " + note.name, "wait 0.5");
        }

        public void GiveChange()
        {
            Customer c = Gp.customerScript;
            while (c && c.myOrderRemainingDueAmount > 0.05f)
            {
                float due = c.myOrderRemainingDueAmount;
                Do("click Change" + (due >= 5 ? "5" : due >= 1 ? "1" : "0.5"), "wait 0.2");
            }
            Do("wait 0.5");
        }

        public void Dispose() => Assert.True(Engine.Errors.Count == 0, string.Join("\n", Engine.Errors));
    }
}
