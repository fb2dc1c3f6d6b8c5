/*
 * Runs the UpdateConf tool's Main in-process and checks both its console output and the files it
 * writes. The tool takes an application root, a second root and a template path, and writes the
 * filled-in config beside the template. Each test gets an empty temporary folder, so the files in
 * it after a run are exactly what the tool wrote.
 */
using System;
using System.IO;
using Xunit;

namespace Tests
{
    public class UpdateConfTests : IDisposable
    {
        private readonly string _folder;

        public UpdateConfTests()
        {
            _folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        private static string Run(params string[] args)
        {
            // Console output is redirected, and restored in finally so that a throwing Main does
            // not leave it captured.
            TextWriter saved = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                QuickSharp.Program.Main(args);
            }
            finally
            {
                Console.SetOut(saved);
            }
            return output.ToString();
        }

        [Fact]
        public void TemplateGivesConfigBesideItWithBothRootsReplaced()
        {
            string template = Path.Combine(_folder, "httpd.conf.in");
            // The placeholders appear both inside quotes and inside longer paths, and every one of
            // them must be replaced.
            File.WriteAllText(template, "ServerRoot \"${SERVER_ROOT}\"\nDocs ${SERVER_ROOT}/htdocs\nPHPIniDir ${PHP_ROOT}\nLoad ${PHP_ROOT}/php5.dll\n");

            // A successful run prints nothing.
            Assert.Equal(string.Empty, Run("/app", "/app8", template));

            // SERVER_ROOT becomes Apache under the first root and PHP_ROOT becomes Apache\php
            // under the second, and the written file drops the .in suffix of the template, so it
            // is httpd.conf.
            string expected = string.Format("ServerRoot \"{0}\"\nDocs {0}/htdocs\nPHPIniDir {1}\nLoad {1}/php5.dll\n",
                Path.Combine("/app", "Apache"), Path.Combine("/app8", "Apache\\php"));
            Assert.Equal(expected, File.ReadAllText(Path.Combine(_folder, "httpd.conf")));
        }

        [Fact]
        public void FewerThanThreeArgumentsPrintUsageAndWriteNothing()
        {
            string template = Path.Combine(_folder, "httpd.conf.in");
            File.WriteAllText(template, "${SERVER_ROOT}");

            // With only two arguments, just the usage line is printed.
            Assert.Equal("UpdateConf <app_root> <app_root_8> <config_file>" + Environment.NewLine, Run("/app", template));
            // The template is the only file in the folder, so no config was written.
            Assert.Equal(new[] { template }, Directory.GetFiles(_folder));
        }

        [Fact]
        public void MissingTemplateWritesAndPrintsNothing()
        {
            // A missing template is not an error: nothing is printed and no file is created.
            Assert.Equal(string.Empty, Run("/app", "/app8", Path.Combine(_folder, "httpd.conf.in")));
            Assert.Empty(Directory.GetFiles(_folder));
        }
    }
}
