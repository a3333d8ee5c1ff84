/*
 * Declares the contract that InputParameterValidator fills in. GetRuleViolations returns
 * violations for one parameter or a sequence, and Validate checks the same two kinds of input.
 */
using System.Collections.Generic;

namespace WeltaZo.Plugins {
    public abstract class Validator<T> where T : InputParameter {

        public abstract IEnumerable<RuleViolation> GetRuleViolations(IEnumerable<T> parameters);
        public abstract IEnumerable<RuleViolation> GetRuleViolations(T parameter);
        public abstract void Validate(IEnumerable<T> parameters);
        public abstract void Validate(T parameter);
    }
}
