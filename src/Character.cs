/*
 * Builds a player character from six body parts, six equipment slots around its field and a
 * backpack moved beside them, then summarises them through Stats into StatsString. The constructor
 * makes the slots before the body parts, because part positions read a slot's texture and scale,
 * and makes Stats last, because it needs both arrays. CheckIfDead and UpdateStats rebuild the
 * stats from the current state.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

class Character
{
    public Inventory CurrentInventory;
    public string Name
    {
        get; private set;
    }
    public BodyPart[] Body;
    public readonly int ID;
    public Vector2 Position;
    public ItemSlot[] ItemSlots;
    public Texture2D Field;
    public string StatsString;
    private Stats StatsManager;
    // order for order of battles
    public byte Order;

    public Character(string name,int id, Inventory backPack, Vector2 position, Texture2D[] partTextures, Texture2D[] itemSlotTexture, Texture2D fieldTexture, byte order)
    {
        // Indexed by BodyPartsIndexer, so LeftArm and RightArm get 25, Head 20, UpperBody 50,
        // LeftLeg 40 and RightLeg 30.
        int[] bodyPartHealth = { 25, 25, 20, 50, 40, 30, 30 };
        // x offset für secondary field
        int xTransform = 10;
        Order = order;
        Name = name;
        ID = id;
        // sets the backpack as the current one by default
        CurrentInventory = backPack;
        // anpassung der inv position
        CurrentInventory.StartPosition = position;
        // StartPosition changes on the backpack object itself: the grid sits 10 px right of the
        // character and 0.2 × the first part texture's height minus 7 px below it, e.g. 93 px for
        // a 500 px texture.
        CurrentInventory.StartPosition.Y += (partTextures[0].Height * 0.2f) - 7;
        CurrentInventory.StartPosition.X += xTransform;

        Position = position;
        Body = new BodyPart[Enum.GetValues(typeof(BodyPart.BodyPartsIndexer)).Length];
        ItemSlots = new ItemSlot[Enum.GetValues(typeof(ItemSlot.SlotNames)).Length];

        // Field Size 1524x560 .115, .05
        Field = fieldTexture;

        foreach (ItemSlot.SlotNames slot in Enum.GetValues(typeof(ItemSlot.SlotNames)))
        {
            ItemSlots[(int)slot] = new ItemSlot(slot.ToString(), 0, itemSlotTexture[(int)slot], (int)slot, 0.15f);
          
            // item slots starting from left to right
            switch (slot)
            {
                case ItemSlot.SlotNames.RightArmArmorSlot:
                    ItemSlots[(int)slot].Position = new Vector2(Position.X + 65 + xTransform, Position.Y + 108);
                    break;
                case ItemSlot.SlotNames.LeftArmArmorSlot:
                    ItemSlots[(int)slot].Position = new Vector2(Position.X + 150 + xTransform, Position.Y + 108);
                    break;
                case ItemSlot.SlotNames.RightArmWeaponSlot:
                    ItemSlots[(int)slot].Position = new Vector2(Position.X + 0 + xTransform, Position.Y + 50);
                    // The fist goes straight into UsedItem, so IsUsed stays false and the slot
                    // draws empty; ItemSlot.AddItem later keeps the fist as EmptyItem, and
                    // ExtractItem puts it back.
                    ItemSlots[(int)slot].UsedItem = new Weapon("Fist", 5, new int[]{ 0, 0 }, null, new float[]{2,0,0,0}, 0, 1);
                    break;
                case ItemSlot.SlotNames.LeftArmWeaponSlot:
                    ItemSlots[(int)slot].Position = new Vector2(Position.X + 185 + xTransform, Position.Y + 50);
                    ItemSlots[(int)slot].UsedItem = new Weapon("Fist", 4, new int[] { 0, 0 }, null, new float[] { 2, 0, 0, 0 }, 0, 1);
                    break;
                case ItemSlot.SlotNames.UpperBodyArmorSlot:
                    ItemSlots[(int)slot].Position = new Vector2(Position.X + 96 + xTransform, Position.Y + 50);
                    ItemSlots[(int)slot].Scale = 0.09f;
                    break;
                case ItemSlot.SlotNames.HeadArmorSlot:
                    ItemSlots[(int)slot].Position = new Vector2(Position.X + 101 + xTransform, Position.Y + 9);
                    ItemSlots[(int)slot].Scale = .1f;
                    break;
            }
        }

        foreach (BodyPart.BodyPartsIndexer part in Enum.GetValues(typeof(BodyPart.BodyPartsIndexer)))
        {
            Body[(int)part] = new BodyPart(partTextures[(int)part],  bodyPartHealth[(int)part], 0.2f, 0);
            // All six parts share one position: the left weapon slot texture's width times the
            // right armour slot's scale (0.15) plus 10, e.g. 400 × 0.15 + 10 = 70 px right of the
            // character.
            Body[(int)part].Position = new Vector2(Position.X + ItemSlots[(int)ItemSlot.SlotNames.LeftArmWeaponSlot].Texture.Width * ItemSlots[(int)ItemSlot.SlotNames.RightArmArmorSlot].Scale + 10, Position.Y);
            // body is owned by the chracter the head all the bodyparts are giving ownership as well
            Body[(int)part].OwnerId = ID;
            Body[(int)part].BodyPartIdentifier = (int)part;
        }
        StatsManager = new Stats(Body, ItemSlots);
        StatsString = StatsManager.BuildStatString();
        // sets the owner of the backpack to the owner chracter at the begin for deleting later on if another ocupies the backpack
        backPack.OwnerId = ID;
    }

    /// <summary>
    /// Refreshes StatsString first, then reports dead only when no part has Health[0] above zero,
    /// so a part at exactly 0 counts as lost.
    /// </summary>
    public bool CheckIfDead()
    {
        UpdateStats();
        foreach(BodyPart part in Body)
        {
            if(part.Health[0] > 0)
            {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// Builds a new Stats from the current Body and ItemSlots, so the string shows the hits and
    /// equipment changes made since the last call.
    /// </summary>
    public void UpdateStats()
    {
        StatsManager = new Stats(Body, ItemSlots);
        StatsString = StatsManager.BuildStatString();
    }

    public void DrawCharacter(SpriteBatch _spriteBatch, SpriteFont font)
    {
        
        // Each step opens its own sprite batch, so later draws cover earlier ones: inventory
        // first, then the field at 0.27 scale with the stats and name text, then body parts, then
        // slots.
        CurrentInventory.DrawInventory(_spriteBatch);
        _spriteBatch.Begin();
        _spriteBatch.Draw(Field, Position, null, Color.White, 0, Vector2.Zero, 0.27f, SpriteEffects.None, 0);
        _spriteBatch.DrawString(font, StatsString, Position + new Vector2(390,7), Color.White, 0, Vector2.Zero, 0.6f, SpriteEffects.None, 0);
        _spriteBatch.DrawString(font, Name+ " "+ Order.ToString(), Position + new Vector2(10,10), Color.White, 0, Vector2.Zero, 0.8f, SpriteEffects.None, 0); 
        _spriteBatch.End();
        foreach (BodyPart part in Body)
        {
            part.DrawBodyPart(_spriteBatch);
        }
        foreach (ItemSlot slot in ItemSlots)
        {
            
            slot.DrawItemSlot(_spriteBatch);
        }
    }
}
