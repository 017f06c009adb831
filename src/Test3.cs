/*
 * Runs a test in which each of three frogs must be tapped exactly three times. Load places the
 * frogs in a centred row, and ReStart resets their counts and images. Tap counts hits, changes
 * each frog's image on every hit, and fails the round on a fourth hit. When every frog reaches
 * three hits, the time since the first tap becomes the score and Complete is called. TimeHint
 * shows the running time once the first tap has started the clock.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;


namespace ReactionTest
{
    public class Test3 : TBaseTest
    {
        Texture2D FNormalFrog;
        Texture2D FLaughFrog1;
        Texture2D FLaughFrog2;
        Texture2D FRedFrog;
        /// <summary>
        /// Null until the first tap of a round; ReStart clears it again.
        /// </summary>
        DateTime? FBeginTime = null;

        public Test3(int id)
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

                    // Uses the minute, second and millisecond components, so 1 min 5.042 s shows
                    // as 01:05:042 and the minute field wraps after an hour.
                    return string.Format("{0:d2}:{1:d2}:{2:d3}", span.Minutes, span.Seconds, span.Milliseconds);
                }
                return null;
            }
        }
        public override void Init(GraphicsDeviceManager graphics)
        {
            base.Init(graphics);
        }

        public override void ReStart()
        {
            base.ReStart();
            FBeginTime = null;
            // Chinese and English text joined by a vertical bar.
            Description = "每只青蛙点击3次.|Tap each frog 3 times.";
            foreach (TDrawingObj t in FDrawingObjs)
            {
                t.HitTimes = 0;
                t.visible = true;
                t.t2d = FNormalFrog;
            }

        }
        public override void Tap(Vector2 v)
        {
            // Unlike Test5, Test6 and Test7, the starting tap here is also counted as a hit if it
            // lands on a frog.
            if (!FBeginTime.HasValue)
            {
                FBeginTime = DateTime.Now;
                FStatus = TGameStatus.Processing;
            }

            foreach (TDrawingObj t in FDrawingObjs)
            {
                if (t.visible)
                {
                    if (t.rect.Contains((int)v.X, (int)v.Y))
                    {
                        PlayClickSound();
                        t.HitTimes++;
                        // The image steps from normal to laugh 1, laugh 2 and then red; red marks
                        // a frog that has had its three hits.
                        if (t.HitTimes == 1)
                        {
                            t.t2d = FLaughFrog1;
                        }
                        else if (t.HitTimes == 2)
                        {
                            t.t2d = FLaughFrog2;
                        }
                        else if (t.HitTimes == 3)
                        {
                            t.t2d = FRedFrog;
                        }
                        else if (t.HitTimes > 3)
                        {
                            // A fourth hit hides the frog and fails the round, and the break stops
                            // checking the other frogs.
                            t.visible = false;
                            Failed("您点击了太多次数了.|You taped the frog too many times.");
                            break;
                        }
                    }
                }

            }
            // Skipped after a failure, because Failed has changed the status.
            if (FStatus == TGameStatus.Processing)
            {
                bool bresult = true;
                foreach (TDrawingObj t in FDrawingObjs)
                {
                    // All three frogs must stand at exactly three hits; any frog below that keeps
                    // the round open.
                    if (t.HitTimes != 3)
                    {
                        bresult = false;
                        break;
                    }
                }
                if (bresult)
                {
                    FStatus = TGameStatus.Completed;
                    // The score runs from the starting tap to this completing tap.
                    FCurrentScore = DateTime.Now - FBeginTime.Value;
                    Complete();
                }
            }
        }



        public override void Load(ContentManager Content)
        {
            base.Load(Content);

            FNormalFrog = Content.Load<Texture2D>("NormalFrog");
            FLaughFrog1 = Content.Load<Texture2D>("LaughFrog1");
            FLaughFrog2 = Content.Load<Texture2D>("LaughFrog2");
            FRedFrog = Content.Load<Texture2D>("frog_red");


            TDrawingObj tdrawobj = new TDrawingObj();
            tdrawobj.HitTimes = 0;
            tdrawobj.t2d = FNormalFrog;
            tdrawobj.visible = true;


            TDrawingObj tdrawobj2 = new TDrawingObj();
            tdrawobj2.HitTimes = 0;
            tdrawobj2.t2d = FNormalFrog;
            tdrawobj2.visible = true;


            TDrawingObj tdrawobj3 = new TDrawingObj();
            tdrawobj3.HitTimes = 0;
            tdrawobj3.t2d = FNormalFrog;
            tdrawobj3.visible = true;

            FDrawingObjs.Add(tdrawobj);
            FDrawingObjs.Add(tdrawobj2);
            FDrawingObjs.Add(tdrawobj3);
            // Centres three frogs, counting 30 px of spacing per frog. With an 800-wide viewport
            // and 100-wide frogs, left = (800 - 390) / 2 = 205, and the frogs sit at 205, 335 and
            // 465.
            int left = (ViewPort.Width - (FNormalFrog.Width + 30) * FDrawingObjs.Count) / 2;

            // Centred vertically, then raised 20 px.
            int top = (ViewPort.Height - FNormalFrog.Height) / 2 - 20;
            foreach (TDrawingObj t in FDrawingObjs)
            {
                t.rect = new Rectangle(left, top, FNormalFrog.Width, FNormalFrog.Height);

                left += FNormalFrog.Width + 30;
            }

        }

        public override void UnLoad()
        {
        }
    }
}
