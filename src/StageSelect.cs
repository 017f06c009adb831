/*
 * Builds the stage-selection screen: a centred title image followed by a grid of stage tiles, each
 * tile carrying a number in HitTimes. Load loads the textures and lays the tiles out left to
 * right, wrapping rows to fit the viewport. Tap2 maps a touch point back to the number of the tile
 * under it. Tap is not usable here, so stage choice goes through Tap2. Init must run before Load
 * because the layout reads ViewPort.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace ReactionTest
{
    public class StageSelect : TBaseTest
    {
        /// <summary>
        /// Marks the instance as the stage selector with game id 0. Complete only saves for ids
        /// above zero, so this screen never writes a score.
        /// </summary>
        public StageSelect()
            : base(true, 0)
        {
        }

        public override string TimeHint
        {
            // This screen has no timer text.
            get { return null; }
        }

        public override void Init(GraphicsDeviceManager graphics)
        {
            base.Init(graphics);
        }

        public override void Load(ContentManager Content)
        {
            base.Load(Content);

            TDrawingObj titleobj = new TDrawingObj();
            if (TCultureInfo.IsChinese)
            {
                titleobj.t2d = Content.Load<Texture2D>("GameTitle_Cn");
            }
            else
            {
                titleobj.t2d = Content.Load<Texture2D>("GameTitle");
            }
            // Centres the title horizontally at the top edge; for example, an 800-wide viewport
            // and a 500-wide title give x = 150.
            titleobj.rect = new Rectangle((ViewPort.Width - titleobj.t2d.Width) / 2, 0, titleobj.t2d.Width, titleobj.t2d.Height);
            titleobj.visible = true;
            // The tag lets the layout loop below skip the title, whose position is already fixed
            // here.
            titleobj.Tag = "title"; 
            FDrawingObjs.Add(titleobj);

            TDrawingObj tdrawobj = new TDrawingObj();
            tdrawobj.t2d = Content.Load<Texture2D>("Test2");
            // Here HitTimes holds the tile's stage number, not a tap count. The numbers 1 to 6
            // match the positions of the tests in TestMgr's list: the tile loaded from Test7 gets
            // 2, and Test7 sits at index 2.
            tdrawobj.HitTimes = 1;
            FDrawingObjs.Add(tdrawobj);

            TDrawingObj tdrawobj2 = new TDrawingObj();
            tdrawobj2.t2d = Content.Load<Texture2D>("Test7");
            tdrawobj2.HitTimes = 2;
            FDrawingObjs.Add(tdrawobj2);


            TDrawingObj tdrawobj3 = new TDrawingObj();
            tdrawobj3.t2d = Content.Load<Texture2D>("Test3");
            tdrawobj3.HitTimes = 3;
            FDrawingObjs.Add(tdrawobj3);
            TDrawingObj tdrawobj4 = new TDrawingObj();
            tdrawobj4.t2d = Content.Load<Texture2D>("Test5");
            tdrawobj4.HitTimes = 4;
            FDrawingObjs.Add(tdrawobj4);
          
            TDrawingObj tdrawobj5 = new TDrawingObj();
            tdrawobj5.t2d = Content.Load<Texture2D>("Test6");

            tdrawobj5.HitTimes = 5;
            FDrawingObjs.Add(tdrawobj5);
                    
            TDrawingObj tdrawobj7 = new TDrawingObj();
            tdrawobj7.t2d = Content.Load<Texture2D>("Test1");

            tdrawobj7.HitTimes = 6;
            FDrawingObjs.Add(tdrawobj7);

            TDrawingObj tdrawobj6 = new TDrawingObj();
            tdrawobj6.t2d = Content.Load<Texture2D>("Comingsoon");
            // Both placeholder tiles return 0. A tap on the title gives the same value, because
            // the title's HitTimes is never set.
            tdrawobj6.HitTimes = 0;
            FDrawingObjs.Add(tdrawobj6);

            TDrawingObj tdrawobj8 = new TDrawingObj();
            tdrawobj8.t2d = Content.Load<Texture2D>("Comingsoon");
            tdrawobj8.HitTimes = 0;
            FDrawingObjs.Add(tdrawobj8);

            // Tiles start 60 px from the left and 130 px from the top, with 20 px gaps between
            // them.
            int ix = 60;
            int iy = 130;
            foreach (TDrawingObj obj in FDrawingObjs)
            {
                if (obj.Tag != null && obj.Tag.ToString() == "title")
                {
                    continue;
                }
                // Wraps before a tile would end within 20 px of the right edge. With an 800-wide
                // viewport and 200-wide tiles, x runs 60, 280, 500. The next check is 720 + 200 +
                // 20 > 800, so the row moves down by that tile's height plus 20 and x restarts at
                // 60.
                if (ix + obj.t2d.Width + 20 > ViewPort.Width)
                {
                    iy += obj.t2d.Height + 20;
                    ix = 60;
                }

                obj.rect = new Rectangle(ix, iy, obj.t2d.Width, obj.t2d.Height);
                obj.visible = true;
                ix += obj.t2d.Width + 20;
            }
        }

        /// <summary>
        /// Returns the HitTimes of the first object in list order whose rectangle holds the point,
        /// or -1 when none does. The title is first in the list and yields 0.
        /// </summary>
        public override int Tap2(Vector2 v)
        {
            foreach (TDrawingObj t in FDrawingObjs)
            {
                if (t.rect.Contains((int)v.X, (int)v.Y))
                {
                    return t.HitTimes;
                }
            }
            return -1;
        }

        
        public override void Tap(Vector2 v)
        {
            // The single-point Tap required by the base class throws here; stage choice must go
            // through Tap2.
            throw new Exception("Can not call tap in stateselector mode");
        }

        public override void UnLoad()
        {
            base.UnLoad();
        }

    }
    
}
