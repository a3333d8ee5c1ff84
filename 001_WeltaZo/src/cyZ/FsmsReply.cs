/*
 * Holds the header fields that every FSMS reply shares, plus the parser that later steps read
 * from. Parse builds a cUn from the raw reply and reads the four header fields. Subclasses
 * override Parse, call the base first, then read their own fields from Parser, either directly or
 * through MapFields.
 */
namespace cyZ
{
    using System;


    /// <summary>
    /// base class for message based transactions.  contains the shared transaction info
    /// non-shared transactions found in sub-classes
    /// </summary>
    internal class FsmsReply
    {
        private int transactionCode;
        private string customerTransactionId;
        private string replyCode;
        private string replyMessage;

        private cUn parser;

        protected cUn Parser
        {
            get { return this.parser; }
        }

        public int TransactionCode
        {
            get { return this.transactionCode; }
        }

        public string CustomerTransactionId
        {
            get { return this.customerTransactionId; }
        }

        public string ReplyCode
        {
            get { return this.replyCode; }
        }

        public string ReplyMessage
        {
            get { return this.replyMessage; }
        }

        public virtual void Parse(string transaction)
        {
            this.parser = new cUn(transaction);
            // A null value gives 0, while a value that is not an integer makes Convert.ToInt32
            // throw a FormatException out of Parse.
            this.transactionCode = Convert.ToInt32(this.parser.cUo(cAk.cAl));
            this.customerTransactionId = this.parser.cUo(cAk.bAz);
            this.replyCode = this.parser.cUo(cAk.cAm);
            this.replyMessage = this.parser.cUo(cAk.cAn);
        }

        public void MapFields<T>(T reply, cUn parser) where T : FsmsReply
        {
            // Properties are taken from T, the type named by the caller, so a subclass must pass
            // its own type to have its tagged properties found.
            System.Reflection.PropertyInfo[] properties = typeof(T).GetProperties();

            foreach (System.Reflection.PropertyInfo property in properties)
            {
                Attribute messageMember = Attribute.GetCustomAttribute(property, typeof(FsmsFieldAttribute));
                if (null != messageMember)
                {
                    FsmsFieldAttribute fdmma = messageMember as FsmsFieldAttribute;
                    if (null != fdmma)
                        property.SetValue(reply, parser.cUo(fdmma.Field), null);
                }
            }
        }
    }
}
