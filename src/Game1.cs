using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

/// <summary>
/// The game: loads the content, builds the menu, the room with its enemies and items and the four
/// characters, and hands keyboard and mouse input to them every frame.
/// </summary>
class Game1 : Game
{
    // every inventory and item shares this scale, so a 200 pixel tile is 40 pixels on screen
    private readonly float InventoryScale = 0.2f;
    private GraphicsDeviceManager _graphics;
    private SpriteBatch _spriteBatch;
    private SpriteFont Font;
    public Menu Menu;
    public Room Room;
    public InputManager InputManager;
    public Character[] Characters;
    private KeyboardState LastKeys;
    private MouseState LastMouse;
    // the item on the mouse, and the inventory tile or item slot it goes back to
    private Item Held;
    private Inventory HeldFrom;
    private int[] HeldTile;
    private ItemSlot HeldSlot;
    private bool HeldRotated;
    // the armour slot whose protection Stats shows for each body part, by BodyPartIdentifier
    private readonly int[] ArmorSlotOfPart = { 0, 2, 5, 4, 4, 4 };

    public Game1()
    {
        _graphics = new GraphicsDeviceManager(this);
        _graphics.PreferredBackBufferWidth = 1750;
        _graphics.PreferredBackBufferHeight = 800;
        Content.RootDirectory = "Content";
        IsMouseVisible = true;
    }

    protected override void LoadContent()
    {
        _spriteBatch = new SpriteBatch(GraphicsDevice);
        Font = Content.Load<SpriteFont>("Font");
        Menu = new Menu(Content.Load<Texture2D>("Logo"), Font);
        Texture2D tile = Content.Load<Texture2D>("Tile");

        Room = new Room(Font, 0, Content.Load<Texture2D>("RoomField"), Vector2.Zero, new Inventory("Room", 0, new int[] { 12, 3 }, tile, InventoryScale));
        Room.ItemPool[0] = new Weapon("Rusty Sword", 10, new int[] { 2, 3 }, Content.Load<Texture2D>("Sword"), new float[] { 3, 4, 12, 0 }, 1, InventoryScale);
        Room.ItemPool[1] = new Armor("Leather Vest", 11, new int[] { 2, 2 }, Content.Load<Texture2D>("Vest"), 2, InventoryScale)
        {
            ArmorValues = new float[] { 0.5f, 0.2f, 0.4f },
            ArmoredArea = new int[] { 4 }
        };
        Room.EnemyPool[0] = new Enemy(new Weapon("Bone Club", 12, new int[] { 2, 2 }, Content.Load<Texture2D>("Club"), new float[] { 6, 0, 0, 0 }, 0, InventoryScale), null,
            new Item[] { new Item("Gold Coins", 13, new int[] { 2, 1 }, Content.Load<Texture2D>("Coins"), InventoryScale) { Rarity = 3 } }, 0, new int[] { 3, 3, 2, 3, 3, 3 }, 20, "Goblin");
        Room.EnemyPool[1] = new Enemy(null, null,
            new Item[] { new Item("Rat Tail", 14, new int[] { 2, 1 }, Content.Load<Texture2D>("Tail"), InventoryScale) }, 1, new int[] { 2, 2, 1, 2, 2, 2 }, 21, "Cave Rat");
        // one part that ends in ~s: every command adds its own answer and stop behind it
        Room.Content = "You wake up on the cold floor of a cave.\nWater drips from the ceiling and a torch\nburns beside the only exit.\n" +
                       "Next to you lie a ~i0 and a ~i1.\n" +
                       "A ~e0 and a ~e1 jump out of the dark\nand block the way out!\nType HELP to see what you can do.~s";
        InputManager = new InputManager(0, Content.Load<Texture2D>("InputField"), Font, new Vector2(0, 580));

        Texture2D[] partTextures = Enum.GetNames(typeof(BodyPart.BodyPartsIndexer)).Select(name => Content.Load<Texture2D>(name)).ToArray();
        Texture2D[] slotTextures = Enum.GetNames(typeof(ItemSlot.SlotNames)).Select(name => Content.Load<Texture2D>(name)).ToArray();
        string[] names = { "Aldo", "Brina", "Corin", "Dela" };
        Characters = new Character[names.Length];
        for (byte i = 0; i < names.Length; i++)
        {
            Characters[i] = new Character(names[i], i + 1, new Inventory(names[i], i + 1, new int[] { 8, 3 }, tile, InventoryScale),
                new Vector2(650 + i % 2 * 550, i / 2 * 400), partTextures, slotTextures, Content.Load<Texture2D>("CharacterField"), i);
        }
    }

    protected override void Update(GameTime gameTime)
    {
        Step(Keyboard.GetState(), Mouse.GetState());
        base.Update(gameTime);
    }

