namespace WeltaZo.Web.Components
{
    using System;
    using System.Linq;


    public class DimensionInfo
    {
        private string lengthField;
        private string widthField;
        private string heightField;

        private readonly string source;

        protected DimensionInfo(string dimensions)
        {
            this.source = dimensions;
        }

        public static string ConvertToDimensionsString(int length, int width, int height)
        {
            return ConvertToDimensionsString(Convert.ToDecimal(length), Convert.ToDecimal(width), Convert.ToDecimal(height));
        }

        public static string ConvertToDimensionsString(decimal length, decimal width, decimal height)
        {
            return string.Format("L{0}W{1}H{2}", length, width, height);
        }

        public static DimensionInfo Parse(string dimensions)
        {
            if (!string.IsNullOrEmpty(dimensions))
            {
                if (dimensions.All(char.IsDigit))
                {
                    if (dimensions.Length >= 9)
                    {
                        return new DimensionInfo(dimensions){
                            Length = dimensions.Substring(0, 3),
                            Width= dimensions.Substring(3, 3),
                            Height= dimensions.Substring(6, 3)
                        };
                    }
                }
                else
                {
                    return new DimensionInfo(dimensions){
                        Length = ExtractIfExists('L', dimensions),
                        Width = ExtractIfExists('W', dimensions),
                        Height = ExtractIfExists('H', dimensions)
                    };
                }
            }

            return new DimensionInfo(dimensions);
        }

        public string Length
        {
            get { return this.lengthField ?? string.Empty; }
            protected set { this.lengthField = value; }
        }

        public string Width
        {
            get { return this.widthField ?? string.Empty; }
            protected set { this.widthField = value; }
        }

        public string Height
        {
            get { return this.heightField ?? string.Empty; }
            protected set { this.heightField = value; }
        }

        public int LengthInt
        {
            get { return (int)Math.Round(this.LengthDecimal, MidpointRounding.AwayFromZero); }
        }

        public int WidthInt
        {
            get { return (int)Math.Round(this.WidthDecimal, MidpointRounding.AwayFromZero); }
        }

        public int HeightInt
        {
            get { return (int)Math.Round(this.HeightDecimal, MidpointRounding.AwayFromZero); }
        }

        public decimal LengthDecimal
        {
            get { return GetDecimalOrZero(this.Length); }
        }

        public decimal WidthDecimal
        {
            get { return GetDecimalOrZero(this.Width); }
        }

        public decimal HeightDecimal
        {
            get { return GetDecimalOrZero(this.Height); }
        }

        public bool HasDimensions
        {
            get { return !string.IsNullOrEmpty(this.Length) && !string.IsNullOrEmpty(this.Width) && !string.IsNullOrEmpty(this.Height); }
        }

        private static string ExtractIfExists(char target, string dimensions)
        {
            string regex = target + @"(?<dim>[0-9]+\.[0-9]+|[0-9]+)";
            System.Text.RegularExpressions.Match match = System.Text.RegularExpressions.Regex.Match(dimensions, regex, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            if (match != null && match.Groups.Count >= 2)
                return match.Groups[1].Value;
            return null;
        }

        private static decimal GetDecimalOrZero(string value)
        {
            decimal outDecimal;
            if (!string.IsNullOrEmpty(value) && Decimal.TryParse(value, out outDecimal))
            {
                return outDecimal;
            }
            return Decimal.Zero;
        }
    }
}
