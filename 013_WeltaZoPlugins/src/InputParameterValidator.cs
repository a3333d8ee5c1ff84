/*
 * Checks that each parameter has a non-empty Value and reports each empty one as a RuleViolation
 * carrying the parameter's Key. The Validate overloads gather the same violations and throw
 * RuleViolationException when there is at least one. Only emptiness is checked here.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace WeltaZo.Plugins {
    public class InputParameterValidator : Validator<InputParameter> {
        public override IEnumerable<RuleViolation> GetRuleViolations(IEnumerable<InputParameter> parameters) {
            var violations = new List<RuleViolation>();

            if (parameters == null) {
                // Only the sequence is checked for null. A null element throws
                // NullReferenceException when its Value is read.
                throw new ArgumentNullException("Parameters");
            }

            foreach (InputParameter p in parameters) {
                violations.AddRange(GetRuleViolations(p));
            }

            return violations;
        }

        public override IEnumerable<RuleViolation> GetRuleViolations(InputParameter parameter) {
            var violations = new List<RuleViolation>();

            // Both null and "" count as missing, while a value of only spaces passes.
            if (string.IsNullOrEmpty(parameter.Value)) {
                violations.Add(new RuleViolation(parameter.Key, parameter.Value, "Value is Required"));
            }

            return violations;
        }

        public override void Validate(IEnumerable<InputParameter> parameters) {
            var violations = GetRuleViolations(parameters);
            // All violations are reported together. For example, three empty parameters produce
            // one exception carrying three violations.
            if (violations.Count() > 0) {
                throw new RuleViolationException("Validation Issues", violations);
            }
        }

        public override void Validate(InputParameter parameter) {
            var violations = GetRuleViolations(parameter);
            if (violations.Count() > 0) {
                throw new RuleViolationException("Validation Issues", violations);
            }
        }
    }
}
