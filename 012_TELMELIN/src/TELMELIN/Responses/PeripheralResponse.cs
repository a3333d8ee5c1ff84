/*
 * Weight and dimension response tagged weight_dimms. Its values are held as strings that start at
 * "0", with no error set.
 */
namespace TELMELIN.Responses
{
    internal class PeripheralResponse : BaseResponse
    {
        public PeripheralResponse()
        {
            this.Width = "0";
            this.Length = "0";
            this.Height = "0";
            this.Weight = "0";
            this.Error = false;
            this.ErrorMessage = "";
            this.ResponseType = "weight_dimms";
        }

        public string Width { get; set; }
        public string Length { get; set; }
        public string Height { get; set; }
        public string Weight { get; set; }
    }
}
