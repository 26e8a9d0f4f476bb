/// <summary>
/// Starts the game and runs it until the window is closed or the menu quits.
/// </summary>
static class Program
{
    static void Main()
    {
        using var game = new Game1();
        game.Run();
    }
}
