/*
 * Runs a timing test. After a first tap starts the clock, the player must tap the sleeping frog
 * once five seconds have passed. A tap on the frog before then fails the round. A later tap
 * completes it, with the overshoot beyond five seconds as the score. TimeHint shows the running
 * time so the player can aim for 5:000.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace ReactionTest
{
    public class Test7 : TBaseTest
    {
        DateTime? FBeginTime = null;
        TDrawingObj FFrog;

        public Test7(int id)
            :base(id)
        {
        }

        public override string TimeHint
        {
            get 
            {
                if (FBeginTime.HasValue)
                {
                    var span = DateTime.Now - FBeginTime.Value;

                    return string.Format("{0:d2}:{1:d2}:{2:d3}", span.Minutes, span.Seconds, span.Milliseconds);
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

            FFrog = new TDrawingObj();
            FFrog.t2d = Content.Load<Texture2D>("SleepFrog");

            // Centred, then raised 20 px.
            FFrog.rect = new Rectangle((ViewPort.Width - FFrog.t2d.Width) / 2, (ViewPort.Height - FFrog.t2d.Height) / 2 - 20, FFrog.t2d.Width, FFrog.t2d.Height);

            FFrog.visible = true;

            FDrawingObjs.Add(FFrog);
        }

        public override void Tap(Vector2 v)
        {
            if (!FBeginTime.HasValue)
            {
                // The starting tap can land anywhere and is not judged.
                FBeginTime = DateTime.Now;
                FFrog.visible = true;
                FStatus = TGameStatus.Processing;
                return;
            }

            // Taps outside the frog are ignored.
            if (FFrog.rect.Contains((int)v.X, (int)v.Y))
            {
                if ((DateTime.Now - FBeginTime.Value).TotalSeconds >= 5)
                {
                    PlayClickSound();
                    // The score is the time past five seconds: a tap at 5.32 s scores 0.32 s. A
                    // tap at exactly 5 s scores zero, which Complete does not record.
                    FCurrentScore = DateTime.Now.AddSeconds(-5) - FBeginTime.Value;
                    Complete();
                }
                else
                {
                    Failed("您点击青蛙太早了.|You taped the frog too early.");
                    
                }
            }
        }

        public override void UnLoad()
        {
            base.UnLoad();
        }

        public override void ReStart()
        {
            base.ReStart();
            FBeginTime = null;
            Description = "当计时器到5:000时点击青蛙.|Tap the frog when timer is exactly at 5:000.";
            FFrog.visible = true;
        }
    }
}
