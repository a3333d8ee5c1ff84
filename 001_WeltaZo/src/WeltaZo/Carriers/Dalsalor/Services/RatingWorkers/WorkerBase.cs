namespace WeltaZo.Carriers.Dalsalor.Services.RatingWorkers
{
    /// <summary>
    /// Base of the rating workers, which price one part of a rate request.
    /// </summary>
    internal abstract class WorkerBase
    {
    }
}
