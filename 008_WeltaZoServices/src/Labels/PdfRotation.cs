namespace WeltaZo.Services.Labels
{
    /// <summary>
    /// Turn of a PDF page as it is drawn into an image, clockwise in quarter turns.
    /// </summary>
    public enum PdfRotation
    {
        Rotate0,
        Rotate90,
        Rotate180,
        Rotate270
    }
}
