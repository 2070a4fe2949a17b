/*
 * These xUnit tests pin down the observable behaviour of helpers from VelriNo.Web.Utils:
 * converting numeric values to text, launching the bundled PDF viewer, choosing database feature
 * flags by connection type, and turning DbString values into command parameters. Each test builds
 * its own inputs and uses no shared state.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.IO;
using Dapper;
using VelriNo.Web.Models;
using VelriNo.Web.Utils;
using Xunit;

namespace VelriNo.Tests
{
    public class NumericTextConverterTests
    {
        [Fact]
        public void ConvertFormatsTheFieldToItsDecimalPlacesAndLeavesOtherValues()
        {
            var converter = new NumericTextConverter(new FieldData { Name = "Amount", DecimalPlaces = 2 });
            var whole = new NumericTextConverter(new FieldData { Name = "Count" });
            // Row keys carry an "F_" prefix before the field name, so "Amount" is looked up as
            // "F_Amount".
            var row = new Dictionary<string, object> { { "F_Amount", 3.14159 } };
            var nullRow = new Dictionary<string, object> { { "F_Amount", null } };
            var textRow = new Dictionary<string, object> { { "F_Amount", "n/a" } };
            var countRow = new Dictionary<string, object> { { "F_Count", 7.6 } };
            converter.Convert(row);
            converter.Convert(nullRow);
            converter.Convert(textRow);
            whole.Convert(countRow);

            // 3.14159 rounded to two places gives "3.14". The expected text uses the current
            // culture, so it matches whatever decimal separator the converter produces.
            Assert.Equal(3.14.ToString("0.00"), row["F_Amount"]);
            Assert.Null(nullRow["F_Amount"]);
            Assert.Equal("n/a", textRow["F_Amount"]);
            // With no decimal places set, 7.6 rounds up to the whole number "8".
            Assert.Equal("8", countRow["F_Count"]);
            // A row without the field's key throws rather than being skipped.
            Assert.Throws<KeyNotFoundException>(() => converter.Convert(new Dictionary<string, object>()));
        }
    }

    public class DocumentViewerTests
    {
        [Fact]
        public void TheBundledPdfViewerIsFoundBesideAnApplicationFolderWithASpaceInItsName()
        {
            string root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            // The viewer folder sits at the root, beside "My App", not inside the application
            // folder.
            Directory.CreateDirectory(Path.Combine(root, "PDFViewer"));
            File.Copy("/bin/true", Path.Combine(root, "PDFViewer", "SumatraPDF.exe"));
            try
            {
                // Record.Exception returns null when the call does not throw, so this asserts that
                // the launch completes despite the space in the path.
                Assert.Null(Record.Exception(() => DocumentViewer.StartEmbeddedPDFViewer(Path.Combine(root, "scan.pdf"), Path.Combine(root, "My App"))));
            }
            finally
            {
                // Removes the temporary tree even when the assertion fails.
                Directory.Delete(root, true);
            }
        }
    }

    public class FeatureSupportTests
    {
        /// <summary>
        /// Only this class's type name matters for matching. Every member returns a default and is
        /// never used.
        /// </summary>
        private sealed class NpgsqlConnection : DbConnection
        {
            public override string ConnectionString { get; set; }
            public override string Database => null;
            public override string DataSource => null;
            public override string ServerVersion => null;
            public override ConnectionState State => ConnectionState.Closed;
            public override void ChangeDatabase(string databaseName) { }
            public override void Close() { }
            public override void Open() { }
            protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) => null;
            protected override DbCommand CreateDbCommand() => null;
        }

        [Fact]
        public void GetMatchesTheConnectionTypeAndFallsBackToTheFirstEntry()
        {
            Assert.True(FeatureSupport.Get(new NpgsqlConnection()).Arrays);
            Assert.False(FeatureSupport.Get(new SQLiteConnection()).Arrays);
        }
    }

    public class DbStringTests
    {
        /// <summary>
        /// Builds a fresh command with no connection, adds the value as parameter "p", and returns
        /// that single parameter.
        /// </summary>
        private static IDataParameter Add(DbString value)
        {
            var command = new SQLiteCommand();
            value.AddParameter(command, "p");
            return (IDataParameter)command.Parameters[0];
        }

        [Fact]
        public void AddParameterSizesShortValuesTo4000AndKeepsTheLengthOtherwise()
        {
            var shortValue = (IDbDataParameter)Add(new DbString { Value = "0123456789" });
            var longValue = (IDbDataParameter)Add(new DbString { Value = new string('x', 5000) });
            var nullValue = (IDbDataParameter)Add(new DbString());
            var ansiFixed = (IDbDataParameter)Add(new DbString { Value = "abc", IsAnsi = true, IsFixedLength = true, Length = 10 });

            // A 10-character value is padded up to the fixed size of 4000.
            Assert.Equal(4000, shortValue.Size);
            Assert.Equal(DbType.String, shortValue.DbType);
            Assert.Equal("p", shortValue.ParameterName);
            // A 5000-character value exceeds 4000, so it gets size -1 instead.
            Assert.Equal(-1, longValue.Size);
            Assert.Equal(DBNull.Value, nullValue.Value);
            Assert.Equal(-1, nullValue.Size);
            Assert.Equal(10, ansiFixed.Size);
            Assert.Equal(DbType.AnsiStringFixedLength, ansiFixed.DbType);
        }

        [Fact]
        public void AddParameterRefusesAFixedLengthWithoutLength()
        {
            // Setting IsFixedLength without a Length is rejected when the parameter is added.
            Assert.Throws<InvalidOperationException>(() => Add(new DbString { Value = "abc", IsFixedLength = true }));
        }
    }
}
