/*
 * Holds one body section's health, condition flags and armour slot; TakeHitFrom lowers health from
 * a weapon hit and DrawBodyPart tints the sprite by how much health is lost.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

class BodyPart : BaseGameComponent
{
    // indexer for body part
    public enum BodyPartsIndexer
    {
        LeftArm,
        RightArm,
        Head,
        UpperBody,
        LeftLeg,
        RightLeg
    }
    // to index the conditions for checking if it exists for the bodypart
    protected enum HealthCondition
    {
        Broken,
        LightBleed,
        HeavyBleed,
        Poisoned
        
    }

    public int BodyPartIdentifier;
    /// <summary>
    /// Health[0] is current health and Health[1] the maximum; both start at TotalHealth, and
    /// TakeHitFrom lowers only Health[0].
    /// </summary>
    public float[] Health;
    public bool[] HealthConditions;
    public Armor ArmorSlot;
    public int FireTick;
    public string Type;

    public virtual float TakeHitFrom(Weapon weapon, BodyPart[] body, out string readOut)
    {
        float totalDamage = weapon.CalcDamage(this);

        // Once this part is already below zero the hit spills over: every part in body, this one
        // included, loses the damage divided by the four HealthCondition values, truncated to int,
        // so 10 damage takes 2 from each.
        if (Health[0] < 0)
        {
            foreach (BodyPart part in body)
            {
                part.Health[0] -= (int)(totalDamage / Enum.GetValues(typeof(HealthCondition)).Length);
            }
        }
        else
        {
            Health[0] -= totalDamage;
        }

        readOut = totalDamage.ToString();
        return totalDamage;
        // damage overspill effect damages other body parts
    }
    
    public BodyPart(Texture2D texture, float TotalHealth, float scale = 1, int id = 0) : base(id, texture, scale)
    {
        Texture = texture;
        Health = new float[2];
        Health[1] = TotalHealth;
        Health[0] = TotalHealth;
        ArmorSlot = null;
        HealthConditions = new bool[Enum.GetValues(typeof(HealthCondition)).Length];
        Scale = scale;
    }

    public void DrawBodyPart(SpriteBatch _spriteBatch)
    {
        // With maximum 20 and current 10, green is 211 and blue 90, giving Color(211,90,90), so
        // the sprite reddens from (181,181,181) as health drops; at zero or below it turns dark
        // grey.
        int green = (int)(181 + 61 / Health[1] * (Health[1] - Health[0]));
        int blue = (int)(181 + -182 / Health[1] * (Health[1] - Health[0]));
        if(Health[0] <= 0)
        {
            green = 40;
            blue = 40;
        }
        _spriteBatch.Begin();
        _spriteBatch.Draw(Texture, Position, null, new Color(green, blue, blue), 0, Vector2.Zero, Scale, SpriteEffects.None, 0);
        _spriteBatch.End();
    }


}
