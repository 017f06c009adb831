// Stand-in for the phone's touch screen: MonoGame's desktop build never feeds TouchPanel, so each
// press and release of the left mouse button is handed to it as one finger, through MonoGame's
// internal TouchPanel.AddEvent(int id, TouchLocationState state, Vector2 position).
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;

namespace ReactionTest
{
    public class TMouseTouch : GameComponent
    {
        private static readonly MethodInfo FAddEvent = typeof(TouchPanel).GetMethod("AddEvent", BindingFlags.Static | BindingFlags.NonPublic, null, new[] { typeof(int), typeof(TouchLocationState), typeof(Vector2) }, null);
        private ButtonState FLastButton = ButtonState.Released;

        public TMouseTouch(Game game)
            : base(game)
        {
        }

        public override void Update(GameTime gameTime)
        {
            MouseState mouse = Mouse.GetState();
            if (mouse.LeftButton != FLastButton)
            {
                FLastButton = mouse.LeftButton;
                TouchLocationState state = (FLastButton == ButtonState.Pressed) ? TouchLocationState.Pressed : TouchLocationState.Released;
                FAddEvent.Invoke(null, new object[] { 1, state, new Vector2(mouse.X, mouse.Y) });
            }
            base.Update(gameTime);
        }
    }
}
