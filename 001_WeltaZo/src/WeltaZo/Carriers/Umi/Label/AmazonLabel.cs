namespace WeltaZo.Carriers.Umi.Label
{
    public abstract class AmazonLabel
    {
    }
}
