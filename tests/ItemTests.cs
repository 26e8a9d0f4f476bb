/*
 * Drives a freshly started game through Play helpers, dragging items between the room inventory, a
 * character's backpack and the character's item slots. It then checks where each item ends up,
 * which inventory tiles it holds, the stats text and the damage dealt in combat. Each test builds
 * its own game with Play.InRoom or Play.NewGame and disposes it at the end, so no state carries
 * between tests. Layout tiles read 1 when free and 2 when held by an item, and the tile counts
 * below rely on that.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Xunit;

public class ItemTests
{
    [Fact]
    public void AWeaponDroppedOnItsSlotShowsInTheStatsAndHits()
    {
        using var game = Play.InRoom();
        Character aldo = game.Characters[0];
        Item sword = game.Room.ItemPool[0];
        // Slot 3 takes the weapon, and the drag moves the sword out of the room inventory.
        Play.Drag(game, sword.HitBox.Center, aldo.ItemSlots[3].HitBox.Center);

        Assert.Same(sword, aldo.ItemSlots[3].UsedItem);
        Assert.DoesNotContain(sword, game.Room.RoomInventory.Content);
        Assert.Matches("Slash: +12", aldo.StatsString);
        game.Room.EnterCommand("ATTACK", game.Characters);
        // The sword raises Aldo's hit from the 2 + 2 he deals with his fist to 19 + 2, and either
        // enemy may be the target.
        Assert.Matches(@"\nAldo hit (Goblin|Cave Rat) for 19 \+ 2\n", game.Room.Content);
    }

    [Fact]
    public void ArmourOnItsSlotProtectsItsBodyPartsUntilItIsTakenOff()
    {
        using var game = Play.InRoom();
        Character aldo = game.Characters[0];
        var vest = (Armor)game.Room.ItemPool[1];
        Weapon club = game.Room.EnemyPool[0].EnemyWeapon;
        Play.Drag(game, vest.HitBox.Center, aldo.ItemSlots[4].HitBox.Center);

        Assert.Matches("Blunt: +0.5", aldo.StatsString);
        // Slot 4 takes the armour, and the vest is expected on the last three of the six body
        // parts and on none of the first three.
        Assert.Equal(new Armor[] { null, null, null, vest, vest, vest }, aldo.Body.Select(part => part.ArmorSlot));
        // The same club hit deals 3 through the vest and 6 once the vest is off, in line with the
        // 0.5 shown under Blunt.
        aldo.Body[3].TakeHitFrom(club, aldo.Body, out string damage);
        Assert.Equal("3", damage);

        // Dragging the vest from its slot onto room tile (6, 0) takes it off every body part and
        // out of the stats.
        Play.Drag(game, aldo.ItemSlots[4].HitBox.Center, Play.Tile(game.Room.RoomInventory, 6, 0));
        Assert.DoesNotContain("0.5", aldo.StatsString);
        Assert.All(aldo.Body, part => Assert.Null(part.ArmorSlot));
        aldo.Body[3].TakeHitFrom(club, aldo.Body, out damage);
        Assert.Equal("6", damage);
    }

    [Fact]
    public void AnItemLandsOnTheTileItIsDroppedOnAndFreesTheTilesItLeaves()
    {
        using var game = Play.InRoom();
        Inventory room = game.Room.RoomInventory;
        Inventory backpack = game.Characters[0].CurrentInventory;
        Item vest = game.Room.ItemPool[1];
        Play.Drag(game, vest.HitBox.Center, Play.Tile(backpack, 3, 1));

        Assert.Equal(new[] { vest }, backpack.Content);
        // A dropped item's hitbox top-left is expected 20 pixels up and left of the tile point it
        // lands on.
        Assert.Equal(Play.Tile(backpack, 3, 1), vest.HitBox.Location + new Point(20));
        // The vest holds 4 backpack tiles, and the 6 held room tiles belong to the sword still
        // lying there.
        Assert.Equal(4, backpack.Layout.Cast<int>().Count(tile => tile == 2));
        Assert.Equal(6, room.Layout.Cast<int>().Count(tile => tile == 2));

        Play.Drag(game, vest.HitBox.Center, Play.Tile(room, 5, 1));
        Assert.Empty(backpack.Content);
        // Moving the vest back to the room frees every backpack tile again.
        Assert.All(backpack.Layout.Cast<int>(), tile => Assert.Equal(1, tile));
        Assert.Equal(Play.Tile(room, 5, 1), vest.HitBox.Location + new Point(20));
    }

    [Fact]
    public void AnItemOneTileWideFitsUprightAndTurned()
    {
        using var game = Play.InRoom();
        Inventory backpack = game.Characters[0].CurrentInventory;
        // A 1 by 2 item: upright it is expected to reach row 1 of column 0, turned to reach column
        // 1 of row 0, and it holds 2 tiles either way.
        var stick = new Item("Stick", 15, new[] { 1, 2 }, null, 0.2f);
        Assert.True(backpack.AddItem(stick));
        Assert.Equal(2, backpack.Layout[1, 0]);

        // Extracting by ID frees the tiles so the turned stick can be added again.
        backpack.ExtractItem(stick.ID);
        stick.Rotate90Degrees();
        Assert.True(backpack.AddItem(stick));
        Assert.Equal(2, backpack.Layout[0, 1]);
        Assert.Equal(2, backpack.Layout.Cast<int>().Count(tile => tile == 2));
    }

    [Fact]
    public void ATurnedItemDroppedBesideAnotherLandsOnFreeTilesOnly()
    {
        using var game = Play.InRoom();
        Inventory backpack = game.Characters[0].CurrentInventory;
        Item sword = game.Room.ItemPool[0];
        Item vest = game.Room.ItemPool[1];
        Play.Drag(game, vest.HitBox.Center, Play.Tile(backpack, 3, 0));
        // turn: true turns the sword while it is held, as ARightClickTurnsTheHeldItem checks.
        Play.Drag(game, sword.HitBox.Center, Play.Tile(backpack, 2, 0), turn: true);

        // The vest was dropped on column 3, so the turned sword dropped on column 2 is expected at
        // column 5 as a 120 by 80 box, and 4 + 6 = 10 held tiles show that the two items do not
        // overlap.
        Assert.Equal(new Rectangle(Play.Tile(backpack, 5, 0) - new Point(20), new Point(120, 80)), sword.HitBox);
        Assert.Equal(10, backpack.Layout.Cast<int>().Count(tile => tile == 2));
    }

    [Fact]
    public void ATileIsFoundWhereItIsDrawnWhenTheTileTextureIsNotSquare()
    {
        using var game = Play.NewGame();
        // The tile texture is twice as wide as it is tall, and the point (50, 10) must still be
        // found on tile {2, 0}, where that tile is drawn.
        var inventory = new Inventory("Wide", 9, new[] { 3, 1 }, new Texture2D(game.GraphicsDevice, 200, 100), 0.2f);
        Assert.True(inventory.GetTileAt(new Vector2(50, 10), out int[] tile));
        Assert.Equal(new[] { 2, 0 }, tile);
    }

    [Fact]
    public void ARightClickTurnsTheHeldItem()
    {
        using var game = Play.InRoom();
        Inventory backpack = game.Characters[1].CurrentInventory;
        Item sword = game.Room.ItemPool[0];
        Play.Drag(game, sword.HitBox.Center, Play.Tile(backpack, 2, 0), turn: true);

        Assert.True(sword.IsRotated);
        // Turning swaps the dimensions to 3 wide and 2 high, which matches the 120 by 80 hitbox.
        Assert.Equal(new[] { 3, 2 }, sword.Dimensions);
        Assert.Equal(new Rectangle(Play.Tile(backpack, 2, 0) - new Point(20), new Point(120, 80)), sword.HitBox);
        // Each column's two rows summed minus 2 give 0 when both tiles are free and 2 when both
        // are held, so columns 2 to 4 hold the sword in rows 0 and 1.
        Assert.Equal(new[] { 0, 0, 2, 2, 2, 0, 0, 0 }, Enumerable.Range(0, 8).Select(x => backpack.Layout[0, x] + backpack.Layout[1, x] - 2));
    }

    [Fact]
    public void AnItemDroppedWhereItDoesNotBelongGoesBack()
    {
        using var game = Play.InRoom();
        Character aldo = game.Characters[0];
        Item sword = game.Room.ItemPool[0];
        Item vest = game.Room.ItemPool[1];
        Rectangle swordAt = sword.HitBox;
        Rectangle vestAt = vest.HitBox;

        // Each item goes to the other's slot, and the last drop lands at a point where nothing
        // accepts it.
        Play.Drag(game, sword.HitBox.Center, aldo.ItemSlots[4].HitBox.Center);
        Play.Drag(game, vest.HitBox.Center, aldo.ItemSlots[3].HitBox.Center);
        Play.Drag(game, sword.HitBox.Center, new Point(1690, 790), turn: true);

        Assert.Equal(new[] { sword, vest }, game.Room.RoomInventory.Content.OrderBy(item => item.ID));
        Assert.Equal(swordAt, sword.HitBox);
        Assert.Equal(vestAt, vest.HitBox);
        // A refused drop also undoes the turn made while holding the item.
        Assert.False(sword.IsRotated);
        Assert.All(aldo.ItemSlots, slot => Assert.False(slot.IsUsed));
        // An empty slot yields null from ExtractItem.
        Assert.Null(aldo.ItemSlots[4].ExtractItem());
    }

    [Fact]
    public void AWeaponTakenOffLeavesTheFistAgain()
    {
        using var game = Play.InRoom();
        Character aldo = game.Characters[0];
        string unarmed = aldo.StatsString;
        Item sword = game.Room.ItemPool[0];
        Play.Drag(game, sword.HitBox.Center, aldo.ItemSlots[3].HitBox.Center);
        // Dragging the sword from slot 3 into backpack tile (0, 0) takes it off.
        Play.Drag(game, aldo.ItemSlots[3].HitBox.Center, Play.Tile(aldo.CurrentInventory, 0, 0));

        Assert.Equal(unarmed, aldo.StatsString);
        // The emptied weapon slot is filled with a Fist, so the stats text and the 2 + 2 hit match
        // the unarmed start.
        Assert.Equal("Fist", aldo.ItemSlots[3].UsedItem.Name);
        game.Room.EnterCommand("ATTACK", game.Characters);
        Assert.Matches(@"\nAldo hit (Goblin|Cave Rat) for 2 \+ 2\n", game.Room.Content);
    }

    [Fact]
    public void EachCharactersStatsTextWithSwordAndVestStaysInTheWindowAndClearOfTheNextCharacter()
    {
        using var game = Play.InRoom();
        var font = Play.Private<SpriteFont>(game, "Font");
        Item sword = game.Room.ItemPool[0];
        Item vest = game.Room.ItemPool[1];
        // The same sword and vest are dragged from one character's slots to the next one's, so
        // every character is checked wearing both.
        foreach (Character character in game.Characters)
        {
            Play.Drag(game, sword.HitBox.Center, character.ItemSlots[1].HitBox.Center);
            Play.Drag(game, vest.HitBox.Center, character.ItemSlots[4].HitBox.Center);
            Assert.Matches("Slash: +12", character.StatsString);
            Assert.Matches("Slash: +0.4", character.StatsString);
            Assert.Matches("Damage: +None", character.StatsString);

            // Character.DrawCharacter draws the stats text at Position + (390, 7), scale 0.6
            float right = character.Position.X + 390 + font.MeasureString(character.StatsString).X * 0.6f;
            // The stats text's right edge must stay inside the back buffer and left of any
            // character drawn further right on the same row.
            Assert.InRange(right, 0, game.GraphicsDevice.PresentationParameters.BackBufferWidth);
            Assert.All(game.Characters.Where(other => other.Position.Y == character.Position.Y && other.Position.X > character.Position.X),
                other => Assert.InRange(right, 0, other.Position.X));
        }
    }
}
