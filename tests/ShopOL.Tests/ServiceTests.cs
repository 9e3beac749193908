/*
 * These tests cover analytics startup and events, HTTP requests with reply decoding, and the
 * original-package check. Each test reads its results back from the log text in Output. The
 * analytics tests reset a private static start flag by reflection and boot again, so that start-up
 * runs once more. The request test serves one reply from a loopback HttpListener while frames are
 * pumped until a callback or a receive log shows up.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

namespace ShopOL.Tests
{
    public class ServiceTests : GameTest
    {
        private int Count(string text)
        {
            // Splitting on the text yields one more piece than there are matches. For example, "a
            // X b X" split on "X" gives 3 pieces, so the count is 2.
            return Output.ToString().Split(text).Length - 1;
        }

        // Boots anew with the analytics not yet started in this process.
        private void BootUnstarted()
        {
            typeof(StartTalkingData).GetField("IsStartTalking", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
            // The log is cleared before booting so that counts only see the new start.
            Output.GetStringBuilder().Clear();
            Boot();
        }

        [Fact]
        public void AnalyticsStartOnceWithTheChannelAndAccountButNeverInAWhiteBag()
        {
            // With the white bag set during boot, analytics never start. Clearing the flag
            // afterwards and finishing a mission still logs nothing from TalkingData.
            GameDataManager.IsWhiteBag = true;
            BootUnstarted();
            GameDataManager.IsWhiteBag = false;
            Send("Window_Start", "Btn_Start");
            Window_Result.Succ();
            Assert.DoesNotContain("TalkingData", Output.ToString());

            GameDataManager.m_Platform = GamePlatform.P3839;
            BootUnstarted();
            // Calling Init again after a boot still leaves exactly one OnStart line, carrying the
            // 3839 channel of this platform.
            StartTalkingData.Instance.Init();
            Assert.Equal(1, Count("TalkingData OnStart YOUR_TALKINGDATA_APP_ID 3839\n"));
            Assert.Contains("TalkingData SetGameServer " + TalkingDataGA.GetDeviceId() + " 1.0.0", Output.ToString());
        }

        [Fact]
        public void WithoutNetworkTheAnalyticsStartAsSoonAsItIsThere()
        {
            // A boot without network logs no start. Once the network is reachable, 3.1 seconds of
            // game time bring exactly one start, and a further 3.1 seconds add none.
            Application.internetReachability = NetworkReachability.NotReachable;
            BootUnstarted();
            Assert.DoesNotContain("OnStart", Output.ToString());

            Application.internetReachability = NetworkReachability.ReachableViaCarrierDataNetwork;
            Engine.RunFor(3.1f);
            Assert.Equal(1, Count("TalkingData OnStart"));
            Engine.RunFor(3.1f);
            Assert.Equal(1, Count("TalkingData OnStart"));
        }

        [Fact]
        public void AnalyticsEventsAreReported()
        {
            // Starting Mission2 first puts its number 2 into the failure event and the ad purchase
            // name. Across these calls, three OnReward lines must appear.
            GameManager.Instance.StartMission(MissionName.Mission2);
            StartTalkingData.TalkingDataFailed();
            StartTalkingData.TalkingDataWatchAd("看广告_");
            StartTalkingData.TalkingDataWatchAd(3);
            StartTalkingData.TalkingDataUnlockMission(5);
            StartTalkingData.Instance.SetLevel(4);

            string output = Output.ToString();
            Assert.Contains("TalkingData Mission OnFailed 关卡2 关卡失败", output);
            Assert.Contains("TalkingData OnPurchase 看广告_2 1 1", output);
            Assert.Contains("TalkingData OnPurchase 收集界面_ 收集ID 3 1 1", output);
            Assert.Contains("TalkingData OnPurchase 提前解锁关卡_ 5 1 1", output);
            Assert.Equal(3, Count("TalkingData OnReward 1 看广告得金币"));
            Assert.Contains("TalkingData SetLevel " + TalkingDataGA.GetDeviceId() + " 4", output);
        }

        [Theory]
        [InlineData("/datas", true, true)]
        [InlineData("/missing", true, true)]
        [InlineData("/missing", false, false)]
        public void RequestsDecodeTheReplyOrHandANewObjectOnFailureWhenAsked(string path, bool failedToDo, bool calledBack)
        {
            // Binding to port 0 makes the OS pick a free port. The listener is stopped right away
            // so that the HttpListener can take that port.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            string url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            using (HttpListener server = new HttpListener())
            {
                server.Prefixes.Add(url);
                server.Start();
                Task.Run(() =>
                {
                    HttpListenerContext context = server.GetContext();
                    // The server answers one request with Base64-encoded JSON. It sends status 200
                    // only for /datas and 404 for anything else, with the same body either way.
                    byte[] body = Encoding.UTF8.GetBytes(Convert.ToBase64String(Encoding.UTF8.GetBytes("{\"Infos\":[{\"Texts\":[\"a\",\"b\"]}]}")));
                    context.Response.StatusCode = context.Request.Url.AbsolutePath == "/datas" ? 200 : 404;
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                });
                GameDatas reply = null;
                bool called = false;
                HttpRequestManager.Instance.Request<GameDatas>(url.TrimEnd('/') + path, d => { reply = d; called = true; }, failedToDo);
                // Frames are pumped up to 300 times, 10 ms apart, until the callback runs or a
                // Receive line is logged. A further 0.2 seconds follow so the callback can finish.
                for (int i = 0; i < 300 && !Output.ToString().Contains("Receive") && !called; i++)
                {
                    Engine.RunFrame();
                    Thread.Sleep(10);
                }
                Engine.RunFor(0.2f);

                Assert.Equal(calledBack, called);
                // On a failed request with failedToDo set, the callback gets a new GameDatas whose
                // Infos is null. Without failedToDo set, no callback runs.
                if (path == "/datas") Assert.Equal("b", reply.Infos[0].Texts[1]);
                else if (calledBack) Assert.Null(reply.Infos);
            }
        }

        [Theory]
        [InlineData(RuntimePlatform.LinuxPlayer, false, "-正版-")]
        [InlineData(RuntimePlatform.Android, true, "-破解-")]
        [InlineData(RuntimePlatform.IPhonePlayer, true, "-破解-")]
        public void TheOriginalPackageCheckRefusesOnPhones(RuntimePlatform platform, bool isBreak, string log)
        {
            // CheckOriginal returns true, meaning it refuses, only on Android and iPhone. On the
            // Linux player it returns false, and each case logs its own marker.
            Application.platform = platform;
            Assert.Equal(isBreak, GameManager.Instance.CheckOriginal());
            Assert.Contains("[Log] " + log, Output.ToString());
        }
    }
}
