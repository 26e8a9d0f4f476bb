using Microsoft.Xna.Framework.Graphics;

/// <summary>
/// Item with four damage values (blunt, pierce, slash, poison) and a durability that starts at 100.
/// </summary>
internal class Weapon : Item
{
    public float[] Damages;
    public float Durability;

    public Weapon(string name, int id, int[] dimensions, Texture2D texture, float[] damages, int rarity, float scale = 1f) : base(name, id, dimensions, texture, scale)
    {
        if (texture != null)
        {
            AdjustedWidth = texture.Width;
            AdjustedHight = texture.Height;
        }
        Durability = 100;
        Damages = damages;
        Rarity = rarity;
    }
    /// <summary>
    /// Returns one float value as the unprotected taken damage and also sets the broken conditions for a BodyPart depending on the damage and the armor worn 
    /// </summary>
    /// <param name="bodyPart"></param>
    /// <returns></returns>
    public float CalcDamage(BodyPart bodyPart)
    {
        float allDamage;
        float damageAfterArmor;
        float conditionThreshold;
        float[] armor;

        allDamage = 0;
        damageAfterArmor = 0;
        // 10 damage after armour is the threshold for a chance to set a health condition and wear
        // the weapon.
        conditionThreshold = 10;
        armor = new float[3];
        var rand = new System.Random();
        if (bodyPart.ArmorSlot != null)
        {
            armor = bodyPart.ArmorSlot.ArmorValues;
        }
        damageAfterArmor = Damages[(int)DamageIndexer.Blunt] - (Damages[(int)DamageIndexer.Blunt] * armor[(int)ArmorIndexer.Blunt]);
        if (damageAfterArmor >= conditionThreshold)
        {
            // The upper bound is kept at 1 or more, so armour below 0.1 rolls 1. With armour 1.0 the
            // bound is 10, so the roll always succeeds.
            if (rand.Next(1, System.Math.Max(1, (int)(armor[(int)ArmorIndexer.Blunt] * 10))) <= conditionThreshold)
            {
                bodyPart.HealthConditions[(int)HealthCondition.Broken] = true;
                Durability -= damageAfterArmor;
            }
        }
        allDamage += damageAfterArmor;
        damageAfterArmor = Damages[(int)DamageIndexer.Pierc] - (Damages[(int)DamageIndexer.Pierc] * armor[(int)ArmorIndexer.Pierc]);
        allDamage += damageAfterArmor;
        damageAfterArmor = Damages[(int)DamageIndexer.Slash] - (Damages[(int)DamageIndexer.Slash] * armor[(int)ArmorIndexer.Slash]);
        if (damageAfterArmor >= conditionThreshold)
        {
            if (rand.Next(1, System.Math.Max(1, (int)(armor[(int)ArmorIndexer.Slash] * conditionThreshold))) <= conditionThreshold)
            {
                // 20 or more slash damage sets a heavy bleed, otherwise a light one.
                if (damageAfterArmor >= 20)
                {
                    bodyPart.HealthConditions[(int)HealthCondition.HeavyBleed] = true;
                }
                else
                {
                    bodyPart.HealthConditions[(int)HealthCondition.LightBleed] = true;
                }
                Durability -= damageAfterArmor;
            }
        }
        allDamage += damageAfterArmor;
        return allDamage;
    }
}
