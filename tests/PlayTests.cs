/*
 * Plays each challenge screen the way a player would and checks its status, failure messages and
 * scores. Screens come from TTestGame with their content loaded, and taps land at points taken
 * from the screens' drawing objects. All tests share one game and the stored achievement file.
 * Some tests depend on real elapsed time, so they use sleeps and bounded spin-waits that give
 * timed events room to happen.
 */
using System;
using System.Globalization;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using Microsoft.Xna.Framework;
using Xunit;

namespace ReactionTest.Tests
{
    /// <summary>
    /// One test for each thing a player does, on screens loaded as the game loads them, tapped at
    /// the centres of their drawing objects.
    /// </summary>
    public class PlayTests
    {
        /// <summary>
        /// Aiming at the rectangle's centre keeps the tap inside the object whatever its size.
        /// </summary>
        private static Vector2 Centre(TDrawingObj obj)
        {
            return obj.rect.Center.ToVector2();
        }

        [Fact]
        public void SelectorTilesOpenTheirChallenges()
        {
            TestMgr mgr = TTestGame.LoadedTests();
            TBaseTest selector = mgr[0];
            // Expected screen types for selector tiles 1 to 6, so entry i - 1 belongs to tile i.
            Type[] expected = { typeof(Test2), typeof(Test7), typeof(Test3), typeof(Test5), typeof(Test6), typeof(Test1) };
            for (int i = 1; i <= 6; i++)
            {
                // Tap2 is expected to return the manager index of the chosen screen, which for
                // these tiles equals the tile's own index.
                int chosen = selector.Tap2(Centre(selector[i]));
                Assert.Equal(i, chosen);
                Assert.IsType(expected[i - 1], mgr[chosen]);
                // Each tile's texture is named after the class it opens; for example, tile 1's
                // texture is expected to be named Test2.
                Assert.Equal(selector[i].t2d.Name, mgr[chosen].GetType().Name);
            }
            // Tiles 0, 7 and 8 open no challenge and are expected to give 0, the selector's own
            // index in the manager.
            Assert.Equal(0, selector.Tap2(Centre(selector[0])));
            Assert.Equal(0, selector.Tap2(Centre(selector[7])));
            Assert.Equal(0, selector.Tap2(Centre(selector[8])));
            // The test expects no tile to cover this point near the left edge, and then Tap2 gives
            // -1.
            Assert.Equal(-1, selector.Tap2(new Vector2(5, 470)));
        }

        [Fact]
        public void LaughingFrogScoresTheReaction()
        {
            TBaseTest test = TTestGame.Chosen(1);
            Vector2 frog = Centre(test[0]);
            test.Tap(frog);
            // A second tap straight after the first is expected to fail as too early.
            test.Tap(frog);
            Assert.Equal(TGameStatus.Failed, test.Status);
            Assert.Equal("失败,您点的太早了!|Failed, you taped too early!", test.FailedMsg);

            // ReStart lets the same screen instance be played again after a failure.
            test.ReStart();
            test.Tap(frog);
            // The test polls for up to 8 seconds until TimeHint becomes non-null, and takes that
            // as the cue to react.
            Assert.True(SpinWait.SpinUntil(() => test.TimeHint != null, TimeSpan.FromSeconds(8)));
            Assert.True(test[1].visible);
            // The short pause gives the reaction a measurable length, so the score can be checked
            // to be above zero.
            Thread.Sleep(20);
            test.Tap(frog);
            Assert.Equal(TGameStatus.Completed, test.Status);
            Assert.True(test.CurrentScore > TimeSpan.Zero);
        }

        [Fact]
        public void TapAtFiveSecondsScoresTheTimePastFive()
        {
            TBaseTest test = TTestGame.Chosen(2);
            Vector2 frog = Centre(test[0]);
            test.Tap(frog);
            test.Tap(frog);
            Assert.Equal(TGameStatus.Failed, test.Status);
            Assert.Equal("您点击青蛙太早了.|You taped the frog too early.", test.FailedMsg);

            test.ReStart();
            test.Tap(frog);
            // Waiting 5100 ms puts the second tap about 100 ms past five seconds, so the score is
            // expected near 100 ms, and the range 50 to 1000 allows for timer slack.
            Thread.Sleep(5100);
            test.Tap(frog);
            Assert.Equal(TGameStatus.Completed, test.Status);
            Assert.InRange(test.CurrentScore.TotalMilliseconds, 50, 1000);
        }

        [Fact]
        public void EachFrogTappedThreeTimesCompletes()
        {
            TBaseTest test = TTestGame.Chosen(3);
            // Every frog gets exactly three taps.
            for (int i = 0; i < test.Count; i++)
            {
                for (int k = 0; k < 3; k++)
                    test.Tap(Centre(test[i]));
            }
            Assert.Equal(TGameStatus.Completed, test.Status);
            // After completion, the first frog's texture is expected to be frog_red.
            Assert.Equal("frog_red", test[0].t2d.Name);

            test.ReStart();
            // A fourth tap on one frog is expected to fail the round.
            for (int k = 0; k < 4; k++)
                test.Tap(Centre(test[0]));
            Assert.Equal(TGameStatus.Failed, test.Status);
            Assert.Equal("您点击了太多次数了.|You taped the frog too many times.", test.FailedMsg);
        }

