/*
 * Runs one room driven by typed commands: it parses input, resolves fight turns and turns the
 * resulting story text into coloured letters that appear one at a time. Commands only append to
 * Content. WriteRoom then walks Content from a saved index, expands ~e and ~i markers into enemy
 * and item names, and stops at ~s by setting IsWaiting. Typer moves one buffered character per
 * tick into the rows that DrawRoom renders, and DrawRoom scrolls as rows pile up. TextColor gets
 * one entry per buffered character, which keeps colours and drawn characters in step.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

class Room
{
    /// <summary>
    /// Rows of Field, in source pixels, kept below the text area; multiplied by Scale this gives
    /// the visible text height used for scrolling.
    /// </summary>
    private readonly int VertikalOffset = 100;
    private readonly float Scale = 0.2685f;
    public Texture2D Field;
    public SpriteFont Font;
    public Vector2 Position;
    private readonly int ID;
    public String Content;
    /// <summary>
    /// One colour per character ever queued for display, in queue order; DrawRoom walks it with a
    /// single running index across all rows.
    /// </summary>
    private readonly List<Color> TextColor = new List<Color>();
    private readonly string[] CommandsExplanation = new string[]{
        "Search all bodies of dead Enemies\n",
        "Go into fight mode, the alternative is 'A'\n",
        "-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-\n",
        "Show the status of all enemys wehn in fight\n",
        "Brings up this thing here\n",
        "Switch type speed\n",
        "Switches the order in which your Characters attack\n",
        "You look if you can walk in this direction (coming soon ^^)\n",
        "You look if you can walk in this direction (coming soon ^^)\n",
        "You look if you can walk in this direction (coming soon ^^)\n"};
    /// <summary>
    /// Exact spellings, index-aligned with CommandsExplanation and with
    /// InputCommandsAutoCorrectionPool.
    /// </summary>
    private readonly string[] InputCommands = new string[] {
            "SEARCH BODIES",
            "A",
            "ATTACK",
            "SHOW STATUS",
            "HELP",
            "C",
            "SWITCH ORDER",
            "WALK FORWARD",
            "WALK LEFT",
            "WALK RIGHT" };
    /// <summary>
    /// WriteRoom reads keys from ~e and ~i markers as a single digit, so markers can only name keys
    /// 0 to 9; Fight also looks up keys 0 and 1 directly.
    /// </summary>
    public IDictionary<int, Item> ItemPool = new Dictionary<int, Item>();
    public IDictionary<int, Enemy> EnemyPool = new Dictionary<int, Enemy>();

    /// <summary>
    /// Characters waiting to be typed; Typer takes them from the front.
    /// </summary>
    private Queue<Char> CurrentTextBuffer;
    /// <summary>
    /// Displayed rows; the constructor creates an empty first row and Typer starts a new one at
    /// each newline.
    /// </summary>
    private LinkedList<StringBuilder> CurrentText;
    public Inventory RoomInventory;
    /// <summary>
    /// Position in Content of the next unprocessed character; it only moves forward, so each
    /// WriteRoom call resumes where the last one stopped.
    /// </summary>
    private int TextIndexer;
    /// <summary>
    /// Set when WriteRoom reaches a pause marker; EnterCommand clears it so the next batch of text
    /// gets typed.
    /// </summary>
    public bool IsWaiting;
    public Room NextRoomFront;
    public Room NextRoomRight;
    public Room NextRoomLeft;
    public Room LastRoom;
    /// <summary>
    /// Ticks since the last typed character, compared with TypingSpeed in Typer.
    /// </summary>
    private int OwnTime;
    private Vector2 ScrollOffset;
    /// <summary>
    /// Ticks per character: 2 at first, toggled to 0 by the C command, which types one character on
    /// every call.
    /// </summary>
    private int TypingSpeed;
    /// <summary>
    /// Set by SWITCH ORDER so that a later input is read as an attack order instead of as a
    /// command.
    /// </summary>
    private bool ExpectetSomething;
    /// <summary>
    /// Attack slot of each character by array position, digits 0 to 3; starts as 0, 1, 2, 3.
    /// </summary>
    private byte[] Order;
    /// <summary>
    /// Flipped at the start of every Fight call; starting true makes the first turn the characters'
    /// attack and the next one the enemies'.
    /// </summary>
    private bool FightSwitch;
    /// <summary>
    /// For each command, its exact spelling first, followed by variants with two neighbouring
    /// letters exchanged.
    /// </summary>
    private string[][] InputCommandsAutoCorrectionPool;
    /// <summary>
    /// Letters matching the marker codes that SetColor and WriteRoom handle.
    /// </summary>
    public enum TextCommands
    {
        e,
        i,
        s,
        t
    }

    public Room(SpriteFont font, int id, Texture2D field, Vector2 position, Inventory inv)
    {
        ID = id;
        Field = field;
        Font = font;
        Position = position;
        RoomInventory = inv;
        RoomInventory.OwnerId = ID;
        // Places the inventory at a fixed offset from the room's top-left corner.
        RoomInventory.StartPosition = position + new Vector2(11, 637);
        CurrentText = new LinkedList<StringBuilder>();
        // An empty first row exists before any text, so Typer can always append to the last row.
        CurrentText.AddFirst(new StringBuilder());
        CurrentTextBuffer = new Queue<char>();
        OwnTime = 0;
        GenerateInputCoreection();
        ScrollOffset = Vector2.Zero;
        TypingSpeed = 2;
        Order = new byte[4] { 0, 1, 2, 3 };
        ExpectetSomething = false;
        FightSwitch = true;
    }
    /// <summary>
    /// Generates all possible input Commands
    /// </summary>
    private void GenerateInputCoreection()
    {
        int index;

        index = 0;
        InputCommandsAutoCorrectionPool = new string[InputCommands.Length][];
        foreach (string command in InputCommands)
        {
            // Each entry has Length + 1 slots, but only indices 0 to Length - 2 get filled; the
            // rest stay null and never equal a typed string. Swaps start at index 1, so the first
            // two letters are never exchanged. Example: HELP gives HELP, HLEP, HEPL and two null
            // slots; one-letter commands such as A keep only themselves.
            InputCommandsAutoCorrectionPool[index] = new string[command.Length + 1];
            InputCommandsAutoCorrectionPool[index][0] = command;
            for (int i = 1; i < command.Length - 1; i++)
            {
                InputCommandsAutoCorrectionPool[index][i] = SwapChars(command, i);
                Console.WriteLine(InputCommandsAutoCorrectionPool[index][i]);
            }
            index++;
        }
    }
    /// <summary>
    /// Switches 2 neighbored chars depending on a given startIndex
    /// </summary>
    /// <param name="input"></param>
    /// <param name="startIndex"></param>
    /// <returns></returns>
    private static string SwapChars(string input, int startIndex)
    {
        StringBuilder BasicSwaper;
        char CharHolder;
        char SecondCharHolder;

        // Keeps the text before startIndex, writes the characters at startIndex and startIndex + 1
        // in reverse order, then appends the rest; startIndex + 1 must lie inside the string.
        // Example: ATTACK at 2 gives ATATCK.
        BasicSwaper = new StringBuilder();
        CharHolder = input[startIndex];
        SecondCharHolder = input[startIndex + 1];
        BasicSwaper.Append(input.Substring(0, startIndex)).Append(SecondCharHolder).Append(CharHolder).Append(input.Substring(startIndex + 2, input.Length - (startIndex + 2)));
        return BasicSwaper.ToString();
    }
    /// <summary>
    /// Sets the order in wich the character will attack, override the current order if possible. And give a stating message depending on frmate errors
    /// </summary>
    /// <param name="numbers"></param>
    /// <param name="Massage"></param>
    /// <returns></returns>
    private bool SetOrder(string numbers, out string Massage)
    {
        // Parses only the first four characters, each as one digit written straight into Order, so
        // longer input is accepted and its extra characters are ignored. Example: 3102 sets Order
        // to 3, 1, 0, 2 and reports it.
        if (numbers != null && numbers.Length < 4)
        {
            Massage = "\nPease write the numbers in this Format:####";
            return false;
        }
        for (int i = 0; i < 4; i++)
        {
            if (!byte.TryParse(numbers[i].ToString(), out Order[i]))
            {
                Massage = "\nPease write the numbers in this Format:####";
                return false;
            }
        }
        // Values must be unique and at most 3, which makes Order an arrangement of 0 to 3 that
        // Fight can use as array slots.
        if (!CheckArrayForRepetition(Order))
        {
            Massage = $"\nNumbers can not be repeated or above {Order.Length - 1}";
            return false;
        }
        Massage = $"\nOrder Changed to:{Order[0]}{Order[1]}{Order[2]}{Order[3]}";
        return true;
    }
    /// <summary>
    /// Makes sure there are not numbers 0-3 repeated or that there are not numbers higher than 3 in this array
    /// </summary>
    /// <param name="inPut"></param>
    /// <returns></returns>
    private bool CheckArrayForRepetition(byte[] inPut)
    {
        // Compares every pair of positions: equal values at different positions fail, and so does
        // any value above 3. Example: 0, 1, 1, 3 fails when position 1 meets position 2, while 0,
        // 1, 2, 3 passes.
        int i, j;

        i = 0;
        j = 0;
        foreach (byte value in inPut)
        {
            j = 0;
            foreach (byte value2 in inPut)
            {
                if (value == value2)
                {
                    if (i != j)
                    {
                        return false;
                    }
                }
                if (value > 3)
                {
                    return false;
                }
                j++;
            }
            i++;
        }
        return true;
    }
    /// <summary>
    /// Defines wich commands the user enter and what should happen if he/she for what reson enter something
    /// </summary>
    /// <param name="input"></param>
    /// <param name="characters"></param>
    public void EnterCommand(string input, Character[] characters)
    {
        int index;

        // Input must equal a spelling exactly, case included. Input that matches nothing still
        // falls through to the order check and then resumes the text.
        index = 0;
        foreach (string command in InputCommands)
        {
            foreach (string spelling in InputCommandsAutoCorrectionPool[index])
            {
                if (input == spelling)
                {
                    switch (command)
                    {
                        case "SEARCH BODIES":
                            {
                                bool HasFoundSomething;

                                HasFoundSomething = false;
                                foreach (var enemy in EnemyPool)
                                {
                                    if (enemy.Value.CheckIfDead())
                                    {
                                        HasFoundSomething = true;
                                        RoomInventory.AddMultibleItems(enemy.Value.Search(), 0, 0);
                                    }
                                }
                                if (HasFoundSomething)
                                {
                                    Content += "\nYou found something!";
                                }
                                else
                                {
                                    Content += "\nThere was nothing.";
                                }
                                IsWaiting = false;
                                break;
                            }
                        case "A":
                        case "ATTACK":
                            {
                                bool AreAllDead;

                                AreAllDead = true;
                                // The loop stops at the first living enemy, so the message
                                // appears only when every enemy is dead.
                                foreach (var enemy in EnemyPool)
                                {
                                    if (enemy.Value.CheckIfDead())
                                    {
                                        continue;
                                    }
                                    AreAllDead = false;
                                    break;
                                }
                                if (AreAllDead)
                                {
                                    Content += "\nThey are all dead already";
                                }
                                else
                                {
                                    // Runs only when at least one enemy is alive; each call is one
                                    // half of a round.
                                    Fight(characters);
                                }
                                break;
                            }
                        case "SHOW STATUS":
                            {
                                foreach (var enemy in EnemyPool)
                                {
                                    Content += "\n" + enemy.Value.Name + ":";
                                    foreach (BodyPart part in enemy.Value.Body)
                                    {
                                        // Casting the identifier to BodyPartsIndexer prints the
                                        // part's name instead of its number, followed by the two
                                        // Health entries.
                                        Content += "\n    " + (BodyPart.BodyPartsIndexer)part.BodyPartIdentifier + " " + part.Health[0] + "/" + part.Health[1];
                                    }
                                }
                                break;
                            }
                        case "HELP":
                            {
                                StringBuilder Helper;
                                int Countet;

                                Countet = 0;
                                Helper = new StringBuilder();
                                Helper.AppendLine().Append("------------------Commands------------------");
                                foreach (var explanation in CommandsExplanation)
                                {
                                    // Pads each command name to 17 characters with a slice of a
                                    // 17-space string, so names must stay at most 17 long; HELP (4
                                    // letters) gets 13 spaces.
                                    Helper.AppendLine().Append(InputCommands[Countet]).Append("                 ".Substring(InputCommands[Countet].Length)).Append(explanation);
                                    Countet++;
                                }
                                Content += Helper.ToString();
                                break;
                            }
                        case "C":
                            {
                                // Toggles between 2 and 0 and returns early, so no ~s is appended
                                // and IsWaiting is left as it was.
                                TypingSpeed = TypingSpeed == 0 ? 2 : 0;
                                return;
                            }
                        case "WALK FORWARD":
                            {
                                // Reports once for the first living enemy; the end message follows
                                // only when none is alive, which includes an empty pool.
                                foreach (var enemy in EnemyPool)
                                {
                                    if (!enemy.Value.IsDead)
                                    {
                                        Content += "\nYou can not walk past an enemy";
                                        break;
                                    }
                                }
                                if (EnemyPool.Values.All(enemy => enemy.IsDead))
                                {
                                    Content += "\nYou already reached the end i am sry, there will be more.";
                                }
                                break;
                            }
                        case "WALK LEFT":
                        case "WALK RIGHT":
                            {
                                Content += "\nThis cave has only one exit.";
                                break;
                            }
                        case "SWITCH ORDER":
                            {
                                // Appends its prompt and ~s and returns early, so the order check
                                // below does not run on this input; the next input counts as an
                                // order once WriteRoom has paused on that ~s.
                                Content += "\nEnter the order:";
                                ExpectetSomething = true;
                                IsWaiting = false;
                                Content += "~s";
                                return;
                            }
                    }
                    // ATTACK swapped at its TT is ATTACK again: a command runs once however often it matches
                    break;
                }
            }
            index++;
        }
        // IsWaiting is true only after WriteRoom reached the prompt's ~s. A failed attempt keeps
        // ExpectetSomething set for another try, and a command typed meanwhile runs and is then
        // also checked as an order.
        if (ExpectetSomething && IsWaiting)
        {
            string OrderMassge;
            bool HasSetOrder;

            HasSetOrder = SetOrder(input, out OrderMassge);
            if (HasSetOrder)
            {
                for (int i = 0; i < 4; i++)
                {
                    // Order[i] goes to characters[i], so digits apply by array position and
                    // characters needs at least four entries.
                    characters[i].Order = Order[i];
                }
                Content += OrderMassge;
                ExpectetSomething = false;
            }
            else
            {
                Content += OrderMassge;
            }
        }
        // Every path that reaches here ends the new text with a pause marker and lets WriteRoom
        // type it.
        Content += "~s";
        IsWaiting = false;
        return;
    }
    /// <summary>
    /// Processes the whole combat
    /// </summary>
    /// <param name="characters"></param>
    private void Fight(Character[] characters)
    {
        Random rand;
        int indexOfLiving;
        int BodyPartIndex;
        string DamageOutcome;
        int CharacterIndex;

        // Toggling first makes consecutive calls alternate between the characters' attack and the
        // enemies' attack.
        FightSwitch = !FightSwitch;
        rand = new Random();
        IsWaiting = false;
        if (FightSwitch)
        {
            Content += "\n------------------";
            foreach (var enemy in EnemyPool)
            {
                if (enemy.Value.CheckIfDead())
                {
                    Content += "\n" + enemy.Value.Name + " is dead";
                }
                else
                {
                    CharacterIndex = 0;
                    // Finds the character with Order 0; if that one is dead the character after it
                    // in the array, or the first after the last, is hit instead.
                    foreach (Character character in characters)
                    {
                        if (character.Order == 0)
                        {
                            if (!character.CheckIfDead())
                            {
                                break;
                            }
                            CharacterIndex = (CharacterIndex + 1) % characters.Length;
                            break;
                        }
                        CharacterIndex++;
                    }
                    // Enemies hit body parts 0 to 4 only, since Next excludes its upper bound.
                    BodyPartIndex = rand.Next(0, 5);
                    characters[CharacterIndex].Body[BodyPartIndex].TakeHitFrom(enemy.Value.EnemyWeapon, characters[CharacterIndex].Body, out DamageOutcome);
                    Content += "\n" + enemy.Value.Name + " hit " + characters[CharacterIndex].Name + " for " + DamageOutcome;
                }
            }
        }
        else
        {
            Content += "\n------------------";
            Weapon[] WeaponOrderArray;
            Character[] CharactersInOrder;

            WeaponOrderArray = new Weapon[2];
            CharactersInOrder = new Character[4];
            // Puts each character at the slot its Order names, which lists them in attack order;
            // the four Orders must be 0 to 3 without repeats.
            foreach (Character character in characters)
            {
                CharactersInOrder[character.Order] = character;
            }
            foreach (Character character in CharactersInOrder)
            {
                // The right and then the left weapon slot; each weapon hits the same randomly
                // chosen body part.
                WeaponOrderArray[0] = (Weapon)character.ItemSlots[(int)ItemSlot.SlotNames.RightArmWeaponSlot].UsedItem;
                WeaponOrderArray[1] = (Weapon)character.ItemSlots[(int)ItemSlot.SlotNames.LeftArmWeaponSlot].UsedItem;
                // Picks enemy 0 or 1 at random, falling back to the first living one; if both are
                // dead the turn ends with Victory and the remaining characters do not attack.
                if (!GetLivingThing(new Enemy[] { EnemyPool[0], EnemyPool[1] }, rand.Next(0, 2), out indexOfLiving))
                {
                    Content += "\nVictory!";
                    return;
                }
                // Characters can hit any of the six parts, 0 to 5.
                BodyPartIndex = rand.Next(0, 6);
                EnemyPool[indexOfLiving].Body[BodyPartIndex].TakeHitFrom(WeaponOrderArray[0], EnemyPool[indexOfLiving].Body, out DamageOutcome);
                Content += "\n" + character.Name + " hit " + EnemyPool[indexOfLiving].Name + " for " + DamageOutcome;
                EnemyPool[indexOfLiving].Body[BodyPartIndex].TakeHitFrom(WeaponOrderArray[1], EnemyPool[indexOfLiving].Body, out DamageOutcome);
                Content += " + " + DamageOutcome;
            }
        }
        return;
    }
    private bool GetLivingThing(Enemy[] enemies, int startIndexer, out int indexOfLiving)
    {
        // Returns the start index if that enemy lives; otherwise scans from 0 and returns the
        // first living enemy, or false with indexOfLiving equal to enemies.Length when all are
        // dead. Example: start 1 with enemy 1 dead and enemy 0 alive gives 0.
        indexOfLiving = startIndexer;
        if (enemies[startIndexer].CheckIfDead())
        {
            indexOfLiving = 0;
            do
            {
                if (indexOfLiving > enemies.Length - 1)
                {
                    return false;
                }
                if (!enemies[indexOfLiving].CheckIfDead())
                {
                    return true;
                }
                indexOfLiving = indexOfLiving + 1;
            }
            while (true);
        }
        else
        {
            return true;
        }
    }
    /// <summary>
    /// Commands the next typed letter how to colour
    /// </summary>
    /// <param name="command"></param>
    /// <param name="item"></param>
    private void SetColor(char command, Item item = null)
    {
        // Each call made for a queued character must add exactly one colour to keep TextColor
        // aligned; 't', and an item rarity outside 0 to 4, add none.
        switch (command)
        {
            case 'e':
                {
                    TextColor.Add(new Color(251, 9, 9));
                    break;
                }
            case 'i':
                {
                    // Item colour depends only on Rarity, so item must be non-null for 'i'.
                    switch (item.Rarity)
                    {
                        case 0:
                            {
                                TextColor.Add(new Color(239, 238, 230));
                                break;
                            }
                        case 1:
                            {
                                TextColor.Add(new Color(0x00, 0xAB, 0x06));
                                break;
                            }
                        case 2:
                            {
                                TextColor.Add(new Color(0x27, 0x73, 0xFF));
                                break;
                            }
                        case 3:
                            {
                                TextColor.Add(new Color(0xFF, 0x00, 0xB2));
                                break;
                            }
                        case 4:
                            {
                                TextColor.Add(new Color(0xF8, 0xEB, 0x37));
                                break;
                            }
                        default:
                            break;
                    }
                    break;
                }
            case 't':
                {
                    IsWaiting = true;
                    break;
                }
            default:
                {
                    // Plain grey; any code not listed, such as the 's' that WriteRoom passes for
                    // ordinary text, ends up here.
                    TextColor.Add(new Color(0xbf, 0xbf, 0xbf));
                    break;
                }
        }
    }
    /// <summary>
    /// Sends the next letter in the queue with the next current text so that it can be diplayed
    /// </summary>
    public void WriteRoom()
    {
        string ExtendedName;

        // Loops until a pause is reached, so Content must hold a marker past TextIndexer;
        // EnterCommand ends each batch with ~s.
        while (!IsWaiting)
        {
            if (Content[TextIndexer] != '~')
            {
                CurrentTextBuffer.Enqueue(Content[TextIndexer]);
                SetColor('s');
                TextIndexer++;
                continue;
            }
            // A marker is a tilde and a code letter, followed for e and i by a one-digit key.
            // Example: with enemy 0 named Rat, Hi ~e0!~s queues Hi and a space in grey, Rat in red
            // and ! in grey, then leaves TextIndexer just past the s.
            switch (Content[TextIndexer + 1])
            {
                case 'e':
                    {
                        TextIndexer += 2;
                        ExtendedName = EnemyPool[int.Parse(Content[TextIndexer].ToString())].Name;
                        for (int i = 0; i < ExtendedName.Length; i++)
                        {
                            CurrentTextBuffer.Enqueue(ExtendedName[i]);
                            SetColor('e');
                        }
                        TextIndexer++;
                        break;
                    }
                case 'i':
                    {
                        TextIndexer += 2;
                        Console.WriteLine(Content[TextIndexer]);
                        ExtendedName = ItemPool[int.Parse(Content[TextIndexer].ToString())].Name;
                        for (int i = 0; i < ExtendedName.Length; i++)
                        {
                            CurrentTextBuffer.Enqueue(ExtendedName[i]);
                            SetColor('i', ItemPool[int.Parse(Content[TextIndexer].ToString())]);
                        }
                        // The item also goes into the room inventory each time its marker is
                        // typed.
                        RoomInventory.AddItem(ItemPool[int.Parse(Content[TextIndexer].ToString())], 0, 0);
                        TextIndexer++;
                        break;
                    }
                case 's':
                    {
                        TextIndexer += 2;
                        IsWaiting = true;
                        break;
                    }
                default:
                    {
                        // An unknown code skips only the tilde and pauses; on the next call the
                        // code letter is typed as ordinary text.
                        TextIndexer++;
                        IsWaiting = true;
                        break;
                    }
            }
        }
    }
    /// <summary>
    /// Used to change the speed of the text witch will be displayed
    /// </summary>
    public void Typer()
    {
        // Called once per tick: OwnTime must reach TypingSpeed before a character moves, so with 2
        // one character appears every second call and with 0 one appears on every call.
        OwnTime++;
        if (OwnTime >= TypingSpeed && CurrentTextBuffer.Count() != 0)
        {
            // A newline opens a new row before it is appended, so it becomes that row's first
            // character and still uses one colour entry.
            if(CurrentTextBuffer.Peek() == '\n')
            {
                CurrentText.AddLast(new StringBuilder());
            }
            OwnTime = 0;
            CurrentText.Last().Append(CurrentTextBuffer.Dequeue());
        }
    }
    /// <summary>
    /// Draws everything including the room and its content
    /// </summary>
    /// <param name="_spriteBatch"></param>
    public void DrawRoom(SpriteBatch _spriteBatch)
    {
        int colorIndex;
        int counter;
        Vector2 LocalOffset;
        Vector2 DrawOffset;

        // colorIndex runs across all rows in order and matches TextColor one-to-one with the typed
        // characters.
        colorIndex = 0;
        counter = 1;
        LocalOffset = Vector2.Zero;
        DrawOffset = new Vector2(14, 10);
        // The inventory is drawn before this batch begins.
        RoomInventory.DrawInventory(_spriteBatch);
        _spriteBatch.Begin();
        foreach (StringBuilder Row in CurrentText)
        {
            string rowText = Row.ToString();
            for (int i = 0; i < rowText.Length; i++)
            {
                char symbol = rowText[i];
                // Each character is drawn on its own so it can take its own colour, and X advances
                // by its measured width.
                _spriteBatch.DrawString(Font, symbol.ToString(), Position + DrawOffset + LocalOffset + ScrollOffset, TextColor[colorIndex]);
                colorIndex++;
                LocalOffset.X += Font.MeasureString(symbol.ToString()).X;
            }
            // Sets rather than adds the row offset, so after the loop LocalOffset.Y equals the row
            // count times LineSpacing.
            LocalOffset = new Vector2(0, Font.LineSpacing * counter);
            counter++;
        }
        // Scrolls up one line per draw while the text bottom is past the visible height. Example:
        // a Field 2000 high gives (2000 - 100) * 0.2685 = 510.15; 26 rows of 20 pixels reach 520,
        // so the text moves up by 20.
        if ((LocalOffset.Y + ScrollOffset.Y) > (Field.Height - VertikalOffset) * Scale)
        {
            ScrollOffset.Y -= Font.LineSpacing;
        }
        // The field is drawn after the text in the same batch, with the same Scale used for the
        // scroll limit.
        _spriteBatch.Draw(Field, Position, null, Color.White, 0, Vector2.Zero, Scale, SpriteEffects.None, 0);
        _spriteBatch.End();
    }
}
