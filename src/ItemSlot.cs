/*
 * An equipment slot that holds one weapon or armour item. AddItem checks the item's type against
 * the kind of slot, shrinks the item until it fits, turns it upright and anchors it at the slot's
 * bottom-right corner, keeping the previous UsedItem and the item's scale; ExtractItem returns the
 * item and restores both. IsUsed, not UsedItem, tells whether an added item is held.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
    class ItemSlot : BaseGameComponent
    {
        public enum SlotNames
        {
            LeftArmArmorSlot,
            LeftArmWeaponSlot,
            RightArmArmorSlot,
            RightArmWeaponSlot,
            UpperBodyArmorSlot,
            HeadArmorSlot
        }
        public Item UsedItem;
        public bool IsUsed;
        private float OriginalItemScale;
        // what the slot held before an item was added: a weapon slot's fist, or nothing
        private Item EmptyItem;
        /// <summary>
        /// Holds a SlotNames value as int; it decides which item types AddItem accepts.
        /// </summary>
        private int SlotName;
        public Rectangle HitBox
        {
            get
            {
                return new Rectangle(new Point((int)Position.X, (int)Position.Y), new Point((int)(Texture.Width * Scale), (int)(Texture.Height * Scale)));
            }
        }

        public ItemSlot(string name, int id, Texture2D texture, int slotName, float scale = 1) : base(id, texture, scale)
        {
            IsUsed = false;
            SlotName = slotName;
        }

        public Item ExtractItem()
        {
            // OriginalItemScale is restored on the item, and an empty slot has no item to return.
            if (!this.IsUsed)
            {
                return null;
            }
            var storage = this.UsedItem;
            this.UsedItem = this.EmptyItem;
            this.IsUsed = false;
            storage.Scale = this.OriginalItemScale;
            return storage;
        }

        public bool AddItem(Item item)
        {
            if (!this.IsUsed)
            {
                // Types must match exactly: the four armour slots refuse a Weapon, the two weapon
                // slots refuse an Armor, and any other type, subclasses included, is refused
                // everywhere.
                if (item.GetType() == typeof(Weapon))
                {
                    if (this.SlotName == (int)ItemSlot.SlotNames.HeadArmorSlot || this.SlotName == (int)ItemSlot.SlotNames.LeftArmArmorSlot || this.SlotName == (int)ItemSlot.SlotNames.RightArmArmorSlot || this.SlotName == (int)ItemSlot.SlotNames.UpperBodyArmorSlot)
                    {
                        return false;
                    }
                }
                else if (item.GetType() == typeof(Armor))
                {
                    if (this.SlotName == (int)ItemSlot.SlotNames.LeftArmWeaponSlot || this.SlotName == (int)ItemSlot.SlotNames.RightArmWeaponSlot)
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
                this.OriginalItemScale = item.Scale;
                // Each pass takes 0.001 off the scale for each dimension still larger than the
                // slot's scaled texture, e.g. a 50 px tall item at 0.5 in a 100 px slot at 0.15
                // ends near 0.3 after about 200 passes; item.Texture must be set.
                while ((item.Texture.Height) * item.Scale > this.Texture.Height * this.Scale || (item.Texture.Width * item.Scale) > this.Texture.Width * this.Scale)
                {
                    if ((item.Texture.Height) * item.Scale > this.Texture.Height * this.Scale)
                    {
                        item.Scale -= 0.001f;
                    }
                    if ((item.Texture.Width * item.Scale) > this.Texture.Width * this.Scale)
                    {
                        item.Scale -= 0.001f;
                    }
                }
                // Rotate90Degrees toggles, so a rotated item is turned back upright and its
                // dimensions and hit-box size swap back.
                if (item.IsRotated)
                {
                    item.Rotate90Degrees();
                }
                // Items are drawn with their origin at the texture's bottom-right, so anchoring at
                // the slot's bottom-right corner keeps the item inside the slot.
                item.Position = new Vector2(this.Position.X + this.Texture.Width * this.Scale, this.Position.Y + this.Texture.Height * this.Scale);
                // This must run before UsedItem is overwritten, or EmptyItem would point at the
                // new item.
                this.EmptyItem = this.UsedItem;
                this.UsedItem = item;
                this.IsUsed = true;
                return true;
            }

            return false;
        }
        public void DrawItemSlot(SpriteBatch _spriteBatch)
        {
            _spriteBatch.Begin();
            // An unused slot draws only its own texture, so a fist kept in UsedItem is never
            // drawn.
            if (this.IsUsed)
            {
                _spriteBatch.Draw(this.Texture, Position, null, Color.White, 0, new Vector2(0,0), Scale, SpriteEffects.None, 0);
                _spriteBatch.Draw(this.UsedItem.Texture, this.UsedItem.Position, null, Color.White, this.UsedItem.Rotation, new Vector2(this.UsedItem.Texture.Width, this.UsedItem.Texture.Height), this.UsedItem.Scale, SpriteEffects.None, 0);
            }
            else
            {
                _spriteBatch.Draw(this.Texture, Position, null, Color.White, 0, new Vector2(0, 0), Scale, SpriteEffects.None, 0);
            }
            _spriteBatch.End();
        }
    }
