/*
 * Builds, once per application domain, a fixed catalogue of carrier special-service templates and
 * exposes it for lookup by position or by name and description. The static constructor passes a
 * list of service names to AddSpecialServiceByName. Its switch turns each name into one or more
 * CarrierSpecialService objects, some carrying CarrierSpecialServiceParameter arrays. The
 * templates go into a HashSet keyed by SpecialServiceNameDescriptionComparer, so entries may share
 * a Name only when their Descriptions differ, as the Billing Options, Collect On Delivery and
 * Delivery Area Surcharge variants do. Alongside sits a comparer that treats CarrierService
 * objects as equal by service code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using WeltaZo.Integration.DataObjects.Management;

namespace WeltaZo.ManagementConsole.Components
{
    internal sealed class GenericCarrierHelper
    {
        /// <summary>
        /// Filled only by the static constructor. The 36 names listed there produce 42 templates,
        /// because Billing Options adds 3, Collect On Delivery 4 and Delivery Area Surcharge 2.
        /// </summary>
        private static readonly HashSet<CarrierSpecialService> templates;

        /// <summary>
        /// Runs once before the class is first used. The comparer is supplied when the set is
        /// created, before any Add, because it decides which entries count as duplicates.
        /// </summary>
        static GenericCarrierHelper()
        {
            templates = new HashSet<CarrierSpecialService>(new SpecialServiceNameDescriptionComparer());

	        // Each call runs exactly one switch case. A name with no case adds nothing, and a
	        // repeated name would be dropped by the set, so the final contents depend on the
	        // switch rather than on this list's length.
	        AddSpecialServiceByName(templates, "Additional Handling");
	        AddSpecialServiceByName(templates, "AM Delivery");
	        AddSpecialServiceByName(templates, "Appointment Delivery");
	        AddSpecialServiceByName(templates, "Arrival Notification");
            AddSpecialServiceByName(templates, "Billing Options");
	        AddSpecialServiceByName(templates, "California Compliance Surcharge");
	        AddSpecialServiceByName(templates, "Collect On Delivery");
            AddSpecialServiceByName(templates, "Church Pickup");
            AddSpecialServiceByName(templates, "Church Delivery");
            AddSpecialServiceByName(templates, "Construction Site Pickup");
            AddSpecialServiceByName(templates, "Construction Site Delivery");
            AddSpecialServiceByName(templates, "Customs Value");
	        AddSpecialServiceByName(templates, "Declared Value");
	        AddSpecialServiceByName(templates, "Delivery Area Surcharge");
	        AddSpecialServiceByName(templates, "Fuel Surcharge");
	        AddSpecialServiceByName(templates, "Hazardous Materials");
            AddSpecialServiceByName(templates, "Inside Delivery");
            AddSpecialServiceByName(templates, "Inside Pickup");
            AddSpecialServiceByName(templates, "Large Package Surcharge");
	        AddSpecialServiceByName(templates, "Lift Gate Required");
	        AddSpecialServiceByName(templates, "Oversize");
	        AddSpecialServiceByName(templates, "PM Delivery");
            AddSpecialServiceByName(templates, "QR Code");
            AddSpecialServiceByName(templates, "Residential Delivery");
	        AddSpecialServiceByName(templates, "Return Service");
            AddSpecialServiceByName(templates, "Routing Instructions");
	        AddSpecialServiceByName(templates, "Saturday Delivery");
	        AddSpecialServiceByName(templates, "Saturday Pickup");
	        AddSpecialServiceByName(templates, "School Delivery");
	        AddSpecialServiceByName(templates, "School Pickup");
	        AddSpecialServiceByName(templates, "Secured or Limited Access Delivery");
	        AddSpecialServiceByName(templates, "Shipment Additional Handling");
            AddSpecialServiceByName(templates, "Shipping Instructions");
	        AddSpecialServiceByName(templates, "Signature Required");
	        AddSpecialServiceByName(templates, "Trade Show Pickup");
	        AddSpecialServiceByName(templates, "Trade Show Delivery");
        }

        /// <summary>
        /// Returns the set itself, not a copy; enumeration follows the set's internal order.
        /// </summary>
        public static IEnumerable<CarrierSpecialService> SpecialServiceTemplates
        {
            get { return templates; }
        }
        /// <summary>
        /// ElementAtOrDefault walks the set in enumeration order and returns the default value when
        /// index is negative or at least the count, e.g. 42 or more.
        /// </summary>
        public static CarrierSpecialService GetSpecialServiceTemplate(int index)
        {
            return templates.ElementAtOrDefault(index);
        }
        /// <summary>
        /// Compares Name and Description with ordinal, case-sensitive string equality, the same
        /// test the set's comparer uses. At most one template can therefore match, and
        /// SingleOrDefault returns the default value when none does. Example: ("Billing Options",
        /// "Collect") finds the template with Type "C".
        /// </summary>
        public static CarrierSpecialService GetSpecialServiceTemplate(string name, string description)
        {
            return templates.SingleOrDefault(x => x.Name.Equals(name) && x.Description.Equals(description));
        }

        /// <summary>
        /// The parameter hides the static field of the same name; the constructor passes that field
        /// in. Variables declared in one switch section are in scope for later sections, which is
        /// why Arrival Notification reassigns the ones Appointment Delivery declares instead of
        /// declaring its own.
        /// </summary>
        private static void AddSpecialServiceByName(HashSet<CarrierSpecialService> templates, string name)
        {
            switch (name)
            {
                // Name and Description are identical and there are no parameters. IsPackageLevel
                // is true, which differs from Shipment Additional Handling further down.
                case "Additional Handling":
                    templates.Add(new CarrierSpecialService
                    {
                        Name = "Additional Handling",
                        Description = "Additional Handling",
                        IsPackageLevel = true
                    });
                    break;

                // AM Delivery and PM Delivery both set IsPackageLevel false explicitly and carry
                // no parameters.
                case "AM Delivery":
                    templates.Add(new CarrierSpecialService
                    {
                        Name = "AM Delivery",
                        Description = "AM Delivery",
                        IsPackageLevel = false
                    });
                    break;

                case "Appointment Delivery":
                    // Both parameters use Rule "R". The single amount parameters of Collect On
                    // Delivery, Customs Value and Declared Value use the same rule, while the
                    // Billing Options parameters use "O".
                    CarrierSpecialServiceParameter attributeContactName = new CarrierSpecialServiceParameter { Name = CarrierSpecialServiceAttribute.ContactName, Description = "Contact Name", Rule = "R" };
                    CarrierSpecialServiceParameter attributePhoneNumber = new CarrierSpecialServiceParameter { Name = CarrierSpecialServiceAttribute.PhoneNumber, Description = "Phone Number", Rule = "R" };
                    CarrierSpecialServiceParameter[] parametersAttributes = new[] { attributeContactName, attributePhoneNumber };
                    templates.Add(new CarrierSpecialService
                    {
                        Name = "Appointment Delivery",
                        Description = "Appointment Delivery",
                        CarrierSpecialServiceParameters = parametersAttributes,
                        IsPackageLevel = false
                    });
                    break;

                case "Arrival Notification":
                    // Assigns new parameter objects and a new array to the reused variables, so
                    // this template and Appointment Delivery share no parameter instances.
                    attributeContactName = new CarrierSpecialServiceParameter { Name = CarrierSpecialServiceAttribute.ContactName, Description = "Contact Name", Rule = "R" };
                    attributePhoneNumber = new CarrierSpecialServiceParameter { Name = CarrierSpecialServiceAttribute.PhoneNumber, Description = "Phone Number", Rule = "R" };
                    parametersAttributes = new[] { attributeContactName, attributePhoneNumber };
                    templates.Add(new CarrierSpecialService
                    {
                        Name = "Arrival Notification",
                        Description = "Arrival Notification",
                        CarrierSpecialServiceParameters = parametersAttributes,
                        IsPackageLevel = false
                    });
                    break;

                case "Billing Options":
                    // One three-entry array, built here, is passed to all three Billing Options
                    // templates, so they all reference the same array instance.
                    CarrierSpecialServiceParameter attributeAccountNumber = new CarrierSpecialServiceParameter { Name = CarrierSpecialServiceAttribute.ContactName, Description = "Account Number", Rule = "O" };
                    CarrierSpecialServiceParameter attributeCountry = new CarrierSpecialServiceParameter { Name = CarrierSpecialServiceAttribute.PhoneNumber, Description = "Bill To Country", Rule = "O" };
                    CarrierSpecialServiceParameter attributeAddress = new CarrierSpecialServiceParameter { Name = CarrierSpecialServiceAttribute.Address, Description = "Billing Address", Rule = "O" };
                    CarrierSpecialServiceParameter[] parameters = new[] { attributeAccountNumber, attributeCountry, attributeAddress };
                    // The three templates share the Name "Billing Options" and differ by Type and
                    // Description. The set keeps all three only because their Descriptions differ,
                    // so a lookup must give the Description, e.g. "Bill Recipient" for Type "R".
                    templates.Add(new CarrierSpecialService
                    {
                        Name = "Billing Options",
                        Type = "C",
                        Description = "Collect",
                        CarrierSpecialServiceParameters = parameters
                    });
                    templates.Add(new CarrierSpecialService
                    {
                        Name = "Billing Options",
                        Type = "T",
                        Description = "Bill Third Party",
                        CarrierSpecialServiceParameters = parameters
                    });
                    templates.Add(new CarrierSpecialService
                    {
                        Name = "Billing Options",
                        Type = "R",
                        Description = "Bill Recipient",
                        CarrierSpecialServiceParameters = parameters
                    });
                    break;

                // Lookup repeats the full name as the description: ("California Compliance
                // Surcharge", "California Compliance Surcharge").
                case "California Compliance Surcharge":
                    templates.Add(new CarrierSpecialService
                    {
                        Name = "California Compliance Surcharge",
                        Description = "California Compliance Surcharge",
                        IsPackageLevel = false
                    });
                    break;

                case "Collect On Delivery":
                    // The same single-element amount array is passed to all four Collect On
                    // Delivery variants. These differ only by Type and Description and all set
                    // IsPackageLevel true.
                    CarrierSpecialServiceParameter attributeAmount = new CarrierSpecialServiceParameter { Name = CarrierSpecialServiceAttribute.Value, Description = "Amount", Rule = "R" };
                    CarrierSpecialServiceParameter[] attributeAmounts = new[] { attributeAmount };
                    templates.Add(new CarrierSpecialService
                    {
                        Name = "Collect On Delivery",
                        Type = "C",
                        Description = "Currency",
                        CarrierSpecialServiceParameters = attributeAmounts,
                        IsPackageLevel = true
                    });
                    templates.Add(new CarrierSpecialService
                    {
                        Name = "Collect On Delivery",
                        Type = "M",
                        Description = "Cashier's Check or Money Order Only",
                        CarrierSpecialServiceParameters = attributeAmounts,
                        IsPackageLevel = true
                    });
                    templates.Add(new CarrierSpecialService
                    {
                        Name = "Collect On Delivery",
                        Type = "N",
                        Description = "No Preference",
                        CarrierSpecialServiceParameters = attributeAmounts,
                        IsPackageLevel = true
                    });
                    templates.Add(new CarrierSpecialService
                    {
                        Name = "Collect On Delivery",
                        Type = "P",
                        Description = "Personal or Company Check",
                        CarrierSpecialServiceParameters = attributeAmounts,
                        IsPackageLevel = true
                    });
                    break;

                // Pickup and delivery at one kind of location get separate Names, so they are
                // independent set entries rather than Type variants of one Name, unlike Billing
                // Options.
                case "Church Delivery":
                    templates.Add(new CarrierSpecialService
                    {
                        Name = "Church Delivery",
                        Description = "Church Delivery",
                        IsPackageLevel = false
                    });
                    break;

                case "Church Pickup":
                    templates.Add(new CarrierSpecialService
                    {
                        Name = "Church Pickup",
                        Description = "Church Pickup",
                        IsPackageLevel = false
                    });
                    break;

                case "Construction Site Delivery":
                    templates.Add(new CarrierSpecialService
                    {
                        Name = "Construction Site Delivery",
                        Description = "Construction Site Delivery",
                        IsPackageLevel = false
                    });
                    break;

                case "Construction Site Pickup":
                    templates.Add(new CarrierSpecialService
                    {
                        Name = "Construction Site Pickup",
                        Description = "Construction Site Pickup",
                        IsPackageLevel = false
                    });
                    break;

                case "Customs Value":
                    // Customs Value and Declared Value each build their own amount parameter
                    // rather than sharing one. Customs Value sets IsPackageLevel false and
                    // Declared Value sets it true.
                    CarrierSpecialServiceParameter attributeCustomsValue = new CarrierSpecialServiceParameter { Name = CarrierSpecialServiceAttribute.Value, Description = "Amount", Rule = "R" };
                    CarrierSpecialServiceParameter[] attributeCustomValues = new[] { attributeCustomsValue };
                    templates.Add(new CarrierSpecialService
                    {
                        Name = "Customs Value",
                        Description = "Customs Value",
                        CarrierSpecialServiceParameters = attributeCustomValues,
                        IsPackageLevel = false
                    });
                    break;

                case "Declared Value":
                    CarrierSpecialServiceParameter attributeDeclaredValue = new CarrierSpecialServiceParameter { Name = CarrierSpecialServiceAttribute.Value, Description = "Amount", Rule = "R" };
                    CarrierSpecialServiceParameter[] attributeDeclaredValues = new[] { attributeDeclaredValue };
                    templates.Add(new CarrierSpecialService
                    {
                        Name = "Declared Value",
                        Description = "Declared Value",
                        CarrierSpecialServiceParameters = attributeDeclaredValues,
                        IsPackageLevel = true
                    });
                    break;

                // Two variants under one Name, told apart by Type and Description, both with
                // IsPackageLevel true.
                case "Delivery Area Surcharge":
                    templates.Add(new CarrierSpecialService
                    {
                        Name = "Delivery Area Surcharge",
                        Type = "C",
                        Description = "Commerical",
                        IsPackageLevel = true
                    });
                    templates.Add(new CarrierSpecialService
                    {
                        Name = "Delivery Area Surcharge",
                        Type = "R",
                        Description = "Residential",
                        IsPackageLevel = true
                    });
                    break;

                // IsPackageLevel is not set in this initializer, so it keeps the property's
                // default. The same holds for Inside Delivery, Inside Pickup, Lift Gate Required
                // and the name-only templates from Residential Delivery onward.
                case "Fuel Surcharge":
                    templates.Add(new CarrierSpecialService
                    {
                        Name = "Fuel Surcharge",
                        Description = "Fuel Surcharge"
                    });
                    break;
                // Package-level, like Additional Handling, Large Package Surcharge and Oversize,
                // with no parameters.
                case "Hazardous Materials":
                    templates.Add(new CarrierSpecialService
                    {
                        Name = "Hazardous Materials",
                        Description = "Hazardous Materials",
                        IsPackageLevel = true
                    });
                    break;
                case "Inside Delivery":
                    templates.Add(new CarrierSpecialService
                    {
                        Name = "Inside Delivery",
                        Description = "Inside Delivery"
                    });
                    break;
                case "Inside Pickup":
                    templates.Add(new CarrierSpecialService
                    {
                        Name = "Inside Pickup",
                        Description = "Inside Pickup"
                    });
                    break;
                // Large Package Surcharge is package-level and California Compliance Surcharge is
                // not, while Fuel Surcharge leaves the flag unset.
                case "Large Package Surcharge":
                    templates.Add(new CarrierSpecialService
                    {
                        Name = "Large Package Surcharge",
                        Description = "Large Package Surcharge",
                        IsPackageLevel = true
                    });
                    break;

                case "Lift Gate Required":
                    templates.Add(new CarrierSpecialService
                    {
                        Name = "Lift Gate Required",
                        Description = "Lift Gate Required"
                    });
                    break;

                case "Oversize":
                    templates.Add(new CarrierSpecialService
                    {
                        Name = "Oversize",
                        Description = "Oversize",
                        IsPackageLevel = true
                    });
                    break;

                case "PM Delivery":
                    templates.Add(new CarrierSpecialService
                    {
                        Name = "PM Delivery",
                        Description = "PM Delivery",
                        IsPackageLevel = false
                    });
                    break;

                // One required parameter described as "Content", on a template with IsPackageLevel
                // true.
                case "QR Code":
                    CarrierSpecialServiceParameter attributeContent = new CarrierSpecialServiceParameter { Name = CarrierSpecialServiceAttribute.PhoneNumber, Description = "Content", Rule = "R" };
                    CarrierSpecialServiceParameter[] attributeContents = new[] { attributeContent };
                    templates.Add(new CarrierSpecialService
                    {
                        Name = "QR Code",
                        Description = "QR Code",
                        IsPackageLevel = true,
                        CarrierSpecialServiceParameters = attributeContents,
                    });
                    break;

                // Separate from the "Residential" variant of Delivery Area Surcharge, since its
                // Name and Description differ.
                case "Residential Delivery":
                    templates.Add(new CarrierSpecialService
                    {
                        Name = "Residential Delivery",
                        Description = "Residential Delivery"
                    });
                    break;

                case "Return Service":
                    templates.Add(new CarrierSpecialService
                    {
                        Name = "Return Service",
                        Description = "Return Service"
                    });
                    break;

                case "Routing Instructions":
                    // Routing Instructions and Shipping Instructions each carry one required
                    // parameter described as "Description" and leave IsPackageLevel unset.
                    CarrierSpecialServiceParameter attributeRoutingInstructions = new CarrierSpecialServiceParameter { Name = CarrierSpecialServiceAttribute.PhoneNumber, Description = "Description", Rule = "R" };
                    CarrierSpecialServiceParameter[] attributeRoutingInstructionsParameter = new[] { attributeRoutingInstructions };
                    templates.Add(new CarrierSpecialService
                    {
                        Name = "Routing Instructions",
                        Description = "Routing Instructions",
                        CarrierSpecialServiceParameters = attributeRoutingInstructionsParameter,
                    });
                    break;

                case "Saturday Delivery":
                    templates.Add(new CarrierSpecialService
                    {
                        Name = "Saturday Delivery",
                        Description = "Saturday Delivery"
                    });
                    break;

                case "Saturday Pickup":
                    templates.Add(new CarrierSpecialService
                    {
                        Name = "Saturday Pickup",
                        Description = "Saturday Pickup"
                    });
                    break;

                case "School Delivery":
                    templates.Add(new CarrierSpecialService
                    {
                        Name = "School Delivery",
                        Description = "School Delivery"
                    });
                    break;

                case "School Pickup":
                    templates.Add(new CarrierSpecialService
                    {
                        Name = "School Pickup",
                        Description = "School Pickup"
                    });
                    break;

                case "Secured or Limited Access Delivery":
                    templates.Add(new CarrierSpecialService
                    {
                        Name = "Secured or Limited Access Delivery",
                        Description = "Secured or Limited Access Delivery"
                    });
                    break;

                // Distinct from Additional Handling: different Name and Description, and
                // IsPackageLevel false where that template has true.
                case "Shipment Additional Handling":
                    templates.Add(new CarrierSpecialService
                    {
                        Name = "Shipment Additional Handling",
                        Description = "Shipment Additional Handling",
                        IsPackageLevel = false
                    });
                    break;

                case "Shipping Instructions":
                    CarrierSpecialServiceParameter attributeShippingInstructions = new CarrierSpecialServiceParameter { Name = CarrierSpecialServiceAttribute.PhoneNumber, Description = "Description", Rule = "R" };
                    CarrierSpecialServiceParameter[] attributeShippingInstructionsParameter = new[] { attributeShippingInstructions };
                    templates.Add(new CarrierSpecialService
                    {
                        Name = "Shipping Instructions",
                        Description = "Shipping Instructions",
                        CarrierSpecialServiceParameters = attributeShippingInstructionsParameter,
                    });
                    break;

                case "Signature Required":
                    templates.Add(new CarrierSpecialService
                    {
                        Name = "Signature Required",
                        Description = "Signature Required"
                    });
                    break;

                // Case order here does not matter; each case runs only for its exact name,
                // whatever order the constructor passes names in.
                case "Trade Show Delivery":
                    templates.Add(new CarrierSpecialService
                    {
                        Name = "Trade Show Delivery",
                        Description = "Trade Show Delivery"
                    });
                    break;

                case "Trade Show Pickup":
                    templates.Add(new CarrierSpecialService
                    {
                        Name = "Trade Show Pickup",
                        Description = "Trade Show Pickup"
                    });
                    break;
            }
        }
    }

    /// <summary>
    /// Two services are equal when their CarrierServiceCode values are equal, so a set or Distinct
    /// keeps one service per code. The hash is taken from the same code, so equal services hash
    /// alike.
    /// </summary>
    public class CarrierServiceNameComparer : IEqualityComparer<CarrierService>
    {
        public bool Equals(CarrierService x, CarrierService y)
        {
            return x.CarrierServiceCode.Equals(y.CarrierServiceCode);
        }
        public int GetHashCode(CarrierService obj)
        {
            return obj.CarrierServiceCode.GetHashCode();
        }
    }
    /// <summary>
    /// Name and Description together form the key that lets several variants share one Name in the
    /// templates set. Equal pairs always give equal XOR hashes, which HashSet needs so that lookups
    /// agree with Equals.
    /// </summary>
    public class SpecialServiceNameDescriptionComparer : IEqualityComparer<CarrierSpecialService>
    {
        public bool Equals(CarrierSpecialService x, CarrierSpecialService y)
        {
            return x.Name.Equals(y.Name) && x.Description.Equals(y.Description);
        }
        public int GetHashCode(CarrierSpecialService obj)
        {
            return obj.Name.GetHashCode() ^ obj.Description.GetHashCode();
        }
    }
}
