/*
 * Checks the start menu, either by feeding keyboard and mouse states to game.Step frame by frame
 * or by calling Menu.Move directly, which returns true only on the choices that quit.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Xunit;

public class MenuTests
{
    [Fact]
    public void KeysMoveOncePerPressAndEnterStartsTheGame()
    {
        using var game = Play.NewGame();
        // Down held for two frames moves once, to Credits; Up brings it back to Start
        game.Step(new KeyboardState(Keys.Down), default);
        game.Step(new KeyboardState(Keys.Down), default);
        game.Step(default, default);
        game.Step(new KeyboardState(Keys.Up), default);
        // Enter on Start hides the menu, and the next frame runs without it.
        game.Step(new KeyboardState(Keys.Enter), default);

        Assert.False(game.Menu.IsVisible);
        game.RunOneFrame();
    }

    [Fact]
    public void AClickOnAnOptionPicksItAndEscapeQuits()
    {
        using var game = Play.NewGame();
        bool exited = false;
        game.Exiting += (sender, args) => exited = true;
        int lineSpacing = Play.Private<SpriteFont>(game.Menu, "Font").LineSpacing;
        // The second option sits one font line plus 5 pixels below the first, which is at y 250.
        var credits = new Point(460, 250 + lineSpacing + 5);

        // A press and then a release over Credits pick it, so the first Escape only leaves the
        // credits and Exiting is raised only on the second.
        game.Step(default, Play.Mouse(credits, true));
        game.Step(default, Play.Mouse(credits, false));
        game.Step(new KeyboardState(Keys.Escape), default);
        game.RunOneFrame();
        Assert.False(exited);

        game.Step(new KeyboardState(Keys.Escape), default);
        game.RunOneFrame();
        Assert.True(exited);
    }

    [Fact]
    public void TheOptionsWrapAroundAtBothEnds()
    {
        using var game = Play.NewGame();
        // Up from the first option wraps to the last, and Enter there returns true, the quit
        // result.
        game.Menu.Move(Keys.Up);
        Assert.True(game.Menu.Move(Keys.Enter));

        // Down from the last option wraps back to Start, whose Enter returns false and hides the
        // menu.
        game.Menu.Move(Keys.Down);
        Assert.False(game.Menu.Move(Keys.Enter));
        Assert.False(game.Menu.IsVisible);
    }

    [Fact]
    public void EscapeInTheCreditsOnlyLeavesThem()
    {
        using var game = Play.NewGame();
        game.Menu.Move(Keys.Down);
        Assert.False(game.Menu.Move(Keys.Enter));
        // The first Escape closes the credits and keeps the menu shown, and only the second
        // returns true.
        Assert.False(game.Menu.Move(Keys.Escape));
        Assert.True(game.Menu.IsVisible);
        Assert.True(game.Menu.Move(Keys.Escape));
    }
}
