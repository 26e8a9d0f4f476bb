/*
 * Gathers, for one body, the health and armour arrays of each part and the weapon damage of both
 * arms, then formats them as a fixed-layout text block. The constructor walks the body parts in
 * the order given and, for each, looks up the matching item slot. HealthStats and ArmorStats fill
 * in the order the parts appear, while DamageStats fills only from the arms. BuildStatString then
 * reads fixed indices 0 to 5 and 0 to 1 with the labels noted below, so it relies on the body
 * listing all six part kinds in that order.
 */
using System.Text;

struct Stats
{
    /// <summary>
    /// Each entry is the part's own Health array reference, so the struct shows the values current
    /// when the string is built; entries 0 and 1 print as the two sides of x/y.
    /// </summary>
    public float[][] HealthStats;
    /// <summary>
    /// Three values per part, printed as Blunt, Pierc and Slash.
    /// </summary>
    public float[][] ArmorStats;
    /// <summary>
    /// Two entries, one per arm, each printed as Blunt, Pierc, Slash and Poison.
    /// </summary>
    public float[][] DamageStats;
    // 0 left Hand/Arm
    // 1 right Hand/Arm
    // 2 head
    // 3 middle Part
    // 4 left Leg/Foot
    // 5 right Leg/Foot

    public Stats(BodyPart[] body, ItemSlot[] items)
    {
        // Six slots for health and armour, two for damage.
        HealthStats = new float[6][];
        ArmorStats = new float[6][];
        DamageStats = new float[2][];
        int ArmorAndHealthCount;
        int HealthCount;
        int DamageCount;

        // Counters advance only when a part is handled, so slot numbers follow the order of body
        // rather than the identifiers; in the order listed above, the two agree.
        ArmorAndHealthCount = 0;
        HealthCount = 0;
        DamageCount = 0;
        foreach (BodyPart part in body)
        {
            switch (part.BodyPartIdentifier)
            {
                // Each arm fills health, armour and damage from its own armour and weapon slots,
                // then advances all three counters.
                case (int)BodyPart.BodyPartsIndexer.LeftArm:
                    {
                        HealthStats[HealthCount] = part.Health;
                        if (items[(int)ItemSlot.SlotNames.LeftArmArmorSlot].IsUsed)
                        {
                            ArmorStats[ArmorAndHealthCount] = ((Armor)items[(int)ItemSlot.SlotNames.LeftArmArmorSlot].UsedItem).ArmorValues;
                        }
                        else
                        {
                            // A part without armour counts as zero protection of every kind.
                            ArmorStats[ArmorAndHealthCount] = new float[3];
                        }
                        if (items[(int)ItemSlot.SlotNames.LeftArmWeaponSlot].IsUsed)
                        {
                            DamageStats[DamageCount] = ((Weapon)items[(int)ItemSlot.SlotNames.LeftArmWeaponSlot].UsedItem).Damages;
                        }
                        else
                        {
                            // An empty weapon slot gets a default of 3 blunt damage;
                            // BuildStatString recognises 3, 0, 0 as no weapon.
                            DamageStats[DamageCount] = new float[] { 3, 0, 0, 0 };
                        }
                        HealthCount++;
                        DamageCount++;
                        ArmorAndHealthCount++;
                        break;
                    }
                case (int)BodyPart.BodyPartsIndexer.RightArm:
                    {
                        HealthStats[HealthCount] = part.Health;
                        if (items[(int)ItemSlot.SlotNames.RightArmArmorSlot].IsUsed)
                        {
                            ArmorStats[ArmorAndHealthCount] = ((Armor)items[(int)ItemSlot.SlotNames.RightArmArmorSlot].UsedItem).ArmorValues;
                        }
                        else
                        {
                            ArmorStats[ArmorAndHealthCount] = new float[3];
                        }
                        if (items[(int)ItemSlot.SlotNames.RightArmWeaponSlot].IsUsed)
                        {
                            DamageStats[DamageCount] = ((Weapon)items[(int)ItemSlot.SlotNames.RightArmWeaponSlot].UsedItem).Damages;
                        }
                        else
                        {
                            DamageStats[DamageCount] = new float[] { 3, 0, 0, 0 };
                        }
                        HealthCount++;
                        DamageCount++;
                        ArmorAndHealthCount++;
                        break;
                    }
                // Head and upper body fill health and armour only; DamageCount moves only for
                // arms.
                case (int)BodyPart.BodyPartsIndexer.Head:
                    {
                        HealthStats[HealthCount] = part.Health;
                        if (items[(int)ItemSlot.SlotNames.HeadArmorSlot].IsUsed)
                        {
                            ArmorStats[ArmorAndHealthCount] = ((Armor)items[(int)ItemSlot.SlotNames.HeadArmorSlot].UsedItem).ArmorValues;
                        }
                        else
                        {
                            ArmorStats[ArmorAndHealthCount] = new float[3];
                        }
                        ArmorAndHealthCount++;
                        HealthCount++;
                        break;
                    }
                case (int)BodyPart.BodyPartsIndexer.UpperBody:
                    {
                        HealthStats[HealthCount] = part.Health;
                        if (items[(int)ItemSlot.SlotNames.UpperBodyArmorSlot].IsUsed)
                        {
                            ArmorStats[ArmorAndHealthCount] = ((Armor)items[(int)ItemSlot.SlotNames.UpperBodyArmorSlot].UsedItem).ArmorValues;
                        }
                        else
                        {
                            ArmorStats[ArmorAndHealthCount] = new float[3];
                        }
                        ArmorAndHealthCount++;
                        HealthCount++;
                        break;
                    }
                case (int)BodyPart.BodyPartsIndexer.LeftLeg:
                    {
                        HealthStats[HealthCount] = part.Health;
                        // Legs have no armour slot of their own: each takes the upper-body
                        // armour's values when that armour's first ArmoredArea entry is 4,
                        // otherwise zeros.
                        if (items[(int)ItemSlot.SlotNames.UpperBodyArmorSlot].IsUsed && ((Armor)items[(int)ItemSlot.SlotNames.UpperBodyArmorSlot].UsedItem).ArmoredArea[0] == 4)
                        {
                            ArmorStats[ArmorAndHealthCount] = ((Armor)items[(int)ItemSlot.SlotNames.UpperBodyArmorSlot].UsedItem).ArmorValues;
                        }
                        else
                        {
                            ArmorStats[ArmorAndHealthCount] = new float[3];
                        }
                        HealthCount++;
                        ArmorAndHealthCount++;
                        break;
                    }
                case (int)BodyPart.BodyPartsIndexer.RightLeg:
                    {
                        HealthStats[HealthCount] = part.Health;
                        if (items[(int)ItemSlot.SlotNames.UpperBodyArmorSlot].IsUsed && ((Armor)items[(int)ItemSlot.SlotNames.UpperBodyArmorSlot].UsedItem).ArmoredArea[0] == 4)
                        {
                            ArmorStats[ArmorAndHealthCount] = ((Armor)items[(int)ItemSlot.SlotNames.UpperBodyArmorSlot].UsedItem).ArmorValues;
                        }
                        else
                        {
                            ArmorStats[ArmorAndHealthCount] = new float[3];
                        }
                        HealthCount++;
                        ArmorAndHealthCount++;
                        break;
                    }
                // Identifiers outside the six cases are skipped, and no slot is filled for them.
                default:
                    break;
            }
        }
    }
    /// <summary>
    /// Builts the stat string for the room
    /// </summary>
    /// <returns></returns>
    public string BuildStatString()
    {
        StringBuilder Builder;
        string spacerString;
        int damagepadder;
        int armorpadder;
        int armorDamageSpacer;
        int armorDamageSpacer2;

        Builder = new StringBuilder();
        // 32 spaces; every gap is a slice of it, so no computed length may exceed 32. Section
        // headings are indented 4 and value rows 8.
        spacerString = "                                ";
        damagepadder = 14;
        armorpadder = 9;
        armorDamageSpacer = 4;
        armorDamageSpacer2 = 8;
        // Left Arm: followed by 9 spaces makes 18 characters before the health values.
        Builder.Append("Left Arm:")
            .Append(spacerString.Substring(0, armorpadder))
            .Append(HealthStats[0][0])
            .Append('/')
            .Append(HealthStats[0][1]);
        // Two passes, for index 0 and 1, the arms; the left-arm header is written before the loop,
        // so only the second pass writes a header, for the right arm.
        for (int i = 0; i < 2; i++)
        {
            if (i == 1)
            {
                Builder.AppendLine();
                Builder.Append("Right Arm:")
                    .Append(spacerString.Substring(0, armorDamageSpacer2))
                    .Append(HealthStats[1][0])
                    .Append('/')
                    .Append(HealthStats[1][1]);
            }
            Builder.AppendLine()
                .Append(spacerString.Substring(0, armorDamageSpacer))
                .Append("Protection:");
            // Gap before each value: Blunt and Slash get 32 - 4 - 14 = 14 spaces, Pierc gets 13
            // and Poison 12.
            Builder.AppendLine()
                .Append(spacerString.Substring(0, armorDamageSpacer2))
                .Append("Blunt:")
                .Append(spacerString.Substring(damagepadder, spacerString.Length - armorDamageSpacer - damagepadder))
                .Append(ArmorStats[i][0]);
            Builder.AppendLine()
                .Append(spacerString.Substring(0, armorDamageSpacer2))
                .Append("Pierc:")
                .Append(spacerString.Substring(damagepadder, spacerString.Length - armorDamageSpacer - (damagepadder + 1)))
                .Append(ArmorStats[i][1]);
            Builder.AppendLine()
                .Append(spacerString.Substring(0, armorDamageSpacer2))
                .Append("Slash:")
                .Append(spacerString.Substring(damagepadder, spacerString.Length - armorDamageSpacer - damagepadder))
                .Append(ArmorStats[i][2]);
            // Detects the constructor's unarmed default by the first three values only, not
            // poison. None goes on the Damage heading line after 17 spaces, and the four damage
            // rows still follow, showing 3, 0, 0, 0.
            if (DamageStats[i][0] == 3 && DamageStats[i][1] == 0 && DamageStats[i][2] == 0)
            {
                Builder.AppendLine()
                    .Append(spacerString.Substring(0, armorDamageSpacer))
                    .Append("Damage:")
                    .Append(spacerString.Substring(9, spacerString.Length - armorDamageSpacer - (damagepadder - 3)))
                    .Append("None");
            }
            else
            {
                Builder.AppendLine()
                    .Append(spacerString.Substring(0, armorDamageSpacer))
                    .Append("Damage:");
            }
            Builder.AppendLine()
                .Append(spacerString.Substring(0, armorDamageSpacer2))
                .Append("Blunt:")
                .Append(spacerString.Substring(damagepadder, spacerString.Length - armorDamageSpacer - damagepadder))
                .Append(DamageStats[i][0]);
            Builder.AppendLine()
                .Append(spacerString.Substring(0, armorDamageSpacer2))
                .Append("Pierc:")
                .Append(spacerString.Substring(damagepadder, spacerString.Length - armorDamageSpacer - (damagepadder + 1)))
                .Append(DamageStats[i][1]);
            Builder.AppendLine()
                .Append(spacerString.Substring(0, armorDamageSpacer2))
                .Append("Slash:")
                .Append(spacerString.Substring(damagepadder, spacerString.Length - armorDamageSpacer - damagepadder))
                .Append(DamageStats[i][2]);
            Builder.AppendLine()
                .Append(spacerString.Substring(0, armorDamageSpacer2))
                .Append("Poison:")
                .Append(spacerString.Substring(damagepadder, spacerString.Length - armorDamageSpacer - (damagepadder + 2)))
                .Append(DamageStats[i][3]);
        }
        // Head: gets 14 spaces; head and upper body show protection rows only, no damage.
        Builder.AppendLine()
            .Append("Head:")
            .Append(spacerString.Substring(0, armorpadder + 5))
            .Append(HealthStats[2][0])
            .Append('/')
            .Append(HealthStats[2][1]);
        Builder.AppendLine()
            .Append(spacerString.Substring(0, armorDamageSpacer))
            .Append("Protection:");
        Builder.AppendLine()
            .Append(spacerString.Substring(0, armorDamageSpacer2))
            .Append("Blunt:")
            .Append(spacerString.Substring(damagepadder, spacerString.Length - armorDamageSpacer - damagepadder))
            .Append(ArmorStats[2][0]);
        Builder.AppendLine()
            .Append(spacerString.Substring(0, armorDamageSpacer2))
            .Append("Pierc:")
            .Append(spacerString.Substring(damagepadder, spacerString.Length - armorDamageSpacer - (damagepadder + 1)))
            .Append(ArmorStats[2][1]);
        Builder.AppendLine()
            .Append(spacerString.Substring(0, armorDamageSpacer2))
            .Append("Slash:")
            .Append(spacerString.Substring(damagepadder, spacerString.Length - armorDamageSpacer - damagepadder))
            .Append(ArmorStats[2][2]);
        // Upper Boddy: with 4 spaces makes 16 characters.
        Builder.AppendLine()
            .Append("Upper Boddy:")
            .Append(spacerString.Substring(0, armorpadder - 5))
            .Append(HealthStats[3][0])
            .Append('/')
            .Append(HealthStats[3][1]);
        Builder.AppendLine()
            .Append(spacerString.Substring(0, armorDamageSpacer))
            .Append("Protection:");
        Builder.AppendLine()
            .Append(spacerString.Substring(0, armorDamageSpacer2))
            .Append("Blunt:")
            .Append(spacerString.Substring(damagepadder, spacerString.Length - armorDamageSpacer - damagepadder))
            .Append(ArmorStats[3][0]);
        Builder.AppendLine()
            .Append(spacerString.Substring(0, armorDamageSpacer2))
            .Append("Pierc:")
            .Append(spacerString.Substring(damagepadder, spacerString.Length - armorDamageSpacer - (damagepadder + 1)))
            .Append(ArmorStats[3][1]);
        Builder.AppendLine()
            .Append(spacerString.Substring(0, armorDamageSpacer2))
            .Append("Slash:")
            .Append(spacerString.Substring(damagepadder, spacerString.Length - armorDamageSpacer - damagepadder))
            .Append(ArmorStats[3][2]);
        // Left Leg: gets 10 spaces and Right Leg: gets 8 below.
        Builder.AppendLine()
            .Append("Left Leg:")
            .Append(spacerString.Substring(0, armorpadder + 1))
            .Append(HealthStats[4][0])
            .Append('/')
            .Append(HealthStats[4][1]);
        // Same pattern as the arms for indices 4 and 5: the left-leg header comes before the loop,
        // and no damage rows are written.
        for (int i = 4; i < 6; i++)
        {
            if (i == 5)
            {
                Builder.AppendLine()
                    .Append("Right Leg:")
                    .Append(spacerString.Substring(0, armorpadder - 1))
                    .Append(HealthStats[i][0])
                    .Append('/')
                    .Append(HealthStats[i][1]);
            }
            Builder.AppendLine()
                .Append(spacerString.Substring(0, armorDamageSpacer))
                .Append("Protection:");
            Builder.AppendLine()
                .Append(spacerString.Substring(0, armorDamageSpacer2))
                .Append("Blunt:")
                .Append(spacerString.Substring(damagepadder, spacerString.Length - armorDamageSpacer - damagepadder))
                .Append(ArmorStats[i][0]);
            Builder.AppendLine()
                .Append(spacerString.Substring(0, armorDamageSpacer2))
                .Append("Pierc:")
                .Append(spacerString.Substring(damagepadder, spacerString.Length - armorDamageSpacer - (damagepadder + 1)))
                .Append(ArmorStats[i][1]);
            Builder.AppendLine()
                .Append(spacerString.Substring(0, armorDamageSpacer2))
                .Append("Slash:")
                .Append(spacerString.Substring(damagepadder, spacerString.Length - armorDamageSpacer - damagepadder))
                .Append(ArmorStats[i][2]);
        }
        // The text starts with the Left Arm line without a leading newline; each later line is
        // preceded by AppendLine.
        return Builder.ToString();
    }
}
