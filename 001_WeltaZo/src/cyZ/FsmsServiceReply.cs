/*
 * Reply to a service query, carrying a result value and a result count on top of the shared header
 * fields read by the base Parse.
 */
namespace cyZ
{
    using System;
    using WeltaZo.Integration.Conversion;

    /// <summary>
    /// Contains the results from an fsms api call
    /// </summary>
    internal class FsmsServiceReply : FsmsReply
    {
        private string resultValue;
        private int resultCount;

        public string ResultValue
        {
            get { return this.resultValue; }
        }

        public Nullable<int> ResultCount
        {
            // A count of zero, which is also what remains when the field is absent, comes back as
            // null; only positive counts are returned.
            get { return this.resultCount > 0 ? new Nullable<int>(this.resultCount) : new Nullable<int>(); }
        }

        public override void Parse(string transaction)
        {
            base.Parse(transaction);
            if (null != base.Parser)
            {
                Object result;
                result = base.Parser.cUo(cAk.cAL);
                if (null != result)
                {
                    this.resultValue = result.ToString();
                }
                result = base.Parser.cUo(cAk.cHN);
                if (null != result)
                {
                    this.resultCount = czy.czK(result.ToString());
                }
            }
        }
    }
}
