/*
 * Frog-clearing test: Load fills the screen with a grid of frog objects, each tap hides the frog
 * under it, and the run is timed from the first tap until no frog is visible. ReStart makes all
 * frogs visible again and returns to Ready, and TimeHint shows the running time once the first tap
 * has happened.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework;

namespace ReactionTest
{
    public class Test1 : TBaseTest
    {
        Texture2D FNormalFrog;
        /// <summary>
        /// Null while Ready; set by the first tap and used for both TimeHint and the final score.
        /// </summary>
        DateTime? FFirstTapTime = null;

        public Test1(int id) : base(id)
        {
        }
        public override string TimeHint
        {
            get
            {
                if (FFirstTapTime.HasValue)
                {
                    TimeSpan ts = DateTime.Now - FFirstTapTime.Value;
                    // Formats the elapsed time as minutes:seconds:milliseconds; for example, 65.25
                    // s shows as 01:05:250.
                    return string.Format("{0:d2}:{1:d2}:{2:d3}", ts.Minutes, ts.Seconds, ts.Milliseconds);
                }
                else
                    return null;
            }
        }
        public override void ReStart()
        {
            FStatus = TGameStatus.Ready;
            FFirstTapTime = null;
            foreach (TDrawingObj o in FDrawingObjs)
                o.visible = true;
            Description = "点击消除所有的青蛙.|Tap to clear all frogs.";
        }
        public override void Load(ContentManager Content)
        {
            base.Load(Content);
            FNormalFrog = Content.Load<Texture2D>("NormalFrog");
            int width = FNormalFrog.Width;
            int height = FNormalFrog.Height;
            // Columns start at x = 40 and rows at y = 10 with 10 px gaps, and are added while a
            // frog still ends before the viewport edge: a 100x100 frog on 800x480 gives columns at
            // 40 to 590 and rows at 10 to 340, so 6 x 4 = 24 frogs.
            int x = 40;
            while (x + width < ViewPort.Width)
            {
                int y = 10;
                while (y + height < ViewPort.Height)
                {
                    TDrawingObj obj = new TDrawingObj();
                    obj.rect = new Rectangle(x, y, width, height);
                    obj.t2d = FNormalFrog;
                    obj.visible = true;
                    FDrawingObjs.Add(obj);
                    y += height + 10;
                }
                x += width + 10;
            }
        }

        public override void UnLoad()
        {
        }

        public override void Init(GraphicsDeviceManager graphics)
        {
            base.Init(graphics);
        }
        public override void Tap(Vector2 v)
        {
            if (FStatus == TGameStatus.Completed)
                return;
            // The first tap both starts the clock and can already hit a frog.
            if (!FFirstTapTime.HasValue)
            {
                FFirstTapTime = DateTime.Now;
                FStatus = TGameStatus.Processing;
            }
            // Only the first object containing the point is hidden per tap, whether or not it was
            // still visible.
            foreach (TDrawingObj obj in FDrawingObjs)
            {
                if (obj.rect.Contains((int)v.X, (int)v.Y))
                {
                    obj.visible = false;
                    PlayClickSound();
                    break;
                }
            }
            bool bNoRemaining = true;
            foreach (TDrawingObj obj in FDrawingObjs)
            {
                if (obj.visible)
                {
                    bNoRemaining = false;
                    break;
                }
            }
            if (bNoRemaining)
            {
                FStatus = TGameStatus.Completed;
                // The score runs from the first tap to the tap that hid the last frog.
                FCurrentScore = (DateTime.Now.Subtract(FFirstTapTime.Value));
                Complete();
            }
        }
    }
}
