/*
 * Keeps the ordered list of tests, with the stage selector at index 0, and a cursor on the current
 * test. The indexer jumps straight to a test, while First and Next step through the list and
 * restart the test they land on. ReStart in Test5, Test6 and Test7 uses objects created by their
 * Load, so those tests must be loaded before the cursor reaches them through First or Next.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ReactionTest
{
    public class TestMgr
    {
        private List<TBaseTest> FTestList = new List<TBaseTest>();
        private TBaseTest FCurrentTest = null;

        public List<TBaseTest> List
        {
            get
            {
                return FTestList;
            }
        }

        public TestMgr()
        {
            FTestList.Add(new StageSelect());
            FTestList.Add(new Test2(2));
            FTestList.Add(new Test7(7));
            FTestList.Add(new Test3(3));
            FTestList.Add(new Test5(5));
            FTestList.Add(new Test6(6));
            FTestList.Add(new Test1(1));
        }

        public TBaseTest CurrentTest
        {
            get
            {
                return FCurrentTest;
            }
        }

        /// <summary>
        /// Reading an item also makes it the current test, without calling ReStart.
        /// </summary>
        public TBaseTest this[int index]
        {
            get
            {
                FCurrentTest = FTestList[index];
                return FCurrentTest;
            }
        }

        public void First()
        {
            if (FTestList.Count > 0)
            {
                FCurrentTest = FTestList.First();
                FCurrentTest.ReStart();
 
            }
            else
            {
                FCurrentTest = null;
            }
        }

        public bool HasNext
        {
            get
            {
                // With no current test, Next starts at the first one, so there is always a next.
                if (FCurrentTest == null)
                {
                    return true;
                }
                int i = FTestList.IndexOf(FCurrentTest);
                return (i < FTestList.Count - 1);
            }
        }

        /// <summary>
        /// Moves to the next test and restarts it. Past the last test the cursor becomes null, and
        /// a later call starts over from the first test.
        /// </summary>
        public void Next()
        {
            if (FCurrentTest == null)
            {
                First();
            }
            else
            {
                int i = FTestList.IndexOf(FCurrentTest);
                if (i < FTestList.Count - 1)
                {
                    FCurrentTest = FTestList[i + 1];

                }
                else
                {
                    FCurrentTest = null;
                }
            }

            if (FCurrentTest != null)
            {
                FCurrentTest.ReStart();
            }
        }
    }
}
