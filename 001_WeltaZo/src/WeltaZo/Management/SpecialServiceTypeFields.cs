namespace WeltaZo.Management
{
    using WeltaZo.Integration.DataObjects.Management;

    /// <summary>
    /// The rule and description columns of a special service row (amount, value 1 to 3 and
    /// reference address), taken from the special service's parameters by their names: the
    /// amount from Value or SSAmount, value 2 from PhoneNumber, value 3 from ContactName and the
    /// reference address from Address. A column without a parameter stays empty.
    /// </summary>
    internal sealed class SpecialServiceTypeFields
    {
        public SpecialServiceTypeFields(CarrierSpecialServiceParameter[] parameters)
        {
            Amount = AmountDesc = Bool = BoolDesc = Date = DateDesc = Text = TextDesc = Reference = ReferenceDesc = string.Empty;
            if (parameters == null)
            {
                return;
            }
            foreach (var parameter in parameters)
            {
                var rule = parameter.IsRequired && string.IsNullOrEmpty(parameter.Rule) ? "R" : parameter.Rule ?? string.Empty;
                var description = parameter.Description ?? string.Empty;
                switch (parameter.Name)
                {
                    case CarrierSpecialServiceAttribute.SSAmount:
                    case CarrierSpecialServiceAttribute.Value:
                        Amount = rule;
                        AmountDesc = description;
                        break;
                    case CarrierSpecialServiceAttribute.PhoneNumber:
                        Date = rule;
                        DateDesc = description;
                        break;
                    case CarrierSpecialServiceAttribute.ContactName:
                        Text = rule;
                        TextDesc = description;
                        break;
                    case CarrierSpecialServiceAttribute.Address:
                        Reference = rule;
                        ReferenceDesc = description;
                        break;
                }
            }
        }

        public string Amount { get; private set; }
        public string AmountDesc { get; private set; }
        public string Bool { get; private set; }
        public string BoolDesc { get; private set; }
        public string Date { get; private set; }
        public string DateDesc { get; private set; }
        public string Text { get; private set; }
        public string TextDesc { get; private set; }
        public string Reference { get; private set; }
        public string ReferenceDesc { get; private set; }
    }
}
