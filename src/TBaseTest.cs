/*
 * Shared base for the reaction tests and the stage selector. It holds the drawing objects that
 * tests place and expose through the indexer and Count, plus the game status, the current and best
 * scores, and the click and error sounds. Init must run before Load or anything that reads
 * ViewPort, because it stores the graphics manager. ReStart sets the status to Ready; subclasses
 * then move it to Processing and end with Complete or Failed. The best score is read from
 * TAchievementMgr at construction and written back by Complete.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace ReactionTest
{
    public abstract class TBaseTest
    {
        protected TGameStatus FStatus;
        protected SoundEffect FClickSound;
        protected SoundEffect FErrorSound;
        private GraphicsDeviceManager FGraphics;
        private string FDescription = "";

        private bool FIsStageSelector;
        protected List<TDrawingObj> FDrawingObjs = new List<TDrawingObj>();

        protected TimeSpan FCurrentScore = new TimeSpan();
        /// <summary>
        /// A sentinel best of 1000 seconds, so any real positive score beats it until a saved value
        /// replaces it.
        /// </summary>
        protected TimeSpan FBestScore = TimeSpan.FromSeconds(1000);

        /// <summary>
        /// Keys the saved best in TAchievementMgr; Complete never saves for ids of zero or below.
        /// </summary>
        protected int FGameId = -1;
        protected TGameText FGameText;
        private string FFailedMsg;

        public TBaseTest(int gameid)
        {
            FGameId = gameid;
            FIsStageSelector = false;
            GetBestScoreFromSavedAchievement();
        }

        public int GameId
        {
            get { return FGameId; }
        }

        public TGameText GameText
        {
            get { return FGameText; }
        }

        public string FailedMsg
        {
            get { return FFailedMsg; }
        }

        /// <summary>
        /// A saved value above zero is read as milliseconds; zero or less keeps the 1000-second
        /// sentinel.
        /// </summary>
        private void GetBestScoreFromSavedAchievement()
        {
           var s =  TAchievementMgr.Instance[FGameId];

           if (s > 0)
           {
               FBestScore = TimeSpan.FromMilliseconds(s);
           }
        }

        public bool IsStageSelector
        {
            get { return FIsStageSelector; }
        }

        /// <summary>
        /// Same as the id-only constructor, except the caller chooses the selector flag;
        /// StageSelect passes true.
        /// </summary>
        public TBaseTest(bool isselector, int gameid)
        {
            FIsStageSelector = isselector;
            FGameId = gameid;
            GetBestScoreFromSavedAchievement();
        }

        public Viewport ViewPort
        {
            get
            {
                // FGraphics is null until Init runs, so reading this earlier throws.
                return FGraphics.GraphicsDevice.Viewport;
            }
        }

        public string Description
        {
            get { return FDescription; }
            set { FDescription = value; }
        }

        public abstract string TimeHint { get; }

        public TGameStatus Status
        {
            get
            {
                return FStatus;
            }
        }

        public TimeSpan CurrentScore
        {
            get
            {
                return FCurrentScore;
            }
        }

        public TimeSpan BestScore
        {
            get
            {
                return FBestScore;
            }
        }

        public virtual TDrawingObj this[int i]
        {
            get { return FDrawingObjs[i]; }
        }

        public virtual int Count
        {
            get
            {
                return FDrawingObjs.Count;
            }
        }

        /// <summary>
        /// Each call plays a fire-and-forget instance that the sound itself recycles, so sounds can
        /// overlap; with no Load call the fields are null and nothing plays.
        /// </summary>
        public void PlayErrorSound()
        {
            if (FErrorSound != null)
            {
                FErrorSound.Play();
            }
        }

        public void PlayClickSound()
        {
            if (FClickSound != null)
            {
                FClickSound.Play();
            }
        }

        public virtual void Init(GraphicsDeviceManager graphics)
        {
            FGraphics = graphics;
        }

        /// <summary>
        /// Loads the two sounds shared by all tests; subclasses call this first and then add their
        /// own objects.
        /// </summary>
        public virtual void Load(ContentManager Content)
        {
            FErrorSound = Content.Load<SoundEffect>("errorsound");
            FClickSound = Content.Load<SoundEffect>("clicksound");
        }

        public virtual void UnLoad()
        {
        }

        public abstract void Tap(Vector2 v);

        /// <summary>
        /// StageSelect overrides this to return a stage number; the default -1 means nothing was
        /// hit.
        /// </summary>
        public virtual int Tap2(Vector2 v)
        {
            return -1;
        }

        public virtual void ReStart()
        {
            FStatus = TGameStatus.Ready;
        }

        /// <summary>
        /// Example: against the 1000-second sentinel, a 2.5 s score becomes the new best and 2500
        /// is saved. A later 3 s score changes neither. A zero score fails both checks and is
        /// ignored.
        /// </summary>
        public void Complete()
        {
            if (FCurrentScore < FBestScore && FCurrentScore.TotalMilliseconds > 0)
            {
                FBestScore = FCurrentScore;
            }

            FStatus = TGameStatus.Completed;
            // Saves when a positive score ties or beats the best, so on a new record the best just
            // assigned is written and the 1000-second sentinel never is; the selector's id 0 is
            // never saved.
            if (GameId > 0 && FCurrentScore <= FBestScore && FCurrentScore.TotalMilliseconds > 0)
            {
                TAchievementMgr.Instance[GameId] = (int)FBestScore.TotalMilliseconds;
                TAchievementMgr.Instance.SaveAchievements();
            }
        }

        /// <summary>
        /// Records the message for FailedMsg and plays the error sound; the scores are left as they
        /// were.
        /// </summary>
        protected void Failed(string msg)
        {
            FStatus = TGameStatus.Failed;
            FFailedMsg = msg;
            PlayErrorSound();
        }
    }
}
