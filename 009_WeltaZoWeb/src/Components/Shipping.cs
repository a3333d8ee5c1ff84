/*
 * Holds a serializable box record with dimensions and weight, and a comparer that matches boxes by
 * description alone, ignoring every other field.
 */
using System;
using System.Collections.Generic;

namespace WeltaZo.Web.Components
{
    [Serializable]
    class BoxSize
    {
        public int Id { get; set; }
        public string Description { get; set; }
        public decimal Length { get; set; }
        public decimal Width { get; set; }
        public decimal Height { get; set; }
        public decimal Weight { get; set; }
    }

    class BoxSizeDescriptionComparer : IEqualityComparer<BoxSize>
    {
        public bool Equals(BoxSize x, BoxSize y)
        {
            // Null on either side counts as unequal, even when both are null.
            if (x == null || y == null)
                return false;
            return x.Description.Equals(y.Description);
        }

        public int GetHashCode(BoxSize x)
        {
            if (x == null)
                return 0;

            return x.Description.GetHashCode();
        }
    }
}
