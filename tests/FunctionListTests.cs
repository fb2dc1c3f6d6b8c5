using System.Collections.Generic;
using Dralalix.PHP;
using Xunit;

namespace Tests
{
    public class FunctionListTests
    {
        /// <summary>
        /// Reads the list the way a derived factory does: the first three fields end at the first
        /// three pipes and the description follows the last one, since some signatures hold a pipe.
        /// </summary>
        private class FunctionListFactory : FunctionListFactoryBase
        {
            public static IEnumerable<string[]> Records()
            {
                foreach (string record in FunctionList)
                {
                    string[] head = record.Split(new char[] { '|' }, 4);
                    int last = head[3].LastIndexOf('|');
                    yield return new string[] { head[0], head[1], head[2], head[3].Substring(0, last), head[3].Substring(last + 1) };
                }
            }
        }

        [Fact]
        public void EveryRecordHoldsFiveFields()
        {
            Dictionary<string, string[]> byName = new Dictionary<string, string[]>();
            foreach (string[] fields in FunctionListFactory.Records())
            {
                Assert.All(fields, field => Assert.False(string.IsNullOrWhiteSpace(field)));
                Assert.StartsWith("(", fields[3]);
                Assert.EndsWith(")", fields[3]);
                byName[fields[2]] = fields;
            }

            Assert.Equal(new[] { "core", "int", "strlen", "(string $string)", "Get string length" }, byName["strlen"]);
            Assert.Equal("(callback $error_handler [, int $error_types = E_ALL | E_STRICT ])", byName["set_error_handler"][3]);
            Assert.Equal("Sets a user-defined error handler function", byName["set_error_handler"][4]);
        }
    }
}
