using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;


public class BaseGameComponent
{
    public readonly int ID;
    public Texture2D Texture;
    public Vector2 Origin;
    public Vector2 Position;
    public float Scale, Rotation;
    // casting weare possible because the owner is defind with an own class
    public int OwnerId
    {
        get; set;
    }

    /// <summary>
    /// ID is readonly and fixed here, while OwnerId can be reassigned later when the component
    /// changes hands.
    /// </summary>
    public BaseGameComponent(int id, Texture2D texture, float scale = 1)
    {
        Scale = scale;
        ID = id;
        Texture = texture;
    }
}
