/*
 * Hosts a reaction-test game in which a TestMgr holds the tests and FCurrTest is the one in use.
 * Each frame, Update sends at most one tap gesture to the current test, and Draw renders that test
 * according to its TGameStatus. LoadContent initializes and loads every test, lays out the shared
 * result-screen buttons and then makes the manager's first test current. In Ready or Processing
 * the test's own drawing objects, description, time hint and game text are drawn. In Completed or
 * Failed a result screen with scores and Play again and Return buttons is drawn instead. The Back
 * button and the Return button both go to the manager's first test, and FromCulture picks the
 * Chinese or English half of each bilingual string shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Input.Touch;

namespace ReactionTest
{

    /// <summary>
    /// Status that each test reports; Update and Draw branch on it, treating Ready and Processing
    /// as the play screen and Completed and Failed as the result screen.
    /// </summary>
    public enum TGameStatus
    {
        Ready,                      //准备开始
        Processing,                 //正在测试
        Completed,                  //成功测试
        Failed,                     //失败
    }
    //反应测试
    public class ReactionTestGame : Microsoft.Xna.Framework.Game
    {
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;
        SpriteFont FMyFont;
        SpriteFont FTimeFont;
        /// <summary>
        /// The test whose status, objects and texts Update and Draw read; it is replaced by the
        /// manager's first test on Back or Return, or by the test at the index a stage selector
        /// returns.
        /// </summary>
        TBaseTest FCurrTest;
        TestMgr FTestMgr;                           //测试管理
        /// <summary>
        /// Bilingual images for the result screen; each gets its Rect in LoadContent from the size
        /// of its own texture.
        /// </summary>
        TCulturedTexture2D FPlayAgain = new TCulturedTexture2D();
        TCulturedTexture2D FReturnFirst = new TCulturedTexture2D();
        TCulturedTexture2D FCompleted = new TCulturedTexture2D();
        TCulturedTexture2D FFailed = new TCulturedTexture2D();

        public ReactionTestGame()
        {
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";
            // 333333 ticks of 100 ns is about 33.3 ms, so the game aims at roughly 30 updates per
            // second.
            this.TargetElapsedTime = TimeSpan.FromTicks(333333);
            this.InactiveSleepTime = TimeSpan.FromSeconds(1);
            // Only taps are enabled, so every gesture Update reads is a tap.
            TouchPanel.EnabledGestures = GestureType.Tap;
        }

        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {
            // Achievements are read from storage before the tests are created.
            TAchievementMgr.Instance.ReadAchievements();
            // The manager must exist before base.Initialize, because that call runs LoadContent,
            // which loops over FTestMgr.List.
            FTestMgr=new TestMgr();
            base.Initialize();
        }

        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        protected override void LoadContent()
        {
            // Create a new SpriteBatch, which can be used to draw textures.
            spriteBatch = new SpriteBatch(GraphicsDevice);
            // Each test gets the graphics device manager through Init before its Load runs; the
            // tests' Load methods place their objects relative to ViewPort.
            foreach (TBaseTest test in FTestMgr.List)
            {
                test.Init(graphics);
                test.Load(Content);
            }
            FMyFont=Content.Load<SpriteFont>("MyFont");
            FTimeFont = Content.Load<SpriteFont>("TimeFont");
            FReturnFirst.Load(Content, "returnfirst", "returnfirst_cn");
            // The Return button sits at the bottom left with a 10 px margin, sized from the
            // texture chosen for the culture at load time; for example, a 150x60 image on a 480 px
            // high viewport gives (10, 410, 150, 60).
            FReturnFirst.Rect = new Rectangle(10, graphics.GraphicsDevice.Viewport.Height - FReturnFirst.CurrentTexture.Height - 10, FReturnFirst.CurrentTexture.Width, FReturnFirst.CurrentTexture.Height);
            FPlayAgain.Load(Content, "playagain", "playagain_cn");
            // The Play again button sits at the bottom right: on an 800x480 viewport a 150x60
            // image gives x = 800 - 150 - 10 = 640 and y = 480 - 60 - 10 = 410.
            FPlayAgain.Rect = new Rectangle(graphics.GraphicsDevice.Viewport.Width - FPlayAgain.CurrentTexture.Width - 10, graphics.GraphicsDevice.Viewport.Height - FPlayAgain.CurrentTexture.Height - 10,FPlayAgain.CurrentTexture.Width,FPlayAgain.CurrentTexture.Height);

            FCompleted.Load(Content, "Completed", "Completed_cn");
            // The Completed and Failed banners share the same top-left spot, and Draw shows only
            // one of them at a time.
            FCompleted.Rect = new Rectangle(5, 5, FCompleted.CurrentTexture.Width, FCompleted.CurrentTexture.Height);
            
            FFailed.Load(Content, "Failed", "Failed_cn");
            FFailed.Rect = new Rectangle(5, 5, FFailed.CurrentTexture.Width, FFailed.CurrentTexture.Height);
            // The first test is picked only after every test is loaded; FCurrTest has to be set
            // here because Update and Draw dereference it every frame.
            FTestMgr.First();
            FCurrTest = FTestMgr.CurrentTest;
        }

        /// <summary>
        /// UnloadContent will be called once per game and is the place to unload
        /// all content.
        /// </summary>
        protected override void UnloadContent()
        {
            Content.Unload();
        }

        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(GameTime gameTime)
        {
            // On the stage selector, Back quits the game; anywhere else it returns to the first
            // test and restarts it, and the return skips tap handling and base.Update for that
            // frame.
            if (GamePad.GetState(PlayerIndex.One).Buttons.Back == ButtonState.Pressed)
            {
                if (FCurrTest is StageSelect)
                {
                    Exit();
                }
                else
                {
                    FTestMgr.First();
                    FCurrTest = FTestMgr.CurrentTest;
                    FCurrTest.ReStart();
                    return;
                }
            }
            //手势输入
            if (TouchPanel.IsGestureAvailable)
            {
                // Only one gesture is read per Update, so any further queued taps wait for later
                // frames.
                GestureSample gs = TouchPanel.ReadGesture();
                if (gs.GestureType == GestureType.Tap)
                {
                    if ((FCurrTest.Status == TGameStatus.Processing) || (FCurrTest.Status == TGameStatus.Ready))
                    {
                        // A stage selector reports the tapped choice through Tap2. A result of -1
                        // means the tap hit no choice; any other value indexes FTestMgr, and that
                        // test becomes current and is restarted.
                        if (FCurrTest.IsStageSelector)
                        {
                            int selectedTest = FCurrTest.Tap2(gs.Position);
                            if (selectedTest != -1)
                            {
                                FCurrTest = FTestMgr[selectedTest];
                                FCurrTest.ReStart();
                            }
                        }
                        else
                        {
                            FCurrTest.Tap(gs.Position);
                        }
                    }
                    else if ((FCurrTest.Status == TGameStatus.Completed) || (FCurrTest.Status == TGameStatus.Failed))
                    {

                        // On the result screen only the two button rectangles respond: Play again
                        // restarts the same test, Return goes to the first test, and taps
                        // elsewhere are ignored.
                        if (FPlayAgain.Rect.Contains((int)(gs.Position.X), (int)(gs.Position.Y)))
                        {
                            FCurrTest.ReStart();
                        }
                        else if (FReturnFirst.Rect.Contains((int)(gs.Position.X), (int)(gs.Position.Y)))
                        {
                            FTestMgr.First();
                            FCurrTest = FTestMgr.CurrentTest;
                            FCurrTest.ReStart();
                        }
                    }
                }
            }

            base.Update(gameTime);
        }

        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.CornflowerBlue);
            spriteBatch.Begin();
            switch (FCurrTest.Status)
            {
                case TGameStatus.Ready:
                case TGameStatus.Processing:
                    // Hidden objects stay in the list and are skipped here, so a test can hide and
                    // show them without rebuilding the list.
                    for (int i = 0; i < FCurrTest.Count; i++)
                    {
                        TDrawingObj o = FCurrTest[i];
                        if (o.visible)
                            spriteBatch.Draw(o.t2d, o.rect, Color.White);
                    }
                    // The description shows only before the test starts, 50 px above the bottom of
                    // the screen.
                    if (FCurrTest.Status==TGameStatus.Ready)
                        spriteBatch.DrawString(FMyFont, FCurrTest.Description.FromCulture(), new Vector2(0, graphics.GraphicsDevice.Viewport.Height - 50), Color.White);
                    if (FCurrTest.TimeHint!=null)
                    {
                        // The hint is right-aligned 5 px from the edge: a 120 px wide string on an
                        // 800 px viewport starts at x = 675.
                        Vector2 size=FTimeFont.MeasureString(FCurrTest.TimeHint);
                        spriteBatch.DrawString(FTimeFont, FCurrTest.TimeHint, new Vector2(graphics.GraphicsDevice.Viewport.Width - size.X - 5, 5), Color.White);
                    }
                    // GameText is optional; a test without it leaves it null, and nothing is
                    // drawn.
                    if (FCurrTest.GameText!=null)
                    {
                        spriteBatch.DrawString(FMyFont, FCurrTest.GameText.Text.FromCulture(), FCurrTest.GameText.Location, Color.White);
                    }
                    break;
                case TGameStatus.Completed:
                case TGameStatus.Failed:
                    // A best score of 100000 ms or more is shown as no record yet, so only shorter
                    // times are printed.
                    if (FCurrTest.BestScore.TotalMilliseconds < 100000)
                        spriteBatch.DrawString(FMyFont, string.Format("最佳记录: {0} ms|Best record: {0} ms", FCurrTest.BestScore.TotalMilliseconds).FromCulture(), new Vector2(250, 10), Color.White);
                    else
                        spriteBatch.DrawString(FMyFont, "还没有最佳记录.|No best record yet.".FromCulture(), new Vector2(250, 10), Color.White);
                    // Failed shows the test's failure message where Completed shows the current
                    // score, both at (250, 60).
                    if (FCurrTest.Status == TGameStatus.Failed)
                    {
                        spriteBatch.Draw(FFailed.CurrentTexture, FFailed.Rect, Color.White);
                        spriteBatch.DrawString(FMyFont, FCurrTest.FailedMsg.FromCulture(), new Vector2(250, 60), Color.White);
                    }
                    else
                    {
                        spriteBatch.Draw(FCompleted.CurrentTexture, FCompleted.Rect, Color.White);
                        spriteBatch.DrawString(FMyFont, string.Format("当前记录: {0} ms|Current record: {0} ms", FCurrTest.CurrentScore.TotalMilliseconds).FromCulture(), new Vector2(250, 60), Color.White);
                    }
                    spriteBatch.Draw(FReturnFirst.CurrentTexture, FReturnFirst.Rect, Color.White);

                    spriteBatch.Draw(FPlayAgain.CurrentTexture, FPlayAgain.Rect, Color.White);
                    // Draws the texture of the test's first object centered on screen with integer
                    // division: a 100x80 image on 800x480 lands at (350, 200).
                    spriteBatch.Draw(FCurrTest[0].t2d, new Rectangle((graphics.GraphicsDevice.Viewport.Width - FCurrTest[0].t2d.Width) / 2, (graphics.GraphicsDevice.Viewport.Height - FCurrTest[0].t2d.Height) / 2, FCurrTest[0].t2d.Width, FCurrTest[0].t2d.Height), Color.White);
                    break;
                default:
                    break;
            }
            spriteBatch.End();

            base.Draw(gameTime);
        }
        
    }
    /// <summary>
    /// 字母数字字符串的简单扩展
    /// </summary>
    public static class TExtGameString
    {
        /// <summary>
        /// Bilingual strings hold a Chinese half and an English half separated by '|'. Empty pieces
        /// are dropped before counting, so exactly two non-empty pieces are needed: "A|B" gives A
        /// in Chinese culture and B otherwise, while "A", "|B" or "A|B|C" come back unchanged.
        /// </summary>
        public static string FromCulture(this string text)
        {
            string[] strs=text.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            if (strs.Length == 2)
            {
                if (TCultureInfo.IsChinese)
                    return strs[0];
                else
                    return strs[1];
            }
            else
                return text;
        }
    }
}
