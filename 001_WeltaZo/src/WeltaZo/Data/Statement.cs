using System.Collections.Generic;
using System.Text;
using System.Linq;
using System;
using System.Data.OleDb;

namespace WeltaZo.Data
{
    /// <summary>
    /// Accumulates several SQL statements into one batch text. The parameters of each appended
    /// statement are merged in the same order, for positional binding.
    /// </summary>
    internal class Statement
    {
        /// <summary>The statment builder content.</summary>
        protected readonly StringBuilder builder;

        /// <summary>The statement value parameters.</summary>
        protected readonly StatementParameters statementParameters;

        /// <summary>
        /// Creates an instance of the statement object.
        /// </summary>
        public Statement()
        {
            builder = new StringBuilder();
            statementParameters = new StatementParameters();
        }

        /// <summary>
        /// Appends a statement to the internal builder.
        /// </summary>
        /// <param name="query">The query to append to the string builder.</param>
        /// <param name="parameters">The parameters for the query.</param>
        public virtual void Append(string query, StatementParameters parameters)
        {
            Append(query, ";", parameters);
        }

        /// <summary>
        /// Appends a statement to the internal builder.
        /// </summary>
        /// <param name="query">The query to append to the string builder.</param>
        /// <param name="terminator">The query termination character.</param>
        /// <param name="parameters">The parameters for the query.</param>
        public virtual void Append(string query, string terminator, StatementParameters parameters)
        {
            // Empty queries are skipped, and so are their parameters, which keeps the text and the
            // parameter list in step.
            if (String.IsNullOrEmpty(query) == true)
            {
                return;
            }

            // Trailing junk is trimmed first, so the terminator is not doubled when the query
            // already ends with ";".
            builder.Append(CleanQuery(query));
            builder.AppendLine(terminator);
            if (parameters != null)
            {
                // Goes through Pairs, so each value's type is re-inferred from its runtime type
                // and any explicit type given to Add(name, value, type) is lost.
                statementParameters.AddRange(parameters.Pairs);
            }
        }

        /// <summary>
        /// Gets the composed statement including any parameter declarations, in addition to the query being applied to the statement.
        /// </summary>
        /// <value>The full text of the statement.</value>
        public virtual string Text
        {
            get
            {
                return builder.ToString();
            }
        }

        /// <summary>
        /// Gets whether the object has contents in it.
        /// </summary>
        /// <value>True, true if the object has content, otherwise false.</value>
        public virtual bool HasContent
        {
            get
            {
                return builder.Length > 0;
            }
        }

        /// <summary>
        /// Gets the parameters for the statement.
        /// </summary>
        /// <value>The parameters container.</value>
        public virtual StatementParameters Parameters
        {
            get
            {
                return statementParameters;
            }
        }

        /// <summary>
        /// Removes portions of the query that don't make for legitimate SQL queries.
        /// </summary>
        /// <param name="query">The query to clean from defective characters.</param>
        /// <returns>The clean form of the query.</returns>
        protected static string CleanQuery(string query)
        {
            // Trims trailing characters back to the last letter, digit, quote, ")" or "?", e.g.
            // "SELECT 1; \r\n" becomes "SELECT 1". The loop stops before index 0, so the first
            // character is always kept.
            if (string.IsNullOrEmpty(query) == true)
            {
                return string.Empty;
            }
            StringBuilder s = new StringBuilder(query);
            for (int i = s.Length - 1; i > 0; i--)
            {
                if (Char.IsLetterOrDigit(s[i]) == true)
                {
                    break;
                }
                if (s[i].Equals('\'') == true)
                {
                    break;
                }
                if (s[i].Equals(')') == true)
                {
                    break;
                }
                if (s[i].Equals('?') == true)
                {
                    break;
                }
                s.Remove(i, 1);
            }
            return s.ToString();
        }
    }
}
