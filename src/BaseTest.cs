/*
 * Base for a timed test stage: it keeps a list of drawing objects exposed through the indexer and
 * Count, a current and a best TimeSpan score, and a status that ReStart sets to Ready, Complete to
 * Completed and Failed to Failed. Init must run before ViewPort is read, and Load fills the two
 * sound effects that the play methods skip while they are null. Subclasses supply Tap and
 * TimeHint.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace ReactionTest
{
    public abstract class BaseTest
    {
        protected List<TDrawingObj> FDrawingObjs = new List<TDrawingObj>();
        protected TimeSpan FCurrentScore= new TimeSpan();
        /// <summary>
        /// Best score starts at 1000 seconds, so the first positive score passed through Complete
        /// beats it and replaces it.
        /// </summary>
        protected TimeSpan FBestScore= TimeSpan.FromSeconds(1000);
        protected TGameStatus FStatus;
        protected SoundEffect FClickSound=null;
        protected SoundEffect FErrorSound=null;

        private GraphicsDeviceManager FGraphics;
        private string FDescription = "";
        private bool FIsStageSelector;
        protected TGameText FGameText;
        private string FFailedMsg;
        public BaseTest()
        {
            FIsStageSelector  = false;
        }
        public BaseTest(bool isselector)
        {
            FIsStageSelector = isselector;
        }
        public Viewport ViewPort
        {
            get
            {
                // Reading this before Init stores the graphics manager throws a
                // NullReferenceException.
                return FGraphics.GraphicsDevice.Viewport;
            }
        }
        public string Description{get{return FDescription;}set{FDescription=value;}}
        public TGameStatus Status{get{return FStatus;}}
        public TimeSpan CurrentScore{get{return FCurrentScore;}}
        public TimeSpan BestScore{get{return FBestScore;}}
        public TGameText GameText {get{ return FGameText;} }
        public string FailedMsg { get { return FFailedMsg; } }
        public bool IsStageSelector { get{ return FIsStageSelector;} }
        public abstract string TimeHint {get;}
        public void PlayErrorSound()
        {
            if(FErrorSound!=null)
            {
                // A fire-and-forget instance per call, recycled by the sound itself, lets
                // overlapping sounds play together instead of restarting one shared sound.
                this.FErrorSound.Play();
            }
        }
        public void PlayClickSound()
        {
            if(FClickSound!=null)
            {
                this.FClickSound.Play();
            }
        }
        public virtual void Init(GraphicsDeviceManager graphics)
        {
           FGraphics=graphics;
        }
        public virtual void Load(ContentManager Content)
        {
            this.FErrorSound=Content.Load<SoundEffect>("errorsound");
            this.FClickSound=Content.Load<SoundEffect>("clicksound");

        }
        public virtual void UnLoad()
        {

        }
        /// <summary>
        /// Subclasses may override this together with Count to expose objects that are not in
        /// FDrawingObjs.
        /// </summary>
        public virtual TDrawingObj this[int i]
        {
            get
            {
                return FDrawingObjs[i];
            }
        }
        public virtual int Count{ get{return FDrawingObjs.Count;}}
        public abstract void Tap(Vector2 v);
        public virtual int Tap2(Vector2 v)
        {
            // Returns -1 unless a subclass overrides it.
            return -1;
        }
        public virtual void ReStart()
        {
            FStatus=TGameStatus.Ready;
        }
        public void Complete()
        {
            // A zero or negative score never becomes the best. For example, 0 ms leaves 1000 s in
            // place, while 850 ms against 1000 s replaces it. Status becomes Completed either way.
            if(FCurrentScore<FBestScore &&  FCurrentScore.TotalMilliseconds>0)
            {
               FBestScore=FCurrentScore;
            }
            FStatus= TGameStatus.Completed;
        }
        protected void Failed(string msg)
        {
            FStatus = TGameStatus.Failed;
            // The message is kept for callers to read through FailedMsg until the next failure
            // overwrites it.
            FFailedMsg = msg;
            PlayErrorSound();
        }
    }
}
