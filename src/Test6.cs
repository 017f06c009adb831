/*
 * Runs a colour-matching test: seven differently coloured frogs sit in a row, and a text label
 * names one colour at a time. ReStart shows all frogs and shuffles the order in which their names
 * will appear. The first tap starts the clock and shows the first name. A tap on the frog whose
 * tag equals the label hides that frog and moves to the next name; a tap on any other visible frog
 * fails the round. After the seventh correct tap, the elapsed time becomes the score.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;


namespace ReactionTest
{
    public class Test6 : TBaseTest
    {

        DateTime? FBeginTime = null;
        Random FRand = new Random();

        /// <summary>
        /// A permutation of indexes into FDrawingObjs that sets the order in which colour names are
        /// shown.
        /// </summary>
        private int[] FDisplayOrder;

        /// <summary>
        /// Position in FDisplayOrder; -1 before the first name is shown.
        /// </summary>
        private int FCurrIndex = -1;
       

        public Test6(int id)
            : base(false, id)
        {
            // The label that shows which colour to tap is created here; Load positions it.
            FGameText = new TGameText();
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


            TDrawingObj tgreen = new TDrawingObj();
            Texture2D t2d = Content.Load<Texture2D>("NormalFrog");
            tgreen.t2d = t2d;
            // Chinese and English names joined by a bar. Tap compares this whole string with the
            // label text, so the tag is also the answer key.
            tgreen.Tag = "绿色|Green";
            tgreen.visible = true;
            FDrawingObjs.Add(tgreen);

            TDrawingObj tyellow = new TDrawingObj();
            tyellow.t2d = Content.Load<Texture2D>("frog_yellow");
            tyellow.Tag = "黄色|Yellow";

            tyellow.visible = true;
            FDrawingObjs.Add(tyellow);
            TDrawingObj tblue = new TDrawingObj();
            tblue.t2d = Content.Load<Texture2D>("frog_blue");
            tblue.Tag = "蓝色|Blue";
            tblue.visible = true;
            FDrawingObjs.Add(tblue);

            TDrawingObj torange = new TDrawingObj();
            torange.t2d = Content.Load<Texture2D>("frog_orange");
            torange.Tag = "橙色|Orange";

            torange.visible = true;
            FDrawingObjs.Add(torange);

            TDrawingObj tpink = new TDrawingObj();
            tpink.t2d = Content.Load<Texture2D>("frog_pink");
            tpink.Tag = "品红色|Pink";
            tpink.visible = true;
            FDrawingObjs.Add(tpink);

            TDrawingObj tpurple = new TDrawingObj();
            tpurple.t2d = Content.Load<Texture2D>("frog_purple");
            tpurple.Tag = "紫色|Purple";

            tpurple.visible = true;
            FDrawingObjs.Add(tpurple);

            TDrawingObj tred = new TDrawingObj();
            tred.t2d = Content.Load<Texture2D>("frog_red");
            tred.Tag = "红色|Red";

            tred.visible = true;
            FDrawingObjs.Add(tred);


            // Frogs are drawn 15 px smaller than the texture and placed every width - 17 px, so
            // neighbours overlap by 2 px. With an 800-wide viewport and a 100-wide texture, left =
            // (800 - 85 × 7) / 2 = 102, then 185, 268 and so on.
            int left = (ViewPort.Width - (t2d.Width - 15) * FDrawingObjs.Count) / 2;
            int top = (ViewPort.Height - t2d.Height - 15) / 2 + 50;

            foreach (TDrawingObj t in FDrawingObjs)
            {
                t.rect = new Rectangle(left, top, t2d.Width - 15, t2d.Height - 15);
                left += t2d.Width - 17;
            }

            // The label sits at x = 350, 80 px above the row.
            FGameText.Location = new Vector2(350, tgreen.rect.Top - 80);
            FGameText.Text = "";




            // Starts as the identity order. ReStart shuffles it, so Load must run before ReStart.
            FDisplayOrder = new int[FDrawingObjs.Count];
            for (int i = 0; i < FDisplayOrder.Length; i++)
            {
                FDisplayOrder[i] = i;
            }
        }

        public override void Tap(Vector2 v)
        {
            if (!FBeginTime.HasValue)
            {
                FBeginTime = DateTime.Now;
                FStatus = TGameStatus.Processing;
                ShowNextFrog();
                return;
            }

            foreach (TDrawingObj obj in FDrawingObjs)
            {
                if (obj.visible && obj.rect.Contains((int)v.X, (int)v.Y))
                {
                    // A tap is correct only when the label equals this frog's tag. Hidden frogs
                    // are skipped above, so an answered frog cannot be tapped again.
                    if (FGameText.Text == (string)obj.Tag)
                    {
                        PlayClickSound();

                        obj.visible = false;

                        ShowNextFrog();
                    }
                    else
                    {
                        Failed("您点击了错误颜色的青蛙.|You taped the wrong color frog.");
                    }
                    // One tap answers one frog, so a neighbour under the same point is not
                    // checked against the next colour.
                    break;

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
            FCurrIndex = -1;
            Description = "点击跟文字显示的颜色对应的青蛙.|Tap the frog where frog's color matched with text.";
            foreach (TDrawingObj t in FDrawingObjs)
            {
                t.visible = true;
            }



            FGameText.Text = "";

 
            // Swaps random pairs seven times. Swapping keeps the array a permutation, so each
            // frog's name appears exactly once per round. A pair can repeat, or an index can be
            // swapped with itself.
            for (int i = 0; i < FDisplayOrder.Length; i++)
            {
                int k = FRand.Next(FDrawingObjs.Count);
                int j = FRand.Next(FDrawingObjs.Count);
                int replace = FDisplayOrder[k];
                FDisplayOrder[k] = FDisplayOrder[j];
                FDisplayOrder[j] = replace;
            }

        }

        void ShowNextFrog()
        {
  
            // The first call comes from the starting tap with -1, so the first name shown is
            // FDisplayOrder[0].
            FCurrIndex++;
            if (FCurrIndex < FDisplayOrder.Length)
            {
                FGameText.Text = FDrawingObjs[FDisplayOrder[FCurrIndex]].Tag as String;
            }
            else
            {
                // Reached after the seventh correct tap; the score spans from the starting tap to
                // this one.
                FCurrentScore = DateTime.Now - FBeginTime.Value;
                Complete();
            }
        }
    }
}
