/*
 * Checks the start-up path: the loading screen and begin window, the scene manager with an unknown
 * id, the version check against a local HTTP server, and the choice of bundle loader. Serve starts
 * an HttpListener on a free local port that answers requests in order. It also writes
 * ServerConfig.json and VersionConfig.json into a temporary folder. Making that folder the
 * DataPath lets ServerConfig.Init and VersionManager.Init read those files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using ClientCore;
using Loxodon.Framework.Bundles;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class LoadingTests
    {
        [Fact]
        public void LoadingScreenLoadsTheHallAndPlayOpensTheMainPanel()
        {
            GameHost.Reset();
            GameHost.Launch(1);
            Host.Wait(2.1f);
            var begin = (UIBeginGame)UIManager.instance.GetWindow("BeginGame");
            // The fill is sampled at 2.1 s and again 1 s later; a larger value shows the progress
            // bar advancing.
            float fill = begin.imageProgress.fillAmount;
            Host.Wait(1f);
            Assert.True(begin.imageProgress.fillAmount > fill);
            Host.Wait(2f);
            // By about 5.1 s the loading is done: the begin animator is in state 1, MainScene is
            // active and the main music is playing.
            Assert.Equal(1, begin.animator.GetInteger("state"));
            Assert.Equal("MainScene", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
            Assert.Equal("bgm_main", SoundManager.instance.music.clip.name);

            GameRecord.User.GuideId = 0;
            begin.ClickPlay();
            Host.Frames(2);
            // Two frames after ClickPlay, the begin window is gone and the main panel is visible.
            Assert.Null(UIManager.instance.GetWindow("BeginGame"));
            Assert.True(UIManager.instance.GetWindow("MainPanel").visible);
        }

        [Fact]
        public void UnknownSceneIdIsLoggedAndNothingLoads()
        {
            GameHost.Reset();
            GameHost.Launch(1);
            var errors = new List<string>();
            // The handler keeps only Error entries, so the check below looks only at logged
            // errors.
            Application.logMessageReceived += (text, trace, type) => { if (type == LogType.Error) errors.Add(text); };
            bool done = false;
            var scenes = Loxodon.Framework.Contexts.Context.GetApplicationContext().GetService<GameSceneManager>();
            // Both callbacks set the same flag, so done staying false shows neither was called for
            // id 99.
            scenes.LoadScene(99, p => done = true, () => done = true);
            // Update is called by hand alongside each frame, for 120 rounds.
            for (int i = 0; i < 120; i++) { scenes.Update(); Host.Frame(); }
            Assert.False(done);
            Assert.Contains(errors, e => e.Contains("table id is[99]"));
        }

        /// <summary>Serves each answer in turn on a free local port; the game's settings point at it.</summary>
        static string Serve(params string[] answers)
        {
            // Binding port 0 makes the system pick a free port. The listener is stopped so that
            // HttpListener can take that port next.
            var socket = new TcpListener(IPAddress.Loopback, 0);
            socket.Start();
            int port = ((IPEndPoint)socket.LocalEndpoint).Port;
            socket.Stop();
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            // GetContext blocks until a request comes, so the answers are served on a background
            // thread, one per request, in order.
            new Thread(() =>
            {
                foreach (string answer in answers)
                {
                    HttpListenerContext c = listener.GetContext();
                    byte[] body = Encoding.UTF8.GetBytes(answer);
                    c.Response.OutputStream.Write(body, 0, body.Length);
                    c.Response.Close();
                }
                listener.Stop();
            }) { IsBackground = true }.Start();
            string assets = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(assets, "Resources"));
            // The release URL points at the local server. The local VersionCode is 3, which is
            // what the server's answers are compared with.
            File.WriteAllText(Path.Combine(assets, "Resources", "ServerConfig.json"), "{\"ReleaseUrl\":\"http://127.0.0.1:" + port + "/\",\"DevelopUrl\":\"\"}");
            File.WriteAllText(Path.Combine(assets, "Resources", "VersionConfig.json"), "{\"VersionCode\":3,\"ResourceUrl\":\"\",\"ResourceVersion\":\"1\"}");
            return assets;
        }

        [Fact]
        public void CheckVersionComparesTheServersVersionCode()
        {
            GameHost.Reset();
            // The answers are 4, 3 and an empty body. 4 is above the local 3, so it reads as
            // newer. 3 is equal, so it is not newer. The empty body is also not newer. That gives
            // true, false, false.
            Host.DataPath = Serve("{\"VersionCode\":4}", "{\"VersionCode\":3}", "");
            ServerConfig.instance.Init();
            VersionManager.instance.Init();
            var answers = new List<bool>();
            for (int i = 0; i < 3; i++)
            {
                bool? isNew = null;
                VersionManager.instance.CheckVersion((newer, force) => isNew = newer);
                // The answer comes back from another thread. The loop polls up to 500 frames with
                // a 5 ms sleep each; if no answer arrives, isNew.Value throws.
                for (int f = 0; f < 500 && isNew == null; f++) { Thread.Sleep(5); Host.Frame(); }
                answers.Add(isNew.Value);
            }
            Assert.Equal(new[] { true, false, false }, answers);
        }

        [Fact]
        public void CheckVersionWithoutNetworkAnswersAtOnce()
        {
            GameHost.Reset();
            // With no network, the callback runs inside CheckVersion with false, before the call
            // returns.
            Host.Reachability = NetworkReachability.NotReachable;
            bool? isNew = null;
            VersionManager.instance.CheckVersion((newer, force) => isNew = newer);
            Assert.False(isNew);
        }

        [Fact]
        public void LoaderBuilderPicksTheBundlesSourceAndDecryptor()
        {
            GameHost.Reset();
            var decryptor = new RijndaelCryptograph(128, new byte[16], new byte[16]);
            var builder = new CustomBundleLoaderBuilder(new Uri(BundleUtil.GetReadOnlyDirectory()), true, decryptor);
            Directory.CreateDirectory(BundleUtil.GetStorableDirectory());
            // An empty file in the storable folder is enough for the "stored" bundle to be found
            // there.
            File.WriteAllText(BundleUtil.GetStorableDirectory() + "stored.bundle", "");
            var stored = new BundleInfo("stored", "stored.bundle");
            var shipped = new BundleInfo("shipped", "manifest.dat");
            var locked = new BundleInfo("locked", "manifest.dat") { IsEncrypted = true, Encoding = decryptor.AlgorithmName };
            var unknown = new BundleInfo("unknown", "manifest.dat") { IsEncrypted = true, Encoding = "XOR" };

            // The checks expect the stored bundle to load from the storable folder and the shipped
            // one from the read-only folder, both through WWWBundleLoader. The bundle encrypted
            // with the decryptor's algorithm gets a CryptographBundleLoader. An unknown encoding
            // throws NotSupportedException.
            BundleLoader a = builder.Create(null, stored), b = builder.Create(null, shipped), c = builder.Create(null, locked);
            Assert.IsType<WWWBundleLoader>(a);
            Assert.StartsWith(BundleUtil.GetStorableDirectory(), a.Uri.LocalPath);
            Assert.IsType<WWWBundleLoader>(b);
            Assert.StartsWith(BundleUtil.GetReadOnlyDirectory(), b.Uri.LocalPath);
            Assert.IsType<CryptographBundleLoader>(c);
            Assert.Throws<NotSupportedException>(() => builder.Create(null, unknown));

            // A cached encrypted bundle still goes through the decryptor.
            Directory.CreateDirectory(BundleUtil.GetCacheDirectory());
            // With manifest.dat now in the cache folder, the checks expect the same loader types
            // as before.
            File.WriteAllText(BundleUtil.GetCacheDirectory() + "manifest.dat", "");
            Assert.IsType<WWWBundleLoader>(builder.Create(null, shipped));
            Assert.IsType<CryptographBundleLoader>(builder.Create(null, locked));
        }
    }
}
