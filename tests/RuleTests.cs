/*
 * Checks how TBaseTest.Complete keeps the best score, through a subclass that sets the score
 * directly and then calls Complete.
 */
using System;
using Microsoft.Xna.Framework;
using Xunit;

namespace ReactionTest.Tests
{
    public class RuleTests
    {
        /// <summary>
        /// A screen whose score the test sets, to reach TBaseTest.Complete directly.
        /// </summary>
        private class TScoredTest : TBaseTest
        {
            public TScoredTest(int id)
                : base(id)
            {
            }

            /// <summary>
            /// TimeHint is null and Tap does nothing, so only Finish changes this screen.
            /// </summary>
            public override string TimeHint
            {
                get { return null; }
            }

            public override void Tap(Vector2 v)
            {
            }

            /// <summary>
            /// Finish writes the protected score field and then calls Complete, as at the end of a
            /// round.
            /// </summary>
            public void Finish(int ms)
            {
                FCurrentScore = TimeSpan.FromMilliseconds(ms);
                Complete();
            }
        }

        [Fact]
        public void CompleteKeepsAndSavesOnlyABetterPositiveScore()
        {
            TScoredTest test = new TScoredTest(92);
            test.Finish(500);
            Assert.Equal(TGameStatus.Completed, test.Status);
            // A worse score of 800 and a zero score are each expected to leave both the best score
            // and the stored mark at 500.
            test.Finish(800);
            test.Finish(0);
            Assert.Equal(500, test.BestScore.TotalMilliseconds);
            Assert.Equal(500, TAchievementMgr.Instance[92]);
            test.Finish(300);
            Assert.Equal(300, test.BestScore.TotalMilliseconds);
            Assert.Equal(300, TAchievementMgr.Instance[92]);

            // Id 0 is expected to store nothing, even with a positive score.
            new TScoredTest(0).Finish(100);
            Assert.Equal(0, TAchievementMgr.Instance[0]);
        }
    }
}