    /// <summary>
    /// One frame of input: the menu takes each key once per press and a left click on the option
    /// under the mouse; behind it the room types its story and the input line takes the keys.
    /// </summary>
    internal void Step(KeyboardState keys, MouseState mouse)
    {
        if (Menu.IsVisible)
        {
            bool clicked = mouse.LeftButton == ButtonState.Pressed && LastMouse.LeftButton == ButtonState.Released;
            if (Menu.UpdateChoosen(mouse) && clicked && Menu.Move(Keys.Enter))
            {
                Exit();
            }
            foreach (Keys key in keys.GetPressedKeys())
            {
                if (LastKeys.IsKeyUp(key) && Menu.Move(key))
                {
                    Exit();
                }
            }
        }
        else
        {
            Room.WriteRoom();
            Room.Typer();
            InputManager.IndikatorAnimation(Room.IsWaiting);
            if (Room.IsWaiting)
            {
                foreach (Keys key in keys.GetPressedKeys())
                {
                    InputManager.Typer(key, Room, Characters);
                }
            }
            if (keys.IsKeyDown(Keys.Enter))
            {
                foreach (Character character in Characters)
                {
                    character.UpdateStats();
                }
            }
            MoveItems(mouse);
        }
        LastKeys = keys;
        LastMouse = mouse;
    }

    /// <summary>
    /// Left button down over an item of an inventory or a used item slot takes it onto the mouse, a
    /// right click turns it, and on release it goes to the free tile or the fitting slot under the
    /// mouse, or else back where it came from.
    /// </summary>
    private void MoveItems(MouseState mouse)
    {
        bool pressed = mouse.LeftButton == ButtonState.Pressed && LastMouse.LeftButton == ButtonState.Released;
        if (Held == null && !pressed)
        {
            return;
        }
        Inventory[] inventories = Characters.Select(character => character.CurrentInventory).Prepend(Room.RoomInventory).ToArray();
        ItemSlot[] slots = Characters.SelectMany(character => character.ItemSlots).ToArray();
        Vector2 halfTile = new Vector2(100 * InventoryScale);
        if (Held == null)
        {
            HeldFrom = inventories.FirstOrDefault(inventory => inventory.Content.Exists(item => item.HitBox.Contains(mouse.Position)));
            HeldSlot = HeldFrom == null ? slots.FirstOrDefault(slot => slot.IsUsed && slot.HitBox.Contains(mouse.Position)) : null;
            if (HeldFrom != null)
            {
                Held = HeldFrom.ExtractItem(HeldFrom.Content.Find(item => item.HitBox.Contains(mouse.Position)).ID);
                HeldFrom.GetTileAt(Held.HitBox.Location.ToVector2() + halfTile, out HeldTile);
            }
            else if (HeldSlot != null)
            {
                Held = HeldSlot.ExtractItem();
                EquipArmor();
            }
            HeldRotated = Held != null && Held.IsRotated;
        }
        if (Held == null)
        {
            return;
        }
        if (mouse.RightButton == ButtonState.Pressed && LastMouse.RightButton == ButtonState.Released)
        {
            Held.Rotate90Degrees();
        }
        // the mouse holds the item by its upper left tile
        Held.Position += mouse.Position.ToVector2() - Held.HitBox.Location.ToVector2() - halfTile;
        if (mouse.LeftButton == ButtonState.Released)
        {
            int[] tile = null;
            Inventory inventoryUnder = inventories.FirstOrDefault(inventory => inventory.GetTileAt(mouse.Position.ToVector2(), out tile));
            ItemSlot slotUnder = slots.FirstOrDefault(slot => slot.HitBox.Contains(mouse.Position));
            if (!(inventoryUnder != null && inventoryUnder.AddItem(Held, tile[0], tile[1])) && !(slotUnder != null && slotUnder.AddItem(Held)))
            {
                if (Held.IsRotated != HeldRotated)
                {
                    Held.Rotate90Degrees();
                }
                if (HeldSlot != null)
                {
                    HeldSlot.AddItem(Held);
                }
                else
                {
                    HeldFrom.AddItem(Held, HeldTile[0], HeldTile[1]);
                }
            }
            Held = null;
            EquipArmor();
        }
    }

    /// <summary>
    /// Gives each body part the armour of its slot, so that Weapon.CalcDamage finds it, and rebuilds
    /// the stats text.
    /// </summary>
    private void EquipArmor()
    {
        foreach (Character character in Characters)
        {
            foreach (BodyPart part in character.Body)
            {
                ItemSlot slot = character.ItemSlots[ArmorSlotOfPart[part.BodyPartIdentifier]];
                // the legs are covered only by upper body armour whose ArmoredArea[0] is 4
                bool covered = slot.IsUsed && (part.BodyPartIdentifier < (int)BodyPart.BodyPartsIndexer.LeftLeg || ((Armor)slot.UsedItem).ArmoredArea[0] == 4);
                part.ArmorSlot = covered ? (Armor)slot.UsedItem : null;
            }
            character.UpdateStats();
        }
    }

    protected override void Draw(GameTime gameTime)
    {
        GraphicsDevice.Clear(Color.Black);
        if (Menu.IsVisible)
        {
            Menu.DrawMenu(_spriteBatch);
        }
        else
        {
            Room.DrawRoom(_spriteBatch);
            InputManager.DrawInputManager(_spriteBatch);
            foreach (Character character in Characters)
            {
                character.DrawCharacter(_spriteBatch, Font);
            }
            if (Held != null)
            {
                _spriteBatch.Begin();
                _spriteBatch.Draw(Held.Texture, Held.Position, null, Color.White, Held.Rotation, new Vector2(Held.Texture.Width, Held.Texture.Height), Held.Scale, SpriteEffects.None, 0);
                _spriteBatch.End();
            }
        }
        base.Draw(gameTime);
    }
}
