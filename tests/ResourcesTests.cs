/*
 * Tests resource loading, pooling and the update manifest against the engine host. ResMgr serves
 * names from a res list in Resources or from asset bundles that a ver list places under
 * StreamingAssets, caches each result, caps how many loads run at once and drops assets level by
 * level as its asset stack is popped. SimplePool fills over frames, keeps a spare and recycles
 * instances through IPool callbacks. Md5Map entries round-trip through a saved file and are
 * reduced and merged against a local map. UseLists moves EngineHost.ResourcesRoot, and Dispose
 * puts it back after each test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using AssetBundlePackage;
using ResUpdate;
using SeldeNex;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace Tests
{
    /// <summary>ResMgr's loads and asset stack, the pools, the update manifest.</summary>
    public class ResourcesTests : EngineTest, IDisposable
    {
        /// <summary>
        /// xUnit builds and disposes one instance per test, so the root captured here is restored
        /// after every test and a list folder from UseLists never leaks into the next test.
        /// </summary>
        readonly string resourcesRoot = EngineHost.ResourcesRoot;
        public void Dispose() => EngineHost.ResourcesRoot = resourcesRoot;

        // GameMgr.StartGame adds ResMgr; these tests add it directly.
        static ResMgr AddResMgr() => new GameObject("GameMgr").AddComponent<ResMgr>();

        // Own res and ver lists (and blank asset files) in a Resources folder under DataRoot, StreamingAssets beside it.
        static void UseLists(string res, string ver, params string[] files)
        {
            var root = Path.Combine(EngineHost.DataRoot, "lists");
            // Clears files from an earlier call so only this call's lists and assets exist.
            if (Directory.Exists(root)) Directory.Delete(root, true);
            EngineHost.ResourcesRoot = Path.Combine(root, "Resources");
            // Each named file is written empty and then res.txt and ver.txt with the given text;
            // paths are relative to the lists folder, so "Resources/..." lands under the new
            // ResourcesRoot and "StreamingAssets/..." beside it.
            foreach (var (file, text) in files.Select(f => (f, "")).Append(("Resources/res.txt", res)).Append(("Resources/ver.txt", ver)))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(root, file)));
                File.WriteAllText(Path.Combine(root, file), text);
            }
        }

        [Fact]
        public void LoadsFromTheResListSyncAndAsyncAndCallsBackNullForUnknownNames()
        {
            var res = AddResMgr();
            var got = new List<Object>();
            res.Load("JumpArriveCenter", got.Add);
            res.Load("BelteLio_TipUI_pay", got.Add, isAsync: false);
            res.Load("JumpArriveCenter", o => got.Add(o));
            Frames(3);
            // After three frames both callbacks for the same name have fired before the load
            // flagged isAsync false, in that order.
            Assert.Equal(new[] { "JumpArriveCenter", "JumpArriveCenter", "BelteLio_TipUI_pay" }, got.Select(o => o.name));
            Assert.IsType<GameObject>(got[0]);
            Assert.Same(got[0], res.GetPreLoadAsset("JumpArriveCenter"));
            // Checked without a frame between: a name already cached calls back at once with the
            // cached object.
            res.Load("BelteLio_TipUI_pay", got.Add);
            Assert.Same(got[2], got[3]);

            bool called = false;
            // An unlisted name calls back with null straight away and logs an error naming it.
            res.Load("Nowhere", o => called = o == null);
            Assert.True(called);
            Assert.Contains(Errors(), l => l.Contains("Nowhere"));
            Assert.Null(res.GetPreLoadAsset("Nowhere"));
        }

        [Fact]
        public void LoadsAtMostTheProcessorCountAtOnce()
        {
            var names = Enumerable.Range(0, 9).Select(i => "P" + i).ToArray();
            // Nine res entries of the form "P0=", each with a blank prefab file.
            UseLists(string.Join("\n", names.Select(n => n + "=")), "", names.Select(n => "Resources/" + n + ".prefab").ToArray());
            var res = AddResMgr();
            var got = new List<Object>();
            foreach (var n in names) res.Load(n, got.Add, isAsync: false);
            Frames(2);
            // Nine requests exceed the cap, so after two frames exactly the clamped processor
            // count has finished, e.g. 4 on four cores and 8 on sixteen.
            Assert.Equal(Math.Clamp(SystemInfo.processorCount, 1, 8), got.Count);
            Frames(9);
            Assert.Equal(names, got.Select(o => o.name));
        }

        [Fact]
        public void LoadsFromTheBundleNamedInTheVerList()
        {
            // Each ver line reads name|folder|bundle; "gone" has no folder on disk, so Lost cannot
            // load.
            UseLists("", "Hero|Heroes/|heroes\nCoin|Heroes/|heroes\nLost|Heroes/|gone\n",
                "StreamingAssets/android/heroes/Heroes/Hero.prefab", "StreamingAssets/android/heroes/Heroes/Coin.png");
            var res = AddResMgr();
            // Lost starts non-null so the wait below can tell when its callback has set it to
            // null.
            Object hero = null, hero2 = null, coin = null, lost = res;
            res.Load("Hero", o => hero = o);
            res.Load("Coin", o => coin = o, isAsync: false);
            res.Load("Lost", o => lost = o, isAsync: false);
            Frames();
            // A second request for Hero, made while the first may still be loading, gets the same
            // object.
            res.Load("Hero", o => hero2 = o);
            // Waits in real time, at most 200 rounds of 5 ms, for Hero to arrive and Lost's
            // callback to run.
            for (int i = 0; i < 200 && (hero == null || lost != null); i++) { Thread.Sleep(5); Frames(); }
            Assert.IsType<GameObject>(hero);
            Assert.Equal("Hero", hero.name);
            Assert.Same(hero, hero2);
            Assert.IsType<Sprite>(coin);
            Assert.Same(coin, res.GetPreLoadAsset("Coin"));
            Assert.Null(lost);
            Assert.Contains(Errors(), l => l.Contains("gone"));
        }

        [Fact]
        public void PoppingALevelUnloadsWhatNoLevelHoldsUnlessKeptInMemory()
        {
            var res = AddResMgr();
            res.Load("JumpArriveCenter");
            Frames(2);
            res.PushAssetStack();
            res.Load("BelteLio_TipUI_pay");
            Frames(2);
            // Popping unloads what was loaded after the push but keeps what the level below holds.
            res.PopAssetStack();
            Assert.NotNull(res.GetPreLoadAsset("JumpArriveCenter"));
            Assert.Null(res.GetPreLoadAsset("BelteLio_TipUI_pay"));

            res.PushAssetStack();
            res.Load("BelteLio_TipUI_pay", isKeepInMemory: true);
            Frames(2);
            // Kept in memory, the asset survives both pops while the base level's asset goes; only
            // DeleteAsset drops it.
            res.PopAssetStack();
            res.PopAssetStack();
            Assert.Null(res.GetPreLoadAsset("JumpArriveCenter"));
            Assert.NotNull(res.GetPreLoadAsset("BelteLio_TipUI_pay"));
            res.DeleteAsset("BelteLio_TipUI_pay");
            Assert.Null(res.GetPreLoadAsset("BelteLio_TipUI_pay"));
        }

        class Owner : MonoBehaviour { }

        /// <summary>
        /// Records OnUse and OnDelete so the test can see when the pool hands an instance out and
        /// takes it back.
        /// </summary>
        class Piece : MonoBehaviour, IPool
        {
            public bool used;
            public void OnCreate(SimplePool poolMgr, PrefabPool pool) { }
            public void OnUse() { used = true; gameObject.SetActive(true); }
            public void OnDelete() => used = false;
        }

        [Fact]
        public void PoolFillsOverFramesAndKeepsItsReserve()
        {
            var parent = new GameObject("Pool").transform;
            var pool = new SimplePool(parent.gameObject.AddComponent<Owner>(), parent);
            bool filled = false;
            // With these arguments the pool has one instance after the first frame, and three plus
            // the finished callback half a second later.
            pool.CreatePool(EngineHost.CreatePrefab("Piece").AddComponent<Piece>(), () => filled = true, 3, 1, 0.1f);
            Frames();
            Assert.Equal(1, parent.childCount);
            Run(0.5f);
            Assert.True(filled);
            Assert.Equal(3, parent.childCount);

            var a = pool.GetGo<Piece>();
            pool.GetGo<Piece>();
            Assert.Equal(3, parent.childCount);
            // Taking the third of three free instances makes the pool add a fourth, keeping a
            // spare.
            var c = pool.GetGo<Piece>();
            Assert.Equal(4, parent.childCount);
            Assert.True(a.used && c.used && c.gameObject.activeSelf);
            pool.ReturnGo(a);
            Assert.False(a.used || a.gameObject.activeSelf);
            // The next take is not the instance just returned, and the spare covers it, so the
            // count stays 4.
            Assert.NotSame(a, pool.GetGo<Piece>());
            Assert.Equal(4, parent.childCount);

            pool.DestroyPool<Piece>();
            Frames();
            Assert.True(parent == null);
            Assert.Null(pool.GetGo<Piece>());
        }

        [Fact]
        public void ManifestSavedAndParsedBackCombinesAndRejects()
        {
            var dir = Path.Combine(Application.persistentDataPath, "res", Utility.GetPlatformName());
            ResUpdateUtils.CreateDirectory(dir);
            var file = Path.Combine(dir, Define.AbAssetMd5FileName);
            File.WriteAllText(file, "abc");
            var local = new Md5Map();
            // heroes gets the digest of the three bytes just written and is flagged true; the
            // assertion below checks that digest.
            local.Insert("heroes", Utility.Md5file(file), 3, true);
            local.Insert("ui", "u1", 5, false);
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", local.Find("heroes").md5);

            var remote = new Md5Map();
            remote.SetPlatform(Utility.GetPlatformName());
            remote.Insert("heroes", "h2", 4, false);
            // A second insert under the same name replaces the first, so heroes ends as h3.
            remote.Insert("heroes", "h3", 4, false);
            remote.Insert("ui", "u1", 5, false);
            remote.Insert("sound", "s1", 7, false);
            remote.Save(file);

            var got = Md5Map.Parse(File.ReadAllBytes(file));
            Assert.True(got.IsSamePlatform("android"));
            // Reject drops entries whose digest matches the local map (ui:u1), leaving heroes,
            // which changed, and sound, which is new.
            got.Reject(local);
            Assert.Equal(new[] { "heroes:h3", "sound:s1" }, got.GetAllFiles().Select(u => u.fileName + ":" + u.md5));
            // Combine takes the remote digests, keeps local order and appends new names, while
            // heroes keeps its true flag from the local entry.
            local.Combine(Md5Map.Parse(file));
            Assert.Equal(new[] { "heroes:h3", "ui:u1", "sound:s1" }, local.GetAllFiles().Select(u => u.fileName + ":" + u.md5));
            Assert.True(local.Find("heroes").needPreLoad);
            local.Remove("ui");
            Assert.Null(local.Find("ui"));
        }

        [Fact]
        public void ManifestBinderRefusesOtherTypes()
        {
            var file = Path.Combine(Application.persistentDataPath, "foreign.dat");
            using (var fs = File.Create(file)) new BinaryFormatter().Serialize(fs, new List<string> { "x" });
            // The path overload logs "Unexpected type" and returns null for a file holding another
            // serialized type, where the stream overload throws.
            Assert.Null(Md5Map.Parse(file));
            Assert.Contains(Errors(), l => l.Contains("Unexpected type"));
            Assert.Throws<SerializationException>(() => Md5Map.Parse(new MemoryStream(File.ReadAllBytes(file))));
        }
    }
}
