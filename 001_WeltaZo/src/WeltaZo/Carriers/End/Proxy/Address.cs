using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace WeltaZo.Carriers.End.Proxy
{
    [Serializable]
    [GeneratedCode("System.Xml", "4.8.4161.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "www.envmgr.com/LabelService")]
    public class Address : DataValidator
    {
        private string firstNameField;

        private string lastNameField;

        private string address1Field;

        private string cityField;

        private string stateField;

        private string zipCodeField;

        private string zipCodeAddOnField;

        private string phoneNumberField;

        [XmlElement(Order = 0)]
        public string FirstName
        {
            get
            {
                return firstNameField;
            }
            set
            {
                firstNameField = value;
                RaisePropertyChanged("FirstName");
            }
        }

        [XmlElement(Order = 1)]
        public string LastName
        {
            get
            {
                return lastNameField;
            }
            set
            {
                lastNameField = value;
                RaisePropertyChanged("LastName");
            }
        }

        [XmlElement(Order = 2)]
        public string Address1
        {
            get
            {
                return address1Field;
            }
            set
            {
                address1Field = value;
                RaisePropertyChanged("Address1");
            }
        }

        [XmlElement(Order = 3)]
        public string City
        {
            get
            {
                return cityField;
            }
            set
            {
                cityField = value;
                RaisePropertyChanged("City");
            }
        }

        [XmlElement(Order = 4)]
        public string State
        {
            get
            {
                return stateField;
            }
            set
            {
                stateField = value;
                RaisePropertyChanged("State");
            }
        }

        [XmlElement(Order = 5)]
        public string ZipCode
        {
            get
            {
                return zipCodeField;
            }
            set
            {
                zipCodeField = value;
                RaisePropertyChanged("ZipCode");
            }
        }

        [XmlElement(Order = 6)]
        public string ZipCodeAddOn
        {
            get
            {
                return zipCodeAddOnField;
            }
            set
            {
                zipCodeAddOnField = value;
                RaisePropertyChanged("ZipCodeAddOn");
            }
        }

        [XmlElement(Order = 7)]
        public string PhoneNumber
        {
            get
            {
                return phoneNumberField;
            }
            set
            {
                phoneNumberField = value;
                RaisePropertyChanged("PhoneNumber");
            }
        }
    }
}
