/*
 * Shows a title screen with the logo on the left and, beside it, either a three-entry option list
 * or a credits text. UpdateChoosen moves the shared selection index to the option under the mouse.
 * Move handles the arrow, Enter and Escape keys and returns true for the Exit entry or for Escape
 * outside the credits. DrawMenu reads the same index and the credits flag every frame, so hover
 * boxes and drawn text agree only while both use the same layout constants.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

class Menu
{
    /// <summary>
    /// Gap in pixels between the scaled logo's right edge and the option text; VertikalOffset is
    /// the y of the first option row, and Scale shrinks the logo and the credits text.
    /// </summary>
    private readonly int HorizontalOffset = 50;
    private readonly int VertikalOffset = 250;
    private readonly float Scale = 0.4f;

    private Texture2D Logo;
    private string[] Options;
    private string[] OptionsChoosen;
    private string Credits;
    private Color[] OptionsColor;
    /// <summary>
    /// Index of the highlighted option, kept in 0 to Options.Length - 1; it starts at 0, so Start
    /// is selected first.
    /// </summary>
    private int Optionchoosen;

    public bool IsVisible;
    private bool IsInCedits;

    private SpriteFont Font;

    public Menu(Texture2D logo, SpriteFont font)
    {
        IsVisible = true;
        IsInCedits = false;
        Font = font;
        Logo = logo;
        Credits = "MultiMediaTechnology / UAS\n" +
                  "     MultiMediaProjekt 1\n" +
                  "          Font by quillo\n" +
                  "  https://fonts.example/ \n" +
                  "            The Rest\n" +
                  "                by\n" +
                  "       me(Jonas Weber)\n";
        Options = new string[]
        {
            "     Start",
            "    Credits",
            "      Exit"
        };
        // Highlighted forms of Options, drawn in place of the entry at the same index while that
        // entry is selected.
        OptionsChoosen = new string[]
        {
            " -->Start<--",
            "-->Credits<--",
            "  -->Exit<--"
        };
        // Index 0 is the white used for the selected entry and the credits, index 1 the grey used
        // for the other entries.
        OptionsColor = new Color[]
        {
            new Color(255, 255, 255),
            new Color(191, 191, 191)
        };
    }

    /// <summary>
    /// Selects an option and returns true when the mouse is inside that option's box; over no box
    /// it returns false and keeps the old selection. Boxes take the plain text's size, so the wider
    /// highlighted text can reach past its box. Example: a 500-pixel logo and LineSpacing 30 put
    /// option 1 at x 250, y 281.
    /// </summary>
    public bool UpdateChoosen(MouseState mState)
    {
        int Optioncounter;
        Vector2 MeasuredString;
        Rectangle CurrentRect;

        Optioncounter = 0;
        foreach (string option in Options)
        {
            MeasuredString = Font.MeasureString(option);
            // The hit box must use the same origin as DrawMenu: x = scaled logo width plus
            // HorizontalOffset, y = VertikalOffset plus one line per option. Changing either side
            // alone makes hover and drawing disagree.
            CurrentRect = new Rectangle(
                new Vector2(Logo.Width * Scale + HorizontalOffset, VertikalOffset + Font.LineSpacing * Optioncounter + 1).ToPoint(),
                MeasuredString.ToPoint());
            if (CurrentRect.Contains(mState.Position))
            {
                Optionchoosen = Optioncounter;
                return true;
            }
            Optioncounter++;
        }
        return false;
    }

    public bool Move(Keys key)
    {
        if (key == Keys.Up)
        {
            // Up past the first entry wraps to the last and Down past the last wraps to the first,
            // so Up from 0 gives 2.
            Optionchoosen--;
            if (Optionchoosen < 0)
            {
                Optionchoosen = Options.Length - 1;
            }
        }
        else if (key == Keys.Down)
        {
            Optionchoosen++;
            if (Optionchoosen > Options.Length - 1)
            {
                Optionchoosen = 0;
            }
        }
        else if (key == Keys.Enter)
        {
            // Enter acts on the selection even while the credits are shown: Start hides the menu,
            // Credits switches the view and Exit returns true.
            switch (Optionchoosen)
            {
                case 0:
                    IsVisible = false;
                    break;
                case 1:
                    IsInCedits = true;
                    break;
                case 2:
                    return true;
                default:
                    break;
            }
        }
        else if (key == Keys.Escape)
        {
            // Escape first leaves the credits and returns false; only outside the credits does it
            // return true.
            if (IsInCedits)
            {
                IsInCedits = !IsInCedits;
            }
            else
            {
                return true;
            }
        }
        return false;
    }

    public void DrawMenu(SpriteBatch _spriteBatch)
    {
        _spriteBatch.Begin();
        _spriteBatch.Draw(Logo, new Vector2(0, 150), null, Color.White, 0, new Vector2(0, 0), Scale, SpriteEffects.None, 0);
        if (!IsInCedits)
        {
            // Options and OptionsChoosen are indexed in parallel, so both keep the same length.
            for (int i = 0; i < Options.Length; i++)
            {
                if (i == Optionchoosen)
                {
                    _spriteBatch.DrawString(Font, OptionsChoosen[i], new Vector2(Logo.Width * Scale + HorizontalOffset, VertikalOffset + Font.LineSpacing * i + 1), OptionsColor[0], 0, Vector2.Zero, 1, SpriteEffects.None, 0);
                }
                else
                {
                    _spriteBatch.DrawString(Font, Options[i], new Vector2(Logo.Width * Scale + HorizontalOffset, VertikalOffset + Font.LineSpacing * i + 1), OptionsColor[1], 0, Vector2.Zero, 1, SpriteEffects.None, 0);
                }
            }
        }
        else
        {
            // Credits start at the first option's position and use the logo's Scale instead of
            // full size.
            _spriteBatch.DrawString(Font, Credits, new Vector2(Logo.Width * Scale + HorizontalOffset, VertikalOffset), OptionsColor[0], 0, Vector2.Zero, Scale, SpriteEffects.None, 0);
        }
        _spriteBatch.End();
    }
}
