using System;
using System.Linq;
using WeltaZo.Data;
using Xunit;

namespace WeltaZo.Tests.Core
{
    public class DataAccessTests
    {
        [Fact]
        public void BatchKeepsStatementsAndTheirParametersInMarkerOrder()
        {
            var batch = new Statement();
            batch.Append("update a set x = ? ;  \r\n", new StatementParameters().Add("@x", 1));
            batch.Append(string.Empty, new StatementParameters().Add("@skipped", 2));
            batch.Append("update b set y = ?", new StatementParameters().Add("@y", null));

            Assert.Equal("update a set x = ?;" + Environment.NewLine + "update b set y = ?;" + Environment.NewLine, batch.Text);
            Assert.Equal(new[] { "@x", "@y" }, batch.Parameters.Pairs.Select(x => x.Key));
            // A null value is sent as an empty string, not as a database NULL.
            Assert.Equal(string.Empty, batch.Parameters.Pairs[1].Value);
        }

        [Fact]
        public void AnEmptyBatchHasNoContent()
        {
            var batch = new Statement();
            batch.Append(null, new StatementParameters().Add("@x", 1));

            Assert.False(batch.HasContent);
            Assert.Equal(0, batch.Parameters.Count);
        }
    }
}
