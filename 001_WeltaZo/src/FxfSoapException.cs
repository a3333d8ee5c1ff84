/*
 * Defines the two base exceptions for web-service errors and the fixed-message failures built on
 * them. FxfRuleException, a WeltaZoRuleException, covers errors the service reports, while
 * FxfSoapException, a WeltaZoFaultException, covers faults such as a missing reply or a
 * communication failure; both suffix the message and pass source code 903.
 */
using WeltaZo.Integration.Exceptions;
using System;

/// <summary>
/// Used when the server reports an unspecified error; the message is fixed and no inner exception
/// is kept.
/// </summary>
internal class FxfTransactionException : FxfSoapException
{
    #region Consts

    private const string ErrorMessage = "Transation failed. Unspecified error returned from the server.";

    #endregion Consts

    #region Constructors

    public FxfTransactionException() :
        base(ErrorMessage)
    {
    }

    #endregion Constructors
}

internal class FxfRuleException : WeltaZoRuleException
{
    #region Constructors

    /// <summary>
    /// Appends the suffix with no separator, so an input of X yields X immediately followed by the
    /// parenthesized suffix.
    /// </summary>
    public FxfRuleException(string errorMessage) :
        base(string.Format(@"{0}(FedEx WebServices)", errorMessage), ErrorSource)
    {
    }

    public FxfRuleException(string errorMessage, Exception innerException) :
        base(string.Format(@"{0}(FedEx WebServices)", errorMessage), ErrorSource, innerException)
    {
    }

    #endregion Constructors

    private static int ErrorSource = 903;
}

/// <summary>
/// Passes the message through, so validation errors get the same suffix and source code.
/// </summary>
internal class FxfValidationException : FxfRuleException
{
    #region Constructors

    public FxfValidationException(string message) : base(message)
    {
    }

    #endregion Constructors
}

internal class FxfSoapException : WeltaZoFaultException
{
    #region Constructors

    public FxfSoapException(string errorMessage) :
        base(string.Format(@"{0}(FedEx WebServices)", errorMessage), ErrorSource)
    {
    }

    public FxfSoapException(string errorMessage, Exception innerException) :
        base(string.Format(@"{0}(FedEx WebServices)", errorMessage), ErrorSource, innerException)
    {
    }

    #endregion Constructors

    private static int ErrorSource = 903;
}

internal class FxfNoResponseException : FxfSoapException
{
    #region Consts

    private const string ErrorMessage = "Transation failed. No response from server.";

    #endregion Consts

    #region Constructors

    public FxfNoResponseException() : base(ErrorMessage)
    {
    }

    #endregion Constructors
}

internal class FxfCommunicationException : FxfSoapException
{
    #region Consts

    private const string ErrorMessage = "Transation failed an unexpected communication error occurred.";

    #endregion Consts

    #region Constructors

    public FxfCommunicationException() : base(ErrorMessage)
    {
    }

    /// <summary>
    /// Keeps the original exception as inner while replacing its message with the fixed text.
    /// </summary>
    public FxfCommunicationException(Exception innerException) : base(ErrorMessage, innerException)
    {
    }

    #endregion Constructors
}
