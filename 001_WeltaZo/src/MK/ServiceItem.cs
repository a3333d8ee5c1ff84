/*
 * Holds one service entry as nine independent values. Each value is kept in a private field and
 * exposed through a plain get and set property with no checks or side effects.
 */
using Fz;

namespace MK
{
    /// <summary>
    /// Nothing ties the values together. Setting Service does not fill Code or Name, so each
    /// property keeps whatever the caller last assigned to it.
    /// </summary>
    internal class ServiceItem
    {
        private CarrierServiceInfo service;
        private string code;
        private string name;
        private int number;
        private int secondNumber;
        private string value;
        private bool flag;
        private bool secondFlag;
        private string text;
        /// <summary>
        /// The constructor sets nothing. The string and CarrierServiceInfo properties start as
        /// their type's default, the int properties as 0 and the bool properties as false until
        /// assigned.
        /// </summary>
        public ServiceItem()
        {
        }
        public CarrierServiceInfo Service
        {
            get
            {
                return this.service;
            }
            set
            {
                this.service = value;
            }
        }
        public string Code
        {
            get
            {
                return this.code;
            }
            set
            {
                this.code = value;
            }
        }
        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }
        public int Number
        {
            get
            {
                return this.number;
            }
            set
            {
                this.number = value;
            }
        }
        public int SecondNumber
        {
            get
            {
                return this.secondNumber;
            }
            set
            {
                this.secondNumber = value;
            }
        }
        /// <summary>
        /// Value and Text are separate strings, and assigning one leaves the other unchanged.
        /// </summary>
        public string Value
        {
            get
            {
                return this.value;
            }
            set
            {
                this.value = value;
            }
        }
        public bool Flag
        {
            get
            {
                return this.flag;
            }
            set
            {
                this.flag = value;
            }
        }
        public bool SecondFlag
        {
            get
            {
                return this.secondFlag;
            }
            set
            {
                this.secondFlag = value;
            }
        }
        public string Text
        {
            get
            {
                return this.text;
            }
            set
            {
                this.text = value;
            }
        }
    }
}
