/*
 * Reads a carrier special-service parameter list and keeps the rule and description for five
 * numbered package slots as fixed properties. The constructor is the only writer. It walks the
 * array once and compares each parameter's Name with the five package-number attributes. For a
 * match it copies that parameter's rule and description into the slot. Slots with no matching
 * parameter stay null, and so does every slot when the array is null.
 */
namespace rN
{
    internal class CarrierSpecialServicePackageRules
    {
        /// <summary>
        /// Each slot is a rule/description pair, and both halves are written in the same step, so a
        /// slot's description always comes from the same parameter as its rule.
        /// </summary>
        private string package1Rule;
        private string package1Description;
        private string package2Rule;
        private string package2Description;
        private string package3Rule;
        private string package3Description;
        private string package4Rule;
        private string package4Description;
        private string package5Rule;
        private string package5Description;
        public CarrierSpecialServicePackageRules(WeltaZo.Integration.DataObjects.Management.CarrierSpecialServiceParameter[] parameters)
        {
            // A null array is accepted and leaves every property null instead of throwing.
            if (parameters == null)
            {
                return;
            }
            foreach (WeltaZo.Integration.DataObjects.Management.CarrierSpecialServiceParameter parameter in parameters)
            {
                // The five checks are separate ifs and the loop never stops early, so when two
                // parameters share a name the later one overwrites the earlier. A name that
                // matches none of the five is ignored.
                if (parameter.Name == WeltaZo.Integration.DataObjects.Management.CarrierSpecialServiceAttribute.Package1Number)
                {
                    // An empty or null rule becomes "R" only when the parameter is required. Rule
                    // "" with IsRequired true gives "R", and Rule "" with IsRequired false stays
                    // "". A non-empty Rule such as "X" is kept whatever IsRequired says. The other
                    // four slots follow the same rule.
                    this.Package1Rule = string.IsNullOrEmpty(parameter.Rule) && parameter.IsRequired ? "R" : parameter.Rule;
                    this.Package1Description = parameter.Description;
                }

                if (parameter.Name == WeltaZo.Integration.DataObjects.Management.CarrierSpecialServiceAttribute.Package2Number)
                {
                    this.Package2Rule = string.IsNullOrEmpty(parameter.Rule) && parameter.IsRequired ? "R" : parameter.Rule;
                    this.Package2Description = parameter.Description;
                }

                if (parameter.Name == WeltaZo.Integration.DataObjects.Management.CarrierSpecialServiceAttribute.Package3Number)
                {
                    this.Package3Rule = string.IsNullOrEmpty(parameter.Rule) && parameter.IsRequired ? "R" : parameter.Rule;
                    this.Package3Description = parameter.Description;
                }

                if (parameter.Name == WeltaZo.Integration.DataObjects.Management.CarrierSpecialServiceAttribute.Package4Number)
                {
                    this.Package4Rule = string.IsNullOrEmpty(parameter.Rule) && parameter.IsRequired ? "R" : parameter.Rule;
                    this.Package4Description = parameter.Description;
                }

                if (parameter.Name == WeltaZo.Integration.DataObjects.Management.CarrierSpecialServiceAttribute.Package5Number)
                {
                    this.Package5Rule = string.IsNullOrEmpty(parameter.Rule) && parameter.IsRequired ? "R" : parameter.Rule;
                    this.Package5Description = parameter.Description;
                }
            }
        }
        /// <summary>
        /// The setters are private, so outside code sees the values exactly as the constructor left
        /// them.
        /// </summary>
        public string Package1Rule
        {
            get { return package1Rule; }
            private set { package1Rule = value; }
        }
        public string Package1Description
        {
            get { return package1Description; }
            private set { package1Description = value; }
        }
        public string Package2Rule
        {
            get { return package2Rule; }
            private set { package2Rule = value; }
        }
        public string Package2Description
        {
            get { return package2Description; }
            private set { package2Description = value; }
        }
        public string Package3Rule
        {
            get { return package3Rule; }
            private set { package3Rule = value; }
        }
        public string Package3Description
        {
            get { return package3Description; }
            private set { package3Description = value; }
        }
        public string Package4Rule
        {
            get { return package4Rule; }
            private set { package4Rule = value; }
        }
        public string Package4Description
        {
            get { return package4Description; }
            private set { package4Description = value; }
        }
        public string Package5Rule
        {
            get { return package5Rule; }
            private set { package5Rule = value; }
        }
        public string Package5Description
        {
            get { return package5Description; }
            private set { package5Description = value; }
        }
    }
}
