/*
 * Represents the reply to a rate request as string properties, each tagged with the cAk message
 * field it comes from. Parse first lets the base class build the parser and read the common header
 * fields. It then hands the parser to MapFields, which walks the public properties of
 * FsmsRateReply by reflection and copies each tagged field's value into its property. Adding a
 * reply value therefore needs only a new property with an FsmsField attribute; untagged properties
 * are left alone.
 */
namespace cyZ
{
    /// <summary>
    /// reply to a rate request
    /// </summary>
    internal class FsmsRateReply : FsmsReply
    {
        /// <summary>
        /// Backing stores for the tagged properties below; in this code they are written only
        /// through the property setters during parsing.
        /// </summary>
        private string field01;
        private string field02;
        private string field03;
        private string field04;
        private string field05;
        private string field06;
        private string field07;
        private string field08;
        private string field09;
        private string field10;
        private string field11;
        private string field12;
        private string field13;
        private string field14;
        private string field15;
        private string field16;
        private string field17;
        private string field18;
        private string resultCount;
        private string resultValue;

        #region reply fields
        /// <summary>
        /// Setters are protected, so outside code can read these values, but only this class, its
        /// subclasses and reflection can assign them.
        /// </summary>
        [FsmsField(cAk.cAN)]
        public string Field01
        {
            get { return this.field01; }
            protected set { this.field01 = value; }
        }

        [FsmsField(cAk.cAO)]
        public string Field02
        {
            get { return this.field02; }
            protected set { this.field02 = value; }
        }

        [FsmsField(cAk.cAP)]
        public string Field03
        {
            get { return this.field03; }
            protected set { this.field03 = value; }
        }

        [FsmsField(cAk.cAQ)]
        public string Field04
        {
            get { return this.field04; }
            protected set { this.field04 = value; }
        }

        [FsmsField(cAk.cAR)]
        public string Field05
        {
            get { return this.field05; }
            protected set { this.field05 = value; }
        }

        [FsmsField(cAk.cBk)]
        public string Field06
        {
            get { return this.field06; }
            protected set { this.field06 = value; }
        }

        [FsmsField(cAk.cCe)]
        public string Field07
        {
            get { return this.field07; }
            protected set { this.field07 = value; }
        }

        [FsmsField(cAk.cCi)]
        public string Field08
        {
            get { return this.field08; }
            protected set { this.field08 = value; }
        }

        [FsmsField(cAk.cGG)]
        public string Field09
        {
            get { return this.field09; }
            protected set { this.field09 = value; }
        }

        [FsmsField(cAk.cCt)]
        public string Field10
        {
            get { return this.field10; }
            protected set { this.field10 = value; }
        }

        [FsmsField(cAk.cDb)]
        public string Field11
        {
            get { return this.field11; }
            protected set { this.field11 = value; }
        }

        [FsmsField(cAk.cDi)]
        public string Field12
        {
            get { return this.field12; }
            protected set { this.field12 = value; }
        }

        [FsmsField(cAk.cEI)]
        public string Field13
        {
            get { return this.field13; }
            protected set { this.field13 = value; }
        }

        [FsmsField(cAk.cFj)]
        public string Field14
        {
            get { return this.field14; }
            protected set { this.field14 = value; }
        }

        [FsmsField(cAk.cFr)]
        public string Field15
        {
            get { return this.field15; }
            protected set { this.field15 = value; }
        }

        [FsmsField(cAk.cFv)]
        public string Field16
        {
            get { return this.field16; }
            protected set { this.field16 = value; }
        }

        [FsmsField(cAk.cFx)]
        public string Field17
        {
            get { return this.field17; }
            protected set { this.field17 = value; }
        }

        [FsmsField(cAk.cDk)]
        public string Field18
        {
            get { return this.field18; }
            protected set { this.field18 = value; }
        }

        /// <summary>
        /// Kept as the raw string from the reply; no numeric conversion happens in this class.
        /// </summary>
        [FsmsField(cAk.cHN)]
        public string ResultCount
        {
            get { return this.resultCount; }
            protected set { this.resultCount = value; }
        }

        [FsmsField(cAk.cAL)]
        public string ResultValue
        {
            get { return this.resultValue; }
            protected set { this.resultValue = value; }
        }
        #endregion

        /// <summary>
        /// Order matters: base.Parse must run first because it creates the Parser that MapFields
        /// reads from.
        /// </summary>
        public override void Parse(string transaction)
        {
            base.Parse(transaction);
            // Guards the mapping step, so a missing parser leaves every tagged property at its
            // default null.
            if (null != base.Parser) this.MapFields<FsmsRateReply>(this, Parser);
        }
    }
}
