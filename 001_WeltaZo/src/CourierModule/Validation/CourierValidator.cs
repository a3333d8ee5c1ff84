/*
 * For a context checking the carrier side, builds a validation group holding one carrier-type
 * Meter that runs Passthrough under the package dimension-length message key; for other sides,
 * nothing is added here.
 */
using System;
using WeltaZo.Core.Main;
using WeltaZo.Integration.Resources;

namespace CourierModule.Validation
{
    internal class CourierValidator : Validator.Group
    {
        public CourierValidator(ValidationContext context)
        {
            if (context.Side == ValidationContext.CheckSide.Carrier)
            {
                this.Add(new Validator.Meter()
                {
                    TestType = Validator.Meter.Type.Carrier,
                    TestToRun = new Func<ValidationContext, bool>(Validator.Meter.Passthrough),
                    ValidatorKey = MessageKeys.Exceptions.Validation.Package.DimensionLength
                });
            }
        }
    }
}
