using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Linq;

class Enemy
{
    public Item[] EnemyInventory;
    public BodyPart[] Body;
    readonly int ID;
    public Weapon EnemyWeapon;
    public Armor[] EnemyArmor;
    public bool IsDead;
    private bool IsSearched;
    public int Order;
    public string Name;
    /// <summary>
    /// BodyPartsHealth needs at least six entries, and items must not be null because its length is
    /// read.
    /// </summary>
    public Enemy(Weapon weapon, Armor[] armor, Item[] items, int order, int[] BodyPartsHealth, int id, string name, bool isDead = false)
    {
        IsDead = isDead;
        ID = id;
        Order = order;
        Body = new BodyPart[Enum.GetValues(typeof(BodyPart.BodyPartsIndexer)).Length];
        Name = name;
        // for the person to be complete when skining
        if (armor == null)
        {
            // Null armor becomes an empty array so that Search can loop and size its result
            // without a null check.
            EnemyArmor = new Armor[0];
        }
        else
        {
            EnemyArmor = armor;
        }
        foreach (BodyPart.BodyPartsIndexer part in Enum.GetValues(typeof(BodyPart.BodyPartsIndexer)))
        {
            Body[(int)part] = new BodyPart(null, BodyPartsHealth[(int)part], 0.2f, 0);
            Body[(int)part].Position = Vector2.Zero;
            // body is owned by the chracter the head all the bodyparts are giving ownership as well
            Body[(int)part].OwnerId = ID;
            Body[(int)part].BodyPartIdentifier = (int)part;
        }

        int indexer = 0;
            EnemyInventory = new Item[items.Length];
            foreach (Item item in items)
            {
                // Each carried item is marked as owned by this enemy.
                item.OwnerId = ID;
                EnemyInventory[indexer] = item;
                indexer++;
            }
        
        if (weapon == null)
        {
            // ID 69 marks the fist, and Search uses it to keep the fist out of the loot.
            EnemyWeapon = new Weapon("Fist", 69, new int[] { 0, 0 }, null, new float[] { 2, 0, 0, 0 }, 0, 1);
        }
        else
        {
            EnemyWeapon = weapon;
        }

        
    }

    /// <summary>
    /// Unlike Character, a part at exactly zero still counts as alive here, and only strictly
    /// negative health on every part sets IsDead.
    /// </summary>
    public bool CheckIfDead()
    {
        foreach (BodyPart part in Body)
        {
            // when nor dead returns false
            if (part.Health[0] >= 0)
            {
                return false;
            }
        }
        IsDead = true;
        return true;
    }

    public Item[] Search()
    {
        // to avoid a dead one where the items are a non dead one, and to hand the loot out only once
        if (!IsDead || IsSearched)
        {
            return new Item[] { };
        }
        IsSearched = true;
       
        int indexer = 0;
        // One extra slot is kept for the weapon, so with a fist or null armor the trailing entries
        // stay null.
        Item[] itemArray = new Item[this.EnemyInventory.Count() + 1 + EnemyArmor.Length];

        foreach (Item item in this.EnemyInventory)
        {
            itemArray[indexer] = item;
            indexer++;
        }

        // weil fisten nich aufnembar sein soll nur waffen
        if (this.EnemyWeapon.ID != 69)
        {
            itemArray[indexer] = this.EnemyWeapon;
            indexer++;
        }
        foreach (Armor armor in this.EnemyArmor)
        {
            // for testing purpuses at the moment
            if (armor != null)
            {
                itemArray[indexer] = armor;
                indexer ++;
            }
        }

        return itemArray;
    }
}
