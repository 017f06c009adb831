/*
 * Runs a test in which a frog pops up at random spots and must be tapped five times as fast as
 * possible. ReStart hides the frog and sets up a 150 ms timer. The first tap starts the clock and
 * the timer. Each tick either shows the frog at a new random position or counts toward hiding it.
 * Tap counts hits on the visible frog; the fifth hit stops the timer, stores the elapsed time and
 * calls Complete.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;


namespace ReactionTest
{
    public class Test5 : TBaseTest
    {
        TDrawingObj FNormalFrog;
        /// <summary>
        /// Ticks counted while the frog is visible.
        /// </summary>
        int FShowStep = 0;

        int FHitCount = 0;
        GameTimer FTimer = new GameTimer();
        Random FRandom = new Random();
        DateTime? FBeginTime = null;

        public Test5(int id)
            : base(id)
        {
        }

        public override string TimeHint
        {
            get
            {
                if (FBeginTime.HasValue)
                {
                    var span = DateTime.Now - FBeginTime.Value;

                    return string.Format("Taped:{0} {1:d2}:{2:d2}:{3:d3}", FHitCount, span.Minutes, span.Seconds, span.Milliseconds);
                }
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

            Texture2D t2d = Content.Load<Texture2D>("NormalFrog");


            FNormalFrog = new TDrawingObj();
            // The timer picks a new position on every appearance.
            FNormalFrog.rect = new Rectangle(0, 0, t2d.Width, t2d.Height);
            FNormalFrog.t2d = t2d;
            FNormalFrog.visible = true;
  



            FDrawingObjs.Add(FNormalFrog);


          
        }

        public override void ReStart()
        {
            FBeginTime = null;
        FHitCount = 0;
            FShowStep = 0;
            FNormalFrog.visible = false;
           Description = "以最快的速度点击青蛙5次.|Tap 5 frogs as quick as you can.";
            base.ReStart();
            FTimer.Stop();
            // The timer is started by the first tap, not here.
            FTimer.UpdateInterval = TimeSpan.FromMilliseconds(150);
            FTimer.Update -= FTimer_Update;
            FTimer.Update += FTimer_Update;
        }

        void FTimer_Update(object sender, GameTimerEventArgs e)
        {
            if (!FNormalFrog.visible)
            {
                // Random.Next(n) yields 0 to n - 1, so the frog stays at least 5 px inside the
                // right and bottom edges.
                FNormalFrog.rect.X = FRandom.Next(ViewPort.Width - FNormalFrog.rect.Width - 5);
                FNormalFrog.rect.Y = FRandom.Next(ViewPort.Height - FNormalFrog.rect.Height - 5);
                FNormalFrog.visible = true;
            }
            else
            {
                FShowStep++;
                // The frog is shown on one tick and hidden on the fifth tick after it. Each
                // appearance lasts about 5 × 150 = 750 ms, followed by one hidden tick.
                if (FShowStep > 4)
                {
                    FShowStep = 0;
                    FNormalFrog.visible = false;
                }
            }
        }

        public override void Tap(Vector2 v)
        {
            if (!FBeginTime.HasValue)
            {
                FBeginTime = DateTime.Now;
                FStatus = TGameStatus.Processing;
                FTimer.Start();
                // The starting tap is not counted as a hit.
                return;

            }


            // Every tap inside the visible frog counts, so one appearance can give several hits.
            if (FNormalFrog.rect.Contains((int)v.X, (int)v.Y) && FNormalFrog.visible)
            {
                PlayClickSound();
                FHitCount++;

                if (FHitCount >= 5)
                {
                    FCurrentScore = DateTime.Now - FBeginTime.Value;
                    FTimer.Stop();
                    Complete();
                }
            }
        }

        public override void UnLoad()
        {
        }

    }
}
