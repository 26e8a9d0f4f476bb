using Microsoft.Xna.Framework.Graphics;

class Armor: Item
{
    public float[] ArmorValues;
    public int[] ArmoredArea;
    public float Durability;

    /// <summary>
    /// Only Rarity is set here; the caller sets ArmorValues (blunt, pierce, slash) and ArmoredArea,
    /// where 4 in ArmoredArea[0] lets upper body armour cover the legs too.
    /// </summary>
    public Armor(string name, int id, int[] dimensions, Texture2D texture, int rarity, float scale): base(name, id, dimensions, texture, scale)
    {
        Rarity = rarity;
    }
}
