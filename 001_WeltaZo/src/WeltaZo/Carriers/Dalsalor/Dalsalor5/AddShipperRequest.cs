/*
 * Builds an add-shipper message: a body of key=value lines under a {shipper=number} heading, with
 * a fixed-width header in front. Callers set the properties first; BuildMessage reads them without
 * changing them, so it can be called more than once.
 */
namespace WeltaZo.Carriers.Dalsalor.Dalsalor5
{
    using System;
    using System.Text;

    /// <summary>
    /// Makes an Add Shipper request.
    /// </summary>
    internal sealed class AddShipperRequest : anP
    {
        private string mailboxId;
        private string address1;
        private string city;
        private string contact;
        private string contactPhone;
        private string country;
        private string postalCode;
        private string shipperName;
        private string shipperNumber;
        private string stateProv;

        public AddShipperRequest()
            : base()
        {
        }

        public string MailboxId
        {
            get { return this.mailboxId; }
            set { this.mailboxId = value; }
        }

        public string Address1
        {
            get { return this.address1; }
            set { this.address1 = value; }
        }

        public string City
        {
            get { return this.city; }
            set { this.city = value; }
        }

        public string Contact
        {
            get { return this.contact; }
            set { this.contact = value; }
        }

        public string ContactPhone
        {
            get { return this.contactPhone; }
            set { this.contactPhone = value; }
        }

        public string Country
        {
            get { return this.country; }
            set { this.country = value; }
        }

        public string PostalCode
        {
            get { return this.postalCode; }
            set { this.postalCode = value; }
        }

        public string ShipperName
        {
            get { return this.shipperName; }
            set { this.shipperName = value; }
        }

        public string ShipperNumber
        {
            get { return this.shipperNumber; }
            set { this.shipperNumber = value; }
        }

        public string StateProv
        {
            get { return this.stateProv; }
            set { this.stateProv = value; }
        }

        /// <summary>
        /// A null property other than MailboxId leaves an empty value after the equals sign; a null
        /// MailboxId throws at PadRight.
        /// </summary>
        public string BuildMessage()
        {
            StringBuilder s = new StringBuilder();
            // The doubled braces in the format string emit literal braces, giving a line such as
            // {shipper=12345}.
            s.AppendLine(String.Format("{{shipper={0}}}", this.ShipperNumber));
            s.AppendLine("address1=" + this.Address1);
            s.AppendLine("city=" + this.City);
            s.AppendLine("contact=" + this.Contact);
            s.AppendLine("contactPhone=" + this.ContactPhone);
            s.AppendLine("country=" + this.Country);
            s.AppendLine("postalCode=" + this.PostalCode);
            s.AppendLine("shipperName=" + this.ShipperName);
            s.AppendLine("shipperNumber=" + this.ShipperNumber);
            s.AppendLine("stateProv=" + this.StateProv);
            string body = s.ToString();

            StringBuilder h = new StringBuilder();
            // The header is 74 characters before the body: 4 + 15 (padded name) + 8 (today's date)
            // + 15 + 24 + 8.
            h.Append("0000" + "AddShipper".PadRight(15) + DateTime.Today.ToString("yyyyMMdd"));
            // Formats 256 as fifteen digits, 000000000000256.
            h.Append(String.Format("{0:000000000000000}", 256));
            h.Append(this.MailboxId.PadRight(24));
            // The length counts the body's characters, including each line break that AppendLine
            // writes as Environment.NewLine; a 120-character body is written as 00000120.
            h.Append(String.Format("{0:00000000}", body.Length));
            h.Append(body);
            return h.ToString();
        }
    }
}
