/*
 * Turns a failed rate, ship, close or upload-document notification from the proxy into a rule
 * exception, one class per operation. Each constructor uses the notification's message, or a fixed
 * per-operation text when the notification is null, and hands it to FxfRuleException, which
 * appends the web-services suffix and error source.
 */
using WeltaZo.Integration.Exceptions;
using System;
using XProxy = WeltaZo.Carriers.Fxf.Transaction.V20.Proxy;

/// <summary>
/// A null notification yields the fallback text below instead of a null-reference error.
/// </summary>
internal class FxfRateTransaktionException : FxfRuleException
{
    #region Consts

    private const string ErrorMessage = "FXF Rate transation failed.";

    #endregion Consts

    /// <summary>
    /// If notification.Message is itself null, string.Format in the base renders it as empty, so
    /// the final message is the suffix alone.
    /// </summary>
    public FxfRateTransaktionException(XProxy.Rate.Notification notification) :
        base(notification == null ? ErrorMessage : notification.Message)
    {
    }

    /// <summary>
    /// Same message choice, keeping the underlying exception as inner.
    /// </summary>
    public FxfRateTransaktionException(XProxy.Rate.Notification notification, Exception innerException) :
        base(notification == null ? ErrorMessage : notification.Message, innerException)
    {
    }
}

internal class FxfShipTransaktionException : FxfRuleException
{
    #region Consts

    private const string ErrorMessage = "FXF Ship transation failed.";

    #endregion Consts

    public FxfShipTransaktionException(XProxy.Ship.Notification notification) :
        base(notification == null ? ErrorMessage : notification.Message)
    {
    }

    public FxfShipTransaktionException(XProxy.Ship.Notification notification, Exception innerException) :
        base(notification == null ? ErrorMessage : notification.Message, innerException)
    {
    }
}

internal class FxfCloseTransaktionException : FxfRuleException
{
    #region Consts

    private const string ErrorMessage = "FXF Close transation failed.";

    #endregion Consts

    public FxfCloseTransaktionException(XProxy.Close.Notification notification) :
        base(notification == null ? ErrorMessage : notification.Message)
    {
    }

    public FxfCloseTransaktionException(XProxy.Close.Notification notification, Exception innerException) :
        base(notification == null ? ErrorMessage : notification.Message, innerException)
    {
    }
}

/// <summary>
/// Upload-document failures follow the same null fallback pattern.
/// </summary>
internal class FxfUploadDocumentTransaktionException : FxfRuleException
{
    #region Consts

    private const string ErrorMessage = "FXF Upload Image transation failed.";

    #endregion Consts

    public FxfUploadDocumentTransaktionException(XProxy.UploadDocument.Notification notification) :
        base(notification == null ? ErrorMessage : notification.Message)
    {
    }

    public FxfUploadDocumentTransaktionException(XProxy.UploadDocument.Notification notification, Exception innerException) :
        base(notification == null ? ErrorMessage : notification.Message, innerException)
    {
    }
}
