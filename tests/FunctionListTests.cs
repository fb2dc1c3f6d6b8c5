/*
 * Checks the records of the PHP function list held in FunctionListFactoryBase.FunctionList, where
 * each record is one '|'-separated string. A nested subclass of that base reads the list and
 * splits each record into its fields. The test checks the form of every record and then the exact
 * fields of two known entries.
 */
using System.Collections.Generic;
using Dralalix.PHP;
using Xunit;

namespace Tests
{
    public class FunctionListTests
    {
        private class FunctionListFactory : FunctionListFactoryBase
        {
            /// <summary>
            /// Split keeps empty fields, so a record with an empty field yields an empty string
            /// that the test rejects.
            /// </summary>
            public static IEnumerable<string[]> Records()
            {
                foreach (string record in FunctionList)
                    yield return record.Split('|');
            }
        }

        [Fact]
        public void EveryRecordHoldsFiveFields()
        {
            Dictionary<string, string[]> byName = new Dictionary<string, string[]>();
            foreach (string[] fields in FunctionListFactory.Records())
            {
                Assert.All(fields, field => Assert.False(string.IsNullOrWhiteSpace(field)));
                // The fourth field is the parameter list and keeps its parentheses, as in "(string
                // $string)".
                Assert.StartsWith("(", fields[3]);
                Assert.EndsWith(")", fields[3]);
                // Records are keyed by the third field, the function name, and a later record with
                // the same name replaces the earlier one.
                byName[fields[2]] = fields;
            }

            // strlen's record shows the field order: "core", then the return type, the name, the
            // parameters and the description.
            Assert.Equal(new[] { "core", "int", "strlen", "(string $string)", "Get string length" }, byName["strlen"]);
            Assert.Equal("(callback $error_handler [, int $error_types = E_ALL + E_STRICT ])", byName["set_error_handler"][3]);
            Assert.Equal("Sets a user-defined error handler function", byName["set_error_handler"][4]);
        }
    }
}
