// Stand-in for Windows Phone's GameTimer and GameTimerEventArgs (Microsoft.Xna.Framework), which
// MonoGame does not have: Update fires every UpdateInterval from Start until Stop.
using System;
using System.Threading;

namespace Microsoft.Xna.Framework
{
    public class GameTimerEventArgs : EventArgs
    {
    }

    public class GameTimer
    {
        private Timer FTimer;

        public TimeSpan UpdateInterval { get; set; }

        public event EventHandler<GameTimerEventArgs> Update;

        public GameTimer()
        {
            FTimer = new Timer(Tick);
        }

        public void Start()
        {
            FTimer.Change(UpdateInterval, UpdateInterval);
        }

        public void Stop()
        {
            FTimer.Change(Timeout.Infinite, Timeout.Infinite);
        }

        private void Tick(object state)
        {
            EventHandler<GameTimerEventArgs> handler = Update;
            if (handler != null)
            {
                handler(this, new GameTimerEventArgs());
            }
        }
    }
}
