using System.Collections.Generic;
using System.Reflection;
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

// One Game at a time: MonoGame keeps a single window and graphics device.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the real Game1 as a player does: every key and mouse button goes through Game1.Step,
/// one call a frame.
/// </summary>
static class Play
{
    /// <summary>A new game, run one frame, so its content is loaded and the menu is drawn.</summary>
    public static Game1 NewGame()
    {
        var game = new Game1();
        game.RunOneFrame();
        return game;
    }

    /// <summary>A new game past the menu, with the story typed out and the room waiting.</summary>
    public static Game1 InRoom()
    {
        var game = NewGame();
        Type(game, "\r");
        Frames(game, 600);
        return game;
    }

    public static void Frames(Game1 game, int count)
    {
        for (int i = 0; i < count; i++)
        {
            game.Step(default, default);
        }
    }

    /// <summary>
    /// Presses each character's key for one frame and lets ten frames pass, so the key's repeat
    /// timeout runs out ("\r" is Enter, "\b" is Backspace).
    /// </summary>
    public static void Type(Game1 game, string keys)
    {
        foreach (char key in keys)
        {
            game.Step(new KeyboardState((Keys)key), default);
            Frames(game, 10);
        }
    }

    /// <summary>Left button down at from, a right click on the way if asked, released at to.</summary>
    public static void Drag(Game1 game, Point from, Point to, bool turn = false)
    {
        game.Step(default, Mouse(from, true));
        if (turn)
        {
            game.Step(default, Mouse(to, true, true));
        }
        game.Step(default, Mouse(to, true));
        game.Step(default, Mouse(to, false));
    }

    public static MouseState Mouse(Point at, bool left, bool right = false)
    {
        return new MouseState(at.X, at.Y, 0, left ? ButtonState.Pressed : ButtonState.Released, ButtonState.Released,
            right ? ButtonState.Pressed : ButtonState.Released, ButtonState.Released, ButtonState.Released);
    }

    /// <summary>The centre of tile (x, y) of an inventory of 40 pixel tiles.</summary>
    public static Point Tile(Inventory inventory, int x, int y)
    {
        return (inventory.StartPosition + new Vector2(x * 40 + 20, y * 40 + 20)).ToPoint();
    }

    /// <summary>The text the room has typed onto the screen so far.</summary>
    public static string Shown(Room room)
    {
        return string.Concat(Private<LinkedList<StringBuilder>>(room, "CurrentText"));
    }

    public static T Private<T>(object owner, string name)
    {
        return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
    }
}
