/*
 * Holds an English texture, an optional Chinese texture and a placement rectangle. CurrentTexture
 * returns the Chinese texture only when the culture is Chinese and that texture was loaded, and
 * the English one otherwise.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

namespace ReactionTest
{
    /// <summary>
    /// 根据语言选择不同的资源
    /// </summary>
    public class TCulturedTexture2D
    {
        Texture2D FCnTexture;
        Texture2D FEnTexture;
        Rectangle FRectangle = new Rectangle();
        public Rectangle Rect
        {
            get { return FRectangle; }
            set { FRectangle = value; }
        }
        public void Load(ContentManager content, string entexture, string cntexture)
        {
            FEnTexture = content.Load<Texture2D>(entexture);
            FCnTexture = content.Load<Texture2D>(cntexture);
        }
        /// <summary>
        /// Loading a single texture leaves the Chinese texture as it was, which is null if it was
        /// never loaded, so CurrentTexture then falls back to English.
        /// </summary>
        public void Load(ContentManager content, string texture)
        {
            FEnTexture = content.Load<Texture2D>(texture);
        }
        /// <summary>
        /// 根据当前语言选择资源类型
        /// </summary>
        public Texture2D CurrentTexture
        {
            get
            {
                Texture2D result = FEnTexture;
                if ((TCultureInfo.IsChinese) && (FCnTexture != null))
                    result = FCnTexture;
                return result;
            }
        }
    }
}
