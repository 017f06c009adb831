/*
 * Runs a timing test with a power bar that fills and empties on a timer, and a frog that jumps
 * when tapped. Load places the frog at the left and a bar whose inner fill follows FPower. ReStart
 * resets the frog and the power, then starts the timer. Each timer tick moves FPower in steps of 5
 * between 0 and 100. Tapping the frog moves it right by six pixels per power point and calls
 * Complete.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;


namespace ReactionTest
{
    public class Test4 : TBaseTest
    {
        Texture2D FPowerBar;
        Texture2D FPowerNum;
        TDrawingObj FPowerNumObj;
        TDrawingObj FFrogObj;
        int FMaxWidth;
        int FPower;

        GameTimer FTimer = new GameTimer();
        bool FLeftToRight = true;

        public Test4(int id)
            : base(id)
        {
        }

        public override string TimeHint
        {
            get { return null; }
        }

        public override void Load(ContentManager Content)
        {
            base.Load(Content);

            Texture2D t2d = Content.Load<Texture2D>("JumpFrog");
            FFrogObj = new TDrawingObj();
            FFrogObj.HitTimes = 0;
            FFrogObj.rect = new Rectangle(20, 250, t2d.Width, t2d.Height);
            FFrogObj.t2d = t2d;
            FFrogObj.visible = true;
            FDrawingObjs.Add(FFrogObj);
            FPowerBar = Content.Load<Texture2D>("powerbar");
     
            FPowerNum = Content.Load<Texture2D>("powernum");
            TDrawingObj tdrawobj = new TDrawingObj();
            tdrawobj.rect = new Rectangle(20, 20, FPowerBar.Width, FPowerBar.Height);
            tdrawobj.visible = true;
            tdrawobj.t2d = FPowerBar;

            FDrawingObjs.Add(tdrawobj);
            // Fill width at full power: the bar width less 6, which leaves the fill's 5 px left
            // inset plus 1 px on the right.
            FMaxWidth = FPowerBar.Width - 6;
            TDrawingObj tdrawobj2 = new TDrawingObj();
            // The fill starts with zero width, offset 5 px right and 3 px down inside the bar.
            tdrawobj2.rect = new Rectangle(25, 23, 0, FPowerNum.Height);
            tdrawobj2.visible = true;
            tdrawobj2.t2d = FPowerNum;

            FDrawingObjs.Add(tdrawobj2);
            FPowerNumObj = tdrawobj2;
        }

        public override void ReStart()
        {
            FPower = 0;
            var rect = FFrogObj.rect;
            // Puts the frog back at x = 20 after a previous jump.
            FFrogObj.rect = new Rectangle(20, rect.Top, rect.Width, rect.Height);
            base.ReStart();

            FTimer.Stop();
            FTimer.UpdateInterval = TimeSpan.FromMilliseconds(30);

            // Removing the handler before adding it keeps a single subscription across repeated
            // restarts.
            FTimer.Update -= FTimer_Update;
            FTimer.Update += FTimer_Update;
            FTimer.Start();


        }

        /// <summary>
        /// Bounces FPower between 0 and 100. From 95 it rises to 100 and stays; the next tick's 105
        /// is clamped to 100 and reverses the direction. Each end is therefore held for two ticks.
        /// </summary>
        void FTimer_Update(object sender, GameTimerEventArgs e)
        {
            if (FLeftToRight)
            {
                FPower += 5;
                if (FPower > 100)
                {
                    FPower = 100;
                    FLeftToRight = false;
                }
            }
            else
            {
                FPower -= 5;
                if (FPower < 0)
                {
                    FPower = 0;
                    FLeftToRight = true;
                }
            }

            // Scales the fill; for example, power 50 with FMaxWidth 194 gives 97 px.
            FPowerNumObj.rect.Width = FPower * FMaxWidth / 100;
        }

        public override void Tap(Vector2 v)
        {
        
            if (FFrogObj.rect.Contains((int)v.X, (int)v.Y))
            {
                var rect = FFrogObj.rect;
                // Jump distance: full power of 100 moves the frog 600 px.
                FFrogObj.rect = new Rectangle(rect.Left + FPower*6, rect.Top, rect.Width, rect.Height);

       
                PlayClickSound();
                // This class never assigns FCurrentScore, so Complete sees its initial zero and
                // records no score.
                Complete();
            }
        }


        public override void Init(GraphicsDeviceManager graphics)
        {
            base.Init(graphics);
        }

        public override void UnLoad()
        {
        }
    }
}
