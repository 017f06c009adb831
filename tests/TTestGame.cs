using System.IO.IsolatedStorage;
using Microsoft.Xna.Framework;
using ReactionTest;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ReactionTest.Tests
{
    /// <summary>
    /// The one game of the test run (MonoGame allows one at a time): its first frame runs
    /// Initialize and LoadContent, so every asset is loaded and cached in its Content.
    /// </summary>
    public static class TTestGame
    {
        private static ReactionTestGame FGame;

        public static ReactionTestGame Game
        {
            get
            {
                if (FGame == null)
                {
                    // The test host's own store starts empty, so stored marks come only from the
                    // tests.
                    using (IsolatedStorageFile storage = IsolatedStorageFile.GetUserStoreForApplication())
                    {
                        if (storage.FileExists("achievement"))
                            storage.DeleteFile("achievement");
                    }
                    FGame = new ReactionTestGame();
                    FGame.RunOneFrame();
                }
                return FGame;
            }
        }

        /// <summary>
        /// A new TestMgr whose screens are set up as LoadContent sets them up.
        /// </summary>
        public static TestMgr LoadedTests()
        {
            GraphicsDeviceManager graphics = (GraphicsDeviceManager)Game.Services.GetService(typeof(IGraphicsDeviceManager));
            TestMgr mgr = new TestMgr();
            foreach (TBaseTest test in mgr.List)
            {
                test.Init(graphics);
                test.Load(Game.Content);
            }
            return mgr;
        }

        /// <summary>
        /// The entry of that index, chosen and restarted as the selector does it.
        /// </summary>
        public static TBaseTest Chosen(int index)
        {
            TBaseTest test = LoadedTests()[index];
            test.ReStart();
            return test;
        }
    }
}
