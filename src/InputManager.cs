/*
 * A text box that turns key presses into a command string, limits how often each key repeats with
 * frame-count timeouts, and hands the string to the room on Enter. Typer writes the text and
 * starts the timeouts, and IndikatorAnimation, called once per update, counts them down and blinks
 * the cursor. DrawInputManager renders the box, the text and the cursor, using the shared
 * KeyTimeouts, CommandBuffer and Indikator.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Text;
using Microsoft.Xna.Framework.Input;

class InputManager : BaseGameComponent
{
    public StringBuilder CommandBuffer;
    public Rectangle HitBox
    {
        get
        {
            return new Rectangle(new Point((int)Position.X, (int)Position.Y), new Point((int)(Texture.Width * Scale), (int)(Texture.Height * Scale)));
        }
    }
    private string Indikator = "|";
    private readonly SpriteFont Font;
    // in frames 60 frames = 1 s
    private readonly int[,] KeyTimeouts;
    private int OwnTime;
    public InputManager(int id, Texture2D texture, SpriteFont font, Vector2 postition, float scale = 1) : base(id, texture, scale)
    {
        Font = font;
        OwnTime = 0;
        CommandBuffer = new StringBuilder();
        CommandBuffer.Append("");
        // The scale argument reaches the base constructor but is replaced here with 0.2685.
        Scale = 0.2685f;
        Position = postition;

        // for the key timeouts with a key value dictionary
        KeyTimeouts = new int[System.Enum.GetNames(typeof(Keys)).Length, 2];
        // Each row pairs a Keys value (column 0) with the frames left before that key may write
        // again (column 1), all starting at 0.
        for (int iteratorKeys = 0; iteratorKeys < KeyTimeouts.GetLongLength(0); iteratorKeys++)
        {
            // save the key values as int 
            KeyTimeouts[iteratorKeys, 0] = (int)System.Enum.GetValues(typeof(Keys)).GetValue(iteratorKeys);
            KeyTimeouts[iteratorKeys, 1] = 0;
        }
    }

    public void Typer(Keys key, Room room, Character[] characters)
    {
        bool found = false;
        bool write = false;
        var iterator = 0;
        // Scans the rows in order until it finds the key's row; each row passed on the way has its
        // timeout zeroed.
        while (found == false)
        {
            // iterate over the 2d dictonary and find the key valude and check if its timed out
            if (KeyTimeouts[iterator, 0] == (int)key)
            {
                // A key writes only when its timeout is 0; Back then waits 5 frames and every
                // other key 10, so a held Back repeats about twice as often.
                if (key != Keys.Back)
                {
                    found = true;
                    if (KeyTimeouts[iterator, 1] == 0)
                    {
                        write = true;
                        KeyTimeouts[iterator, 1] = 10;
                    }
                }
                else
                {
                    if (KeyTimeouts[iterator, 1] == 0)
                    {
                        write = true;
                        KeyTimeouts[iterator, 1] = 5;
                    }
                    found = true;
                }
            }
            else
            {
                KeyTimeouts[iterator, 1] = 0;
            }
            iterator++;
        }

        // in bounds of the pressed mappings
        if (write)
        {
            if (key >= Keys.A && key <= Keys.Z)
            {
                // Appending the Keys value writes its enum name, so Keys.A adds the capital letter
                // A.
                CommandBuffer.Append(key);
            }
            else
            {
                switch (key)
                {
                    
                    case Keys.Back:
                        if (CommandBuffer.Length != 0)
                        {
                            CommandBuffer.Remove(CommandBuffer.Length - 1, 1);
                        }
                        break;
                    case Keys.Space:
                        CommandBuffer.Append(" ");
                        break;
                    case Keys.Enter:
                        // The whole buffer goes to the room along with the characters and is then
                        // emptied.
                        room.EnterCommand(CommandBuffer.ToString(),characters);
                        CommandBuffer.Clear();
                        break;
                }
                
                // Digit keys are named D0 to D9, so the character after the D is the digit, e.g.
                // Keys.D7 appends 7.
                if (key >= Keys.D0 && key <= Keys.D9)
                {
                    // substring num in front
                    CommandBuffer.Append(key.ToString().Substring(1,1));
                }
            }
        }
    }

    public void IndikatorAnimation(bool canWrite)
    {
        // durchtickt den themeout
        for (int i = 0; i < this.KeyTimeouts.GetLongLength(0); i++)
        {
            // Counts each running key timeout down by one, never below zero.
            if (this.KeyTimeouts[i, 1] > 0)
            {
                this.KeyTimeouts[i, 1] -= 1;
            }
        }
        this.OwnTime++;
        // While writing is allowed, the cursor toggles between | and empty every 30 calls, half a
        // second at 60 frames per second; when it isn't, the cursor shows a blank.
        if(this.OwnTime >= 30 & canWrite)
        {
            if(Indikator == "|")
            {
                Indikator = "";
            }
            else
            {
                Indikator = "|";
            }
            this.OwnTime = 0;
        }else if (this.OwnTime < 30 && !canWrite)
        {
            Indikator = " ";
        }
    }
    public void DrawInputManager(SpriteBatch _spriteBatch)
    {
        _spriteBatch.Begin();
        _spriteBatch.Draw(Texture, Position, null, Color.White, 0, new Vector2(0,0), Scale, SpriteEffects.None, 0);
        _spriteBatch.DrawString(Font, CommandBuffer, Position + new Vector2(10,6), Color.White,0, Origin, 1, SpriteEffects.None, 0);
        // Placing the cursor at the measured width of the buffer text keeps it right after the
        // last character.
        _spriteBatch.DrawString(Font, Indikator, Position + new Vector2(10+Font.MeasureString(CommandBuffer.ToString()).X, 6), Color.White, 0, this.Origin, 1, SpriteEffects.None, 0);
        _spriteBatch.End();
    }
}
