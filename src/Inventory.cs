using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

public class Inventory : BaseGameComponent
{
    // inventory tiles for each inventory tile flags
    private enum LayoutFlags
    {
        noTile,
        emptyTile, 
        usedTile
    }

    public int[] Dimensions { get; set; }
    public string Name;
    // layout indexes dimensions backwards
    public int[,] Layout;
    public int[,] ContentLocation;
    public Vector2 StartPosition;
    public List<Item> Content;
    public Inventory(string name, int id, int[] dimensions, Texture2D texture, float scale = 1):base(id, texture, scale)
    {
        Dimensions = dimensions;
        Name = name;
        Content = new List<Item>();
        Layout = new int[dimensions[1], dimensions[0]];
        ContentLocation = new int[dimensions[1], dimensions[0]];
        for (int y = 0; y < dimensions[1]; y++)
        {
            for (int x = 0; x < dimensions[0]; x++)
            {
                Layout[y, x] = (int)LayoutFlags.emptyTile;
            }
        }
    }

    /// <summary>
    /// The item covers the tiles ending at the given corner and reaching back by its size, so a 2x3
    /// item at (4,5) takes x 3 to 4 and y 3 to 5.
    /// </summary>
    private void AdjustTiles(int itemLocationx, int itemLocationY, Item item)
    {
        var flag = (int)LayoutFlags.usedTile;
        for (int x = itemLocationx - (item.Dimensions[0] - 1); x <= itemLocationx; x++)
        {
            for (int y = itemLocationY - (item.Dimensions[1] - 1); y <= itemLocationY; y++)
            {
                Layout[y, x] = flag;
                ContentLocation[y,x] = item.ID;
            }
        }
    }

    /// <summary>
    /// The search starts at the given tile, and Layout must hold emptyTile for every free tile.
    /// </summary>
    private bool FitItem(Item item, int startX, int startY)
    {
        int width = item.Dimensions[0];
        int height = item.Dimensions[1];
        bool rot = item.IsRotated;
        int freeTileCount = 0;
        var previousYPosition = 0;

        if (!rot)
        {
            // in y
            for (int x = startX; x < this.Dimensions[0]; x++)
            {
                // in x
                for (int y = startY; y < this.Dimensions[1]; y++)
                {
                    // counter for the free tiles next to each other
                    if (this.Layout[y, x] == (int)LayoutFlags.emptyTile) {
                        freeTileCount++; 
                    }
                    // counter resets after a blockade was encountered
                    else if(freeTileCount != (width * height))
                    {
                        freeTileCount = 0;
                    }

                    // pushes the item into the x position once no blockade on y axis is encountered;
                    // an item one tile wide needs no next x line
                    if (freeTileCount == height && width > 1)
                    {
                        if(y == (height - 1))
                        {
                            break;
                        }
                        startY = y - (height - 1);
                        break;

                    }
                    // if the y pos was not adviced the item can be added at this startpos
                    if (freeTileCount == (width * height))
                    {
                        item.Position = new Vector2(StartPosition.X + ((x-1) * (200 * Scale)) + item.AdjustedWidth * item.Scale, StartPosition.Y + ((y+1) * 200 * Scale));
                        AdjustTiles(x, y, item);
                        return true;
                    }
                    // Count ajustment after encounting a blockade
                    if (freeTileCount == (width * height) &&  previousYPosition != y)
                    {
                        freeTileCount -= Math.Abs(previousYPosition - y);
                    }
                }
                // reset the freetile count for new x line to check because no free tile was encounterd count wasnt reset earlier
                if (freeTileCount != height)
                {
                    freeTileCount = 0;
                }

            }
        }
        else
        {
            // in x Dimensions
            for (int y = startY; y < this.Dimensions[1]; y++)
            {
                // in y Dimensions
                for (int x = startX; x < this.Dimensions[0]; x++)
                {
                    // counter for the free tiles next to each other
                    if (this.Layout[y, x] == (int)LayoutFlags.emptyTile)
                    {
                        freeTileCount++;
                    }
                    // counter resets after a blockade was encountered
                    else if (freeTileCount != (width * height))
                    {
                        freeTileCount = 0;
                    }

                    // pushes the item into the x position once a blockade on x axis is encountered;
                    // the next y line starts where the free tiles began, and an item one tile high
                    // needs none
                    if (freeTileCount == width && height > 1)
                    {
                        startX = x - (width - 1);
                        break;

                    }
                    // if the y pos was not adviced the item can be added at this startpos
                    if (freeTileCount == (width * height))
                    {
                        item.Position = new Vector2(StartPosition.X + ((x+1) * (200 * Scale)) - item.AdjustedWidth * item.Scale, StartPosition.Y + ((y + 1) * 200 * Scale));
                        item.Rotation = MathHelper.ToRadians(90);
                        AdjustTiles(x, y, item);
                        return true;
                    }
                    
                }
                // reset the freetile count for new x line to check because no free tile was encounterd count wasnt reset earlier
                if (freeTileCount != width)
                {
                    freeTileCount = 0;
                }

            }
        }
        return false;
    }
    // hand over the id to extract the item
    public Item ExtractItem(int id)
    {
        Item item = this.Content.Find(x => x.ID == id);
        var flag = (int)LayoutFlags.emptyTile;

        // get all values for the tiles were those items are and set the flag back to show an empty tile
        for (int x = 0; x < this.Dimensions[0]; x++)
        {
            for (int y = 0; y < this.Dimensions[1]; y++)
            {
                if(ContentLocation[y,x] == id)
                {
                    // A ContentLocation of 0 means no item, so an item with id 0 would match every
                    // unused tile.
                    ContentLocation[y,x] = 0;
                    Layout[y, x] = flag;
                }
            }
        }

        Content.Remove(item);
        return item;
    }

