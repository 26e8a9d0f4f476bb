using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
    public class Item : BaseGameComponent
    {
        //indixers for status to calculate the damage inducted on the body parts
        protected enum DamageIndexer
        {
            Blunt,
            Pierc,
            Slash,
            Poison
        }
        protected enum ArmorIndexer
        {
            Blunt,
            Pierc,
            Slash,
        }
        public enum RarityPool
        {
        noraml,
        commen,
        rare,
        epic,
        legendary
        }
        protected enum HealthCondition
        {
            Broken,
            LightBleed,
            HeavyBleed,
            Poisoned
        }

        public int[] Dimensions;
        public int AdjustedWidth, AdjustedHight;
        public bool IsRotated;
        public string Name;
        public int Rarity;
        /// <summary>
        /// LeftReach is 1 or 0 and picks whether the hit box reaches left of Position, which is used
        /// only when the item is not rotated.
        /// </summary>
        private float LeftReach = 1;
        public Rectangle HitBox
        {
            get
            {
                return new Rectangle(new Point((int)(Position.X - (this.AdjustedWidth * Scale * this.LeftReach)), (int)(Position.Y - (this.AdjustedHight * Scale))), new Point((int)(this.AdjustedWidth * Scale), (int)(AdjustedHight * Scale)));
            }
        }
        public Item(string name, int id, int[] dimensions, Texture2D texture, float scale = 1) : base(id, texture, scale)
        {
            Name = name;
            if (texture != null)
            {
                this.AdjustedWidth = texture.Width;
                this.AdjustedHight = texture.Height;
            }
            Dimensions = dimensions;
        }

        /// <summary>
        /// Each call swaps the grid dimensions and pixel sizes and toggles rotation, so calling it
        /// twice gives back the starting state.
        /// </summary>
        public void Rotate90Degrees()
        {
            var rec = this.Dimensions[0];
            this.LeftReach = ((LeftReach != 0) ? 0 : 1); 

            IsRotated = !IsRotated;
            this.Rotation = (this.Rotation != MathHelper.ToRadians(90)) ? MathHelper.ToRadians(90) : 0;
            // Dimensions is changed in place, so anything sharing this array sees the swap.
            this.Dimensions[0] = this.Dimensions[1];
            this.Dimensions[1] = rec;
            // for the collion box also readjust so goes for defenition in body to item as well
            rec = this.AdjustedWidth;
            this.AdjustedWidth = this.AdjustedHight;
            this.AdjustedHight = rec;

        }
    }