        [Fact]
        public void FiveCaughtFrogsComplete()
        {
            TBaseTest test = TTestGame.Chosen(4);
            // A tap at the origin comes first, and the frog is only awaited after it.
            test.Tap(Vector2.Zero);
            for (int i = 0; i < 5; i++)
            {
                // Each of the five catches waits up to 2 seconds for the frog to show before
                // tapping it.
                Assert.True(SpinWait.SpinUntil(() => test[0].visible, TimeSpan.FromSeconds(2)));
                test.Tap(Centre(test[0]));
            }
            Assert.Equal(TGameStatus.Completed, test.Status);
            Assert.True(test.CurrentScore > TimeSpan.Zero);
        }

        [Fact]
        public void NamedColoursInOrderComplete()
        {
            TBaseTest test = TTestGame.Chosen(5);
            // The frogs are copied into an array once, so every later lookup searches the same
            // objects.
            TDrawingObj[] frogs = Enumerable.Range(0, test.Count).Select(i => test[i]).ToArray();
            test.Tap(Vector2.Zero);
            // Each frog is tapped at its right edge, which its right neighbour overlaps by 2 px.
            for (int n = 0; n < frogs.Length; n++)
            {
                Assert.Equal(TGameStatus.Processing, test.Status);
                // The frog to tap is the single visible one whose Tag matches the colour name in
                // GameText, and Single fails the test if none or several match.
                Rectangle named = frogs.Single(o => o.visible && (string)o.Tag == test.GameText.Text).rect;
                // Rectangle.Right is exclusive, so Right - 1 is the last pixel column inside the
                // frog.
                test.Tap(new Vector2(named.Right - 1, named.Center.Y));
            }
            Assert.Equal(TGameStatus.Completed, test.Status);

            test.ReStart();
            test.Tap(Vector2.Zero);
            // Tapping any frog whose Tag differs from the shown name is expected to fail with the
            // wrong-colour message.
            test.Tap(Centre(frogs.First(o => (string)o.Tag != test.GameText.Text)));
            Assert.Equal(TGameStatus.Failed, test.Status);
            Assert.Equal("您点击了错误颜色的青蛙.|You taped the wrong color frog.", test.FailedMsg);
        }

        [Fact]
        public void ClearingAllFrogsCompletes()
        {
            TBaseTest test = TTestGame.Chosen(6);
            // Every frog but the last is tapped, and the round must still be in progress until the
            // last tap completes it.
            for (int i = 0; i < test.Count - 1; i++)
                test.Tap(Centre(test[i]));
            Assert.Equal(TGameStatus.Processing, test.Status);
            test.Tap(Centre(test[test.Count - 1]));
            Assert.Equal(TGameStatus.Completed, test.Status);
        }

        [Fact]
        public void BestRecordsAreSavedAndReadBack()
        {
            TBaseTest test = TTestGame.Chosen(6);
            for (int i = 0; i < test.Count; i++)
                test.Tap(Centre(test[i]));
            using (IsolatedStorageFile storage = IsolatedStorageFile.GetUserStoreForApplication())
            {
                using (Stream stream = storage.OpenFile("achievement", FileMode.Open))
                {
                    XElement saved = XElement.Load(stream);
                    // The screen at index 6 is expected to save its best score under stage 1, in
                    // whole milliseconds.
                    Assert.Contains(saved.Elements("item"), item => (int)item.Attribute("stage") == 1 && (int)item.Attribute("mark") == (int)test.BestScore.TotalMilliseconds);
                }
                // The file is overwritten with one unreadable mark and one valid mark, to see how
                // reading handles each.
                using (StreamWriter writer = new StreamWriter(storage.OpenFile("achievement", FileMode.Create)))
                {
                    writer.Write("<root><item stage=\"90\" mark=\"bad\" /><item stage=\"91\" mark=\"1234\" /></root>");
                }
            }
            // After rereading, the bad mark is expected to read as 0 and the valid one as 1234,
            // and a new Test7 with id 91 is expected to take 1234 ms as its best score.
            TAchievementMgr.Instance.ReadAchievements();
            Assert.Equal(0, TAchievementMgr.Instance[90]);
            Assert.Equal(1234, TAchievementMgr.Instance[91]);
            Assert.Equal(TimeSpan.FromMilliseconds(1234), new Test7(91).BestScore);
        }

        [Fact]
        public void TextAndImagesFollowTheCulture()
        {
            TCulturedTexture2D button = new TCulturedTexture2D();
            // The button is given a default asset name and a Chinese asset name.
            button.Load(TTestGame.Game.Content, "playagain", "playagain_cn");
            CultureInfo old = CultureInfo.CurrentCulture;
            try
            {
                // With zh-CN the first part of a pipe-separated text and the _cn image are
                // expected.
                CultureInfo.CurrentCulture = new CultureInfo("zh-CN");
                Assert.Equal("红色", "红色|Red".FromCulture());
                Assert.Equal("playagain_cn", button.CurrentTexture.Name);
                // With zh-TW the second part and the default image are expected.
                CultureInfo.CurrentCulture = new CultureInfo("zh-TW");
                Assert.Equal("Red", "红色|Red".FromCulture());
                Assert.Equal("playagain", button.CurrentTexture.Name);
                // With an empty first part, or with more than one pipe, the string is expected to
                // come back unchanged.
                Assert.Equal("|Red", "|Red".FromCulture());
                Assert.Equal("a|b|c", "a|b|c".FromCulture());
            }
            finally
            {
                // The previous culture is restored even when an assertion throws, so later tests
                // run under it.
                CultureInfo.CurrentCulture = old;
            }
        }
    }
}
