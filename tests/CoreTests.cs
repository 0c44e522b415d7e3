/*
 * Exercises the shared core classes directly, without booting the program. It covers
 * EventDispatcher's typed listeners, CoinSystem's unlock prices against the coins held in
 * PlayerPrefs, a task scheduled through a MonoBehaviour and run by TimerManager, and ScreenFader's
 * scene change. Each test builds only the objects it needs and steps the engine by hand.
 */
using System;
using System.Collections.Generic;
using GameCore;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
    /// <summary>The hall's own core classes: event dispatch, prices, timers, scene changes.</summary>
    public class CoreTests : EngineTest
    {
        [Fact]
        public void DispatchCallsEveryListenerOfTheSignatureAndRefusesOthers()
        {
            var got = new List<string>();
            Action<string> first = s => got.Add("a" + s);
            EventDispatcher.AddListener(EMessageType.ShowDialog, first);
            EventDispatcher.AddListener<string>(EMessageType.ShowDialog, s => got.Add("b" + s));
            // A listener whose parameter type differs from those already added for the message is
            // refused, and an error naming the message is logged; it is never called below.
            EventDispatcher.AddListener<int>(EMessageType.ShowDialog, i => got.Add("int"));
            Assert.Contains(Errors(), l => l.Contains("ShowDialog"));

            EventDispatcher.TriggerEvent(EMessageType.ShowDialog, "x");
            Assert.Equal(new[] { "ax", "bx" }, got);

            int errors = Errors().Length;
            // Triggering with an int when the listeners take a string calls none of them and logs
            // exactly one error.
            EventDispatcher.TriggerEvent(EMessageType.ShowDialog, 5);
            Assert.Equal(2, got.Count);
            Assert.Equal(errors + 1, Errors().Length);

            EventDispatcher.RemoveListener(EMessageType.ShowDialog, first);
            EventDispatcher.TriggerEvent(EMessageType.ShowDialog, "y");
            Assert.Equal("by", got[2]);
            // A message with no listeners changes nothing and the test goes on.
            EventDispatcher.TriggerEvent(EMessageType.CloseTip);
            Assert.Equal(3, got.Count);
        }

        [Fact]
        public void UnlockTakesThePriceOfTheConfigAndOnlyWhenTheCoinsReach()
        {
            PlayerPrefs.SetInt("Coin", 250);
            var coins = new GameObject("Coins").AddComponent<CoinSystem>();
            // One frame lets CoinSystem start up and load the coins and its unlock table.
            Frames();
            Assert.False(CoinSystem.dicUnLockedGame[EGameId.Snake]);
            // 250 coins are below Snake's price, so UnLocked leaves Snake locked and the coins
            // unchanged.
            Assert.False(coins.CheckCoin(EGameId.Snake));
            coins.UnLocked(EGameId.Snake);
            Assert.False(CoinSystem.dicUnLockedGame[EGameId.Snake]);
            Assert.Equal(250, PlayerPrefs.GetInt("Coin"));

            Assert.True(coins.CheckCoin(EGameId.PuzzleBall));
            // PuzzleBall's price is taken: 250 - 200 = 50 coins remain, and GameId records the
            // game just unlocked.
            coins.UnLocked(EGameId.PuzzleBall);
            Assert.True(CoinSystem.dicUnLockedGame[EGameId.PuzzleBall]);
            Assert.Equal(50, PlayerPrefs.GetInt("Coin"));
            Assert.Equal((int)EGameId.PuzzleBall, PlayerPrefs.GetInt("GameId"));
        }

        [Fact]
        public void ScheduledTaskRunsOnceAfterItsDelay()
        {
            var owner = new GameObject("Owner").AddComponent<SceneMgr>();
            int runs = 0;
            owner.Schedule(0.5f, () => runs++);
            // Thirty steps of 0.1 s reach 3 s of game time, and TimerManager.Update is called
            // after each step. Before 0.5 s the task must not have run, and after that it runs
            // only once.
            for (int i = 0; i < 30; i++)
            {
                EngineHost.Step(0.1f);
                TimerManager.Instance.Update();
                if (Time.time < 0.5f) Assert.Equal(0, runs);
            }
            Assert.Equal(1, runs);
        }

        [Fact]
        public void ScreenFaderLoadsTheSceneByName()
        {
            EngineHost.RegisterScene("Tower", () => new GameObject("TowerRoot"));
            var kept = new GameObject("Kept");
            // Kept is marked DontDestroyOnLoad and outlives the load, while Old is destroyed with
            // the outgoing scene.
            UnityEngine.Object.DontDestroyOnLoad(kept);
            new GameObject("Old");
            ScreenFader.instance.GotoScene(E_SceneType.Tower);
            Run(1f);
            Assert.Equal("Tower", SceneManager.GetActiveScene().name);
            Assert.NotNull(GameObject.Find("TowerRoot"));
            Assert.Null(GameObject.Find("Old"));
            Assert.NotNull(GameObject.Find("Kept"));
        }
    }
}
