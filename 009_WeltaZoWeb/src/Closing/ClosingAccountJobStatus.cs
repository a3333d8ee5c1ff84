using System;

namespace WeltaZo.Web.Closing
{
    /// <summary>
    /// Serializable so job states can be stored or passed with the job object.
    /// </summary>
    [Serializable]    
    public enum ClosingAccountJobStatus
    {
        /// <summary>
        /// Default value of a new job is Pending, since it is first.
        /// </summary>
        Pending, //job has been created but is not yet complete
        Closing, //job is in the process of closing the account
        Complete, //job is done and can be popped off the stack
        Error //Some sort of failure occurred an the job must be deleted and marked for later review.
    }
}
