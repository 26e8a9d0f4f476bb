using Microsoft.Xna.Framework.Graphics;

class Armor: Item
{
    public float[] ArmorValues;
    public int[] ArmoredArea;
    public float Durability;
    public string Name;
    public int[] Dimensions;

    /// <summary>
    /// Only Rarity is set here, so ArmorValues, ArmoredArea and Durability stay null or zero until
    /// assigned elsewhere.
    /// </summary>
    public Armor(string name, int id, int[] dimensions, Texture2D texture, int rarity, float scale): base(name, id, dimensions, texture, scale)
    {
        Rarity = rarity;
    }
}