    public bool AddItem(Item newItem, int x = 0, int y = 0)
    {
        if (FitItem(newItem, x, y))
        {
            this.Content.Add(newItem);
            // owner gets set differentrly once it really comes into an inventory
            newItem.OwnerId = this.OwnerId;
            return true;
        }
        return false;
    }
    /// <summary>
    /// Items are placed in order and the method stops at the first null or one that does not fit,
    /// leaving earlier items in place.
    /// </summary>
    public bool AddMultibleItems(Item[] newItems, int x=0, int y=0)
    {
        foreach(Item item in newItems)
        {
            if (item != null && FitItem(item, x, y))
            {
                this.Content.Add(item);
                // owner gets set differentrly once it really comes into an inventory
                item.OwnerId = this.OwnerId;
            }
            else
            {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// This gives the first empty tile under the position, with tile set to x then y, and false
    /// over a used tile or a gap.
    /// </summary>
    public bool GetTileAt(Vector2 position, out int[] tile)
    {
        // for the debugger at first
        tile = new int[2];
        Rectangle hitBox;
        Vector2 tilePos = new Vector2(this.StartPosition.X, this.StartPosition.Y);

        for (int x = 0; x < Dimensions[0]; x++)
        {
            for (int y = 0; y < this.Dimensions[1]; y++)
            {
                // The tile is a square whose side is the texture height, and the same height is
                // used to step along x when drawing.
                hitBox = new Rectangle((int)tilePos.X, (int)tilePos.Y, (int)(this.Texture.Height * this.Scale), (int)(this.Texture.Height * this.Scale));
                if (hitBox.Contains(position) && this.Layout[y, x] == (int)LayoutFlags.emptyTile)
                {
                    // for debugging yet idnfying each tile
                    tile[0] = x;
                    tile[1] = y;
                    Console.WriteLine(tile[0].ToString() + tile[1].ToString());
                    return true;
                }
                tilePos.Y += this.Texture.Height * this.Scale;
            }
            tilePos.X += this.Texture.Height * this.Scale;
            tilePos.Y = this.StartPosition.Y;
        }
        return false;
    }
    public void DrawInventory(SpriteBatch _spriteBatch)
    {
        byte column = 0;
        _spriteBatch.Begin();
        Vector2 pos = StartPosition;
        // A foreach over a 2D array visits each row in turn, so the column counter wraps at
        // Dimensions[0], the width.
        foreach (var tile in this.Layout)
        {
            if (column == Dimensions[0])
            {
                column = 0;
                pos.Y += this.Texture.Height * this.Scale;
                pos.X = this.StartPosition.X;
            }
            switch (tile)
            {
                // A gap still takes up space but is not drawn.
                case (int)LayoutFlags.noTile:
                    pos.X += this.Texture.Height * this.Scale;
                    column++;
                    break;
                case (int)LayoutFlags.emptyTile:
                    _spriteBatch.Draw(this.Texture, pos, null, Color.White, 0, Vector2.Zero, this.Scale, SpriteEffects.None, 0);
                    pos.X += this.Texture.Height * this.Scale;
                    column++;
                    break;
                case (int)LayoutFlags.usedTile:
                    _spriteBatch.Draw(this.Texture, pos, null, Color.Gray, 0, Vector2.Zero, this.Scale, SpriteEffects.None, 0);
                    pos.X += this.Texture.Height * this.Scale;
                    column++;
                    break;
            }
        }
        foreach (var item in this.Content)
        {
            // The origin is set to the texture's full size, so item Position is its lower right
            // corner.
            _spriteBatch.Draw(item.Texture, item.Position, null, Color.White, item.Rotation, new Vector2(item.Texture.Width, item.Texture.Height), item.Scale, SpriteEffects.None, 0);
        }
        _spriteBatch.End();
    }
}
