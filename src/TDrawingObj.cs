/*
 * Mutable sprite record: texture, screen rectangle, visibility flag, a per-test integer and a free
 * tag.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
namespace ReactionTest
{
    public class TDrawingObj
    {
        public Texture2D t2d;
        /// <summary>
        /// A public field of struct type, so callers can change rect.Width or rect.X in place, as
        /// Test4 and Test5 do.
        /// </summary>
        public Rectangle rect;
        public bool visible;
        public int HitTimes;
        public object Tag;
    }
}
