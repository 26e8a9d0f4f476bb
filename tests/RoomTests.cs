/*
 * Drives the room through typed input, Play.Frames and direct EnterCommand calls, then checks the
 * text shown, its colours and scrolling, the input line and cursor, and the reply to each command.
 * Room.Content collects every reply, each ending in the ~s marker, while Play.Shown gives the part
 * already typed out on screen. Several tests set a body part's Health[0], the current value beside
 * the maximum in Health[1], to 0 or -1 to kill characters or enemies before a command.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Xunit;

public class RoomTests
{
    /// <summary>
    /// The intro story exactly as it is expected on screen once it is fully typed.
    /// </summary>
    private const string Story = "You wake up on the cold floor of a cave.\nWater drips from the ceiling and a torch\nburns beside the only exit.\n" +
                                 "Next to you lie a Rusty Sword and a Leather Vest.\nA Goblin and a Cave Rat jump out of the dark\nand block the way out!\nType HELP to see what you can do.";

    [Fact]
    public void TheStoryTypesLetterByLetterInItsColoursAndStopsAtTheMarker()
    {
        using var game = Play.NewGame();
        // Enter on the menu starts the game, and right after it only a few letters of the story
        // are shown.
        Play.Type(game, "\r");
        int early = Play.Shown(game.Room).Length;
        Play.Frames(game, 600);

        Assert.InRange(early, 1, 10);
        Assert.Equal(Story, Play.Shown(game.Room));
        // Typing halts at the end of the story and the room waits.
        Assert.True(game.Room.IsWaiting);
        List<Color> colours = Play.Private<List<Color>>(game.Room, "TextColor");
        // IndexOf("Cave Rat") + 7 is the last letter of the enemy name, the next two lines check
        // the first letters of the item names, and - 2 is the "a" before "Cave Rat", which keeps
        // the plain text colour.
        Assert.Equal(new Color(251, 9, 9), colours[Story.IndexOf("Cave Rat") + 7]);
        Assert.Equal(new Color(0x00, 0xAB, 0x06), colours[Story.IndexOf("Rusty Sword")]);
        Assert.Equal(new Color(0x27, 0x73, 0xFF), colours[Story.IndexOf("Leather Vest")]);
        Assert.Equal(new Color(0xbf, 0xbf, 0xbf), colours[Story.IndexOf("Cave Rat") - 2]);
        Assert.Equal(new[] { game.Room.ItemPool[0], game.Room.ItemPool[1] }, game.Room.RoomInventory.Content);
    }

    [Fact]
    public void CSwitchesTheTypingSpeedAndLongTextScrolls()
    {
        using var game = Play.InRoom();
        // Two HELP replies queue enough text that typing is still running during the counts below.
        game.Room.EnterCommand("HELP", game.Characters);
        Play.Frames(game, 1);
        game.Room.EnterCommand("HELP", game.Characters);
        int start = Play.Shown(game.Room).Length;
        Play.Frames(game, 20);
        // 20 frames add 10 letters, one every two frames, and after C the next 20 frames add 20,
        // one per frame.
        Assert.Equal(start + 10, Play.Shown(game.Room).Length);

        game.Room.EnterCommand("C", game.Characters);
        Play.Frames(game, 20);
        Assert.Equal(start + 30, Play.Shown(game.Room).Length);

        Assert.Equal(0, Play.Private<Vector2>(game.Room, "ScrollOffset").Y);
        // Once the long text is fully typed, the next frame scrolls it up, so the offset turns
        // negative.
        Play.Frames(game, 2000);
        game.RunOneFrame();
        Assert.True(Play.Private<Vector2>(game.Room, "ScrollOffset").Y < 0);
    }

    [Fact]
    public void TheInputLineTypesAndEnterSendsTheLine()
    {
        using var game = Play.InRoom();
        // \b is a backspace that removes the X, so the buffer reads HLEP 12.
        Play.Type(game, "HLX\bEP 12");
        Assert.Equal("HLEP 12", game.InputManager.CommandBuffer.ToString());

        // Three backspaces leave HLEP, Enter sends and clears the line, and the reply is the help
        // text listing SWITCH ORDER.
        Play.Type(game, "\b\b\b\r");
        Assert.Equal("", game.InputManager.CommandBuffer.ToString());
        Assert.Contains("SWITCH ORDER     Switches the order", game.Room.Content);
    }

    [Fact]
    public void TheCursorBlinksOnlyWhileInputIsAllowed()
    {
        using var game = Play.InRoom();
        Play.Frames(game, 30);
        string first = Play.Private<string>(game.InputManager, "Indikator");
        Play.Frames(game, 30);
        // The cursor text changes within 30 frames while input is allowed.
        Assert.NotEqual(first, Play.Private<string>(game.InputManager, "Indikator"));

        // With input not allowed, the cursor is a plain space.
        game.InputManager.IndikatorAnimation(false);
        Assert.Equal(" ", Play.Private<string>(game.InputManager, "Indikator"));
    }

    [Fact]
    public void AttackAlternatesUntilTheEnemiesAreDeadAndDamageShows()
    {
        using var game = Play.InRoom();
        Character aldo = game.Characters[0];
        string fresh = aldo.StatsString;
        Play.Type(game, "A\r");
        // A is short for ATTACK: a separator line opens the round, and the party attacks first,
        // Aldo with his fist for 2 + 2.
        Assert.Matches(@"\n------------------\nAldo hit (Goblin|Cave Rat) for 2 \+ 2\nBrina hit", game.Room.Content);
        Play.Type(game, "ATTACK\r");
        // The second command is the enemies' turn, and the 6 and 2 they deal add up to the 8
        // health Aldo is missing across his body.
        Assert.Matches(@"\nGoblin hit Aldo for 6\nCave Rat hit Aldo for 2", game.Room.Content);
        Assert.NotEqual(fresh, aldo.StatsString);
        Assert.Equal(8, aldo.Body.Sum(part => part.Health[1] - part.Health[0]));

        // The fight gets up to 200 rounds to end, and afterwards ATTACK only answers that they are
        // all dead.
        for (int round = 0; round < 200 && !game.Room.EnemyPool.Values.All(enemy => enemy.CheckIfDead()); round++)
        {
            game.Room.EnterCommand("ATTACK", game.Characters);
        }
        game.Room.EnterCommand("A", game.Characters);
        Assert.EndsWith("\nThey are all dead already~s", game.Room.Content);
    }

    [Fact]
    public void AttackFightsOnTheCaveRatWhenOnlyTheGoblinIsDead()
    {
        using var game = Play.InRoom();
        foreach (BodyPart part in game.Room.EnemyPool[0].Body)
        {
            part.Health[0] = -1;
        }

        game.Room.EnterCommand("ATTACK", game.Characters);
        // With the goblin dead, the party's hits go to the Cave Rat, and Dela's hit is the last of
        // the round.
        Assert.EndsWith("\nDela hit Cave Rat for 2 + 2~s", game.Room.Content);
    }

    [Fact]
    public void VictoryComesOnThePartysTurnOnceBothEnemiesAreDead()
    {
        using var game = Play.InRoom();
        Enemy goblin = game.Room.EnemyPool[0];
        foreach (BodyPart part in game.Room.EnemyPool[1].Body.Concat(goblin.Body))
        {
            part.Health[0] = -1;
        }
        goblin.Body[3].Health[0] = 0;
        // the sword's 19 kills the goblin wherever it lands, so Brina finds nobody left
        game.Characters[0].ItemSlots[3].AddItem(game.Room.ItemPool[0]);

        game.Room.EnterCommand("ATTACK", game.Characters);
        // Victory is announced right after the killing hit, within the same party turn.
        Assert.EndsWith("\nAldo hit Goblin for 19 + 2\nVictory!~s", game.Room.Content);
    }

    [Fact]
    public void SearchBodiesFindsTheLootOfTheDeadOnce()
    {
        using var game = Play.InRoom();
        Play.Type(game, "SEARCH BODIES\r");
        // Nothing is found while the enemies are alive.
        Assert.Contains("\nThere was nothing.", game.Room.Content);

        foreach (BodyPart part in game.Room.EnemyPool.Values.SelectMany(enemy => enemy.Body))
        {
            part.Health[0] = -1;
        }
        game.Room.EnterCommand("SEARCH BODIES", game.Characters);
        game.Room.EnterCommand("SEARCH BODIES", game.Characters);
        Assert.EndsWith("\nYou found something!~s", game.Room.Content);
        // After two searches, the three items from the dead enemies appear once each, after the
        // sword and vest.
        Assert.Equal(new[] { "Rusty Sword", "Leather Vest", "Gold Coins", "Bone Club", "Rat Tail" }, game.Room.RoomInventory.Content.Select(item => item.Name));
    }

    [Fact]
    public void SwitchOrderTakesFourDifferentDigitsAndTheOrderOfZeroIsHit()
    {
        using var game = Play.InRoom();
        Play.Type(game, "SWITCH ORDER\r");
        Play.Type(game, "12\r");
        // Fewer than four digits get the format hint and a repeated digit gets the rule message,
        // and neither changes the order.
        Assert.EndsWith("\nPease write the numbers in this Format:####~s", game.Room.Content);
        Play.Type(game, "1123\r");
        Assert.EndsWith("\nNumbers can not be repeated or above 3~s", game.Room.Content);
        Assert.Equal(new byte[] { 0, 1, 2, 3 }, game.Characters.Select(character => character.Order));

        Play.Type(game, "3210\r");
        Assert.EndsWith("\nOrder Changed to:3210~s", game.Room.Content);
        // Characters take the digits in list order, so Characters[3], Dela, gets order 0.
        Assert.Equal(new byte[] { 3, 2, 1, 0 }, game.Characters.Select(character => character.Order));
        game.Room.EnterCommand("A", game.Characters);
        Assert.Contains("\nDela hit", game.Room.Content);
        game.Room.EnterCommand("A", game.Characters);
        // On the enemies' turn, the Cave Rat's hit, the last one, goes to Dela, who now has order
        // 0.
        Assert.EndsWith("\nCave Rat hit Dela for 2~s", game.Room.Content);
    }

    [Fact]
    public void WhenTheOrderZeroIsDeadAndLastTheEnemiesHitTheFirstCharacter()
    {
        using var game = Play.InRoom();
        Play.Type(game, "SWITCH ORDER\r1230\r");
        foreach (BodyPart part in game.Characters[3].Body)
        {
            // 1230 gives Characters[3] order 0, and zero health on every part kills that
            // character, so the enemies turn to Aldo.
            part.Health[0] = 0;
        }
        game.Room.EnterCommand("A", game.Characters);
        game.Room.EnterCommand("A", game.Characters);
        Assert.EndsWith("\nGoblin hit Aldo for 6\nCave Rat hit Aldo for 2~s", game.Room.Content);
    }

    [Fact]
    public void WalkAndShowStatusAnswer()
    {
        using var game = Play.InRoom();
        // Body[2] is the Head, so the status shows Head 1/2.
        game.Room.EnemyPool[0].Body[2].Health[0] = 1;
        foreach (string command in new[] { "WALK FORWARD", "WALK LEFT", "WALK RIGHT", "SHOW STATUS" })
        {
            game.Room.EnterCommand(command, game.Characters);
        }
        Assert.EndsWith("\nYou can not walk past an enemy~s" +
                        "\nThis cave has only one exit.~s\nThis cave has only one exit.~s" +
                        "\nGoblin:\n    LeftArm 3/3\n    RightArm 3/3\n    Head 1/2\n    UpperBody 3/3\n    LeftLeg 3/3\n    RightLeg 3/3" +
                        "\nCave Rat:\n    LeftArm 2/2\n    RightArm 2/2\n    Head 1/1\n    UpperBody 2/2\n    LeftLeg 2/2\n    RightLeg 2/2~s", game.Room.Content);
    }

    [Fact]
    public void AHeavyHitOnAnUnarmouredPartBleedsOrBreaksAndSpillsOverOnceThePartIsGone()
    {
        using var game = Play.InRoom();
        var sword = (Weapon)game.Room.ItemPool[0];
        BodyPart[] body = game.Room.EnemyPool[0].Body;

        body[0].TakeHitFrom(sword, body, out string damage);
        // An unarmoured hit takes the sword's full 19 and sets a health condition on the arm.
        Assert.Equal("19", damage);
        Assert.True(body[0].HealthConditions[1]);

        body[0].TakeHitFrom(sword, body, out damage);
        // A second hit on the arm that is already gone spills over and leaves every part of the
        // goblin below zero.
        Assert.Equal(new float[] { -20, -1, -2, -1, -1, -1 }, body.Select(part => part.Health[0]));

        BodyPart ratArm = game.Room.EnemyPool[1].Body[0];
        // A hammer hit sets the other health condition on the Cave Rat's arm.
        ratArm.TakeHitFrom(new Weapon("Hammer", 15, new[] { 2, 2 }, null, new float[] { 10, 0, 0, 0 }, 0), game.Room.EnemyPool[1].Body, out damage);
        Assert.True(ratArm.HealthConditions[0]);
    }
}
