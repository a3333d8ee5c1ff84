/*
 * Rule exception for ASC errors: the message gets "(Asc)" appended, so "Bad zip" becomes "Bad
 * zip(Asc)", and the error number is always 903.
 */
using System;

namespace dug
{
    internal class duk : WeltaZo.Integration.Exceptions.WeltaZoRuleException
    {
        private const int AscErrorNumber = 903;

        public duk(string errorMessage)
            : base(errorMessage + "(Asc)", 903)
        {
        }


        public duk(
          string errorMessage,
          Exception innerException)
          : base(errorMessage + "(Asc)", 903, innerException)
        {
        }
    }
}
