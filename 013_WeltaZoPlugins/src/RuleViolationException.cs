/*
 * Carries a message plus the collection of rule violations passed in. The collection is stored as
 * given and is readable through ValidationIssues.
 */
using System;
using System.Collections.Generic;

namespace WeltaZo.Plugins
{
    [Serializable]
    public class RuleViolationException : Exception
    {
        public RuleViolationException(string message, IEnumerable<RuleViolation> validationIssues)
            : base(message)
        {
            this.ValidationIssues = validationIssues;
        }

        public IEnumerable<RuleViolation> ValidationIssues { get; private set; }
    }
}
