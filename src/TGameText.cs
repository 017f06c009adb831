/*
 * Mutable text label with a string, screen position and colour; it starts as empty white text at
 * the origin.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ReactionTest
{
   public class TGameText
    {
       public string Text = "";

   
        public Vector2 Location = new Vector2();

     
        public Color Color = Color.White; 
    }
}
