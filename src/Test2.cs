/*
 * Laughing-frog test: after a tap starts the test, a GameTimer fires once after a random 2 to 6
 * seconds and swaps the normal frog for a laughing one. The score is the time from that swap to
 * the tap on the frog, and tapping the frog before the swap fails the test. ReStart resets the
 * frogs, the flag and the begin time, picks a fresh random delay and reattaches the timer handler.
 * FCanTap only becomes true, and FBeginTime only gets a value, in that handler.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework;

namespace ReactionTest
{
    public class Test2 : TBaseTest
    {
        bool FCanTap = false;
        GameTimer FTimer = new GameTimer();
        DateTime? FBeginTime=null;
        TDrawingObj FNormalFrog;
        TDrawingObj FLaughFrog;
        public Test2(int id) : base(id)
        {

        }
        public override string TimeHint
        {
            get
            {
                if (FBeginTime.HasValue)
                {
                    TimeSpan ts = DateTime.Now - FBeginTime.Value;
                    return string.Format("{0:d2}:{1:d2}:{2:d3}", ts.Minutes, ts.Seconds, ts.Milliseconds);
                }
                else
                    return null;
            }
        }
        public override void Init(GraphicsDeviceManager graphics)
        {
            base.Init(graphics);
        }
        public override void Load(ContentManager Content)
        {
            base.Load(Content);

            Texture2D NormalFrog = Content.Load<Texture2D>("NormalFrog");
            Texture2D LaughFrog=Content.Load<Texture2D>("LaughFrog2");
            FNormalFrog = new TDrawingObj();
            FNormalFrog.t2d = NormalFrog;
            FNormalFrog.visible = true;
            // The frog is centered horizontally and placed 10 px above the vertical center; the
            // laughing frog reuses this rectangle, so both frogs occupy the same spot.
            FNormalFrog.rect = new Rectangle((ViewPort.Width - NormalFrog.Width) / 2, (ViewPort.Height - NormalFrog.Height) / 2 - 10, NormalFrog.Width, NormalFrog.Height);
            // FNormalFrog is added first, so it is FDrawingObjs[0], the object that Tap hit-tests
            // and that the result screen draws centered.
            FDrawingObjs.Add(FNormalFrog);

            FLaughFrog = new TDrawingObj();
            FLaughFrog.rect = FNormalFrog.rect;
            FLaughFrog.t2d = LaughFrog;
            FLaughFrog.visible = false;
            FDrawingObjs.Add(FLaughFrog);

        }

        public override void UnLoad()
        {
        }
        public override void Tap(Vector2 v)
        {
            // The first tap in Ready only starts the timer and is not checked against the frog.
            if (FStatus==TGameStatus.Ready)
            {
                FTimer.Start();
                FNormalFrog.visible = true;
                FStatus = TGameStatus.Processing;
            }
            else if (FDrawingObjs[0].rect.Contains((int)v.X, (int)v.Y))
            {
                FStatus = TGameStatus.Completed;
                PlayClickSound();
                if (FCanTap)
                {
                    FCurrentScore = (DateTime.Now.Subtract(FBeginTime.Value));
                    Complete();
                }
                else
                {
                    Failed("失败,您点的太早了!|Failed, you taped too early!");
                }
                FNormalFrog.visible = false;
                FLaughFrog.visible = false;
                // Both frogs are hidden and the timer is stopped, so a pending swap cannot fire
                // after the result.
                FTimer.Stop();
            }
        }
        public override void ReStart()
        {
            // ReStart can be called before Load has created the frogs, and in that case it does
            // nothing.
            if (FNormalFrog == null || FLaughFrog == null)
            {
                return;
            }
            FNormalFrog.visible = true;
            FLaughFrog.visible = false;
            FTimer.Stop();
            FCanTap = false;
            base.ReStart();
            Random rand=new Random();
            // rand.Next(5) yields 0 to 4, so the delay is a whole number of seconds from 2 to 6.
            FTimer.UpdateInterval = TimeSpan.FromSeconds(2+rand.Next(5));
            // Removing the handler before adding it keeps exactly one handler attached however
            // many times the test restarts.
            FTimer.Update-=FTimer_Update;
            FTimer.Update += FTimer_Update;
            FBeginTime=null;
            Description="当青蛙开始笑时点击它.|Tap the frog when it laughing.";
        }

        private void FTimer_Update(object sender, GameTimerEventArgs e)
        {
            // Stopping the timer inside its own handler makes it fire only once per run.
            FTimer.Stop();
            FNormalFrog.visible = false;
            FLaughFrog.visible = true;
            FCanTap = true;
            FBeginTime=DateTime.Now;
        }
    }
}
