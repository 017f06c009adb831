/*
 * Runs the game with left mouse clicks fed in as touches, and disposes the game when Run returns.
 */
namespace ReactionTest
{
    public static class Program
    {
        static void Main()
        {
            using (ReactionTestGame game = new ReactionTestGame())
            {
                game.Components.Add(new TMouseTouch(game));
                game.Run();
            }
        }
    }
}
