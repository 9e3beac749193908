using System;
using System.IO;
using ShopOL;
using UnityEngine;
using Xunit;

namespace ShopOL.Tests
{
    [CollectionDefinition("Game", DisableParallelization = true)]
    public class GameCollection
    {
    }

    /// <summary>
    /// Boots the game as the Player does (GameManager on a new object, frames until the start window
    /// is open) on a fresh save folder, and captures what it prints.
    /// </summary>
    [Collection("Game")]
    public abstract class GameTest : IDisposable
    {
        private readonly TextWriter m_Console = Console.Out;
        protected readonly StringWriter Output = new StringWriter();
        protected readonly string SaveFolder = Path.Combine(Path.GetTempPath(), "ShopOL.Tests", Guid.NewGuid().ToString("N"));

        protected GameTest()
        {
            Console.SetOut(Output);
            Engine.Reset();
            GameDataManager.m_Platform = GamePlatform.Vivo;
            GameDataManager.IsInGame = false;
            Application.systemLanguage = SystemLanguage.English;
            Application.platform = RuntimePlatform.LinuxPlayer;
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            Application.persistentDataPath = SaveFolder;
            Boot();
        }

        /// <summary>Starts the game anew on the same save folder.</summary>
        protected void Boot()
        {
            Engine.Reset();
            new GameObject("GameManager").AddComponent<GameManager>();
            Engine.RunFor(3);
        }

        protected static T Window<T>(WindowName name) where T : WindowBase
        {
            return WindowManager.Instance.GetWindow<T>(name);
        }

        protected static bool IsOpen(WindowName name)
        {
            WindowBase window = Window<WindowBase>(name);
            return window != null && window.gameObject.activeInHierarchy;
        }

        /// <summary>A button press: the message to the active object of that name, then a second of frames.</summary>
        protected static void Send(string objectName, string method, object arg = null)
        {
            GameObject target = GameObject.Find(objectName);
            Assert.NotNull(target);
            target.SendMessage(method, arg);
            Engine.RunFor(1);
        }

        protected string SaveFile(string name)
        {
            string path = Path.Combine(SaveFolder, name);
            return File.Exists(path) ? File.ReadAllText(path) : null;
        }

        public void Dispose()
        {
            Console.SetOut(m_Console);
            Engine.Reset();
        }
    }
}
