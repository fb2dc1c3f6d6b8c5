/*
 * Fills a config template: reads the third argument's file as ASCII, replaces ${SERVER_ROOT} and
 * ${PHP_ROOT} with Apache paths under the first and second arguments, and writes the result with
 * the file's last extension removed.
 */
using System;
using System.IO;
using System.Text;

namespace QuickSharp
{
	public class Program
	{
		public static void Main(String[] args)
		{
			if (args.Length < 3)
			{
				Console.WriteLine("UpdateConf <app_root> <app_root_8> <config_file>");
				return;
			}

			String appRoot = args[0];
			String appRoot8 = args[1];
			String configFile = args[2];

			// A missing template ends the program silently.
			if (!File.Exists(configFile))
				return;

			String serverRoot = Path.Combine(appRoot, "Apache");
			String phpRoot = Path.Combine(appRoot8, "Apache\\php");

			StreamReader srcFile = new StreamReader(configFile, Encoding.ASCII);
			String content = srcFile.ReadToEnd();
			srcFile.Close();
			content = content.Replace("${SERVER_ROOT}", serverRoot);
			content = content.Replace("${PHP_ROOT}", phpRoot);

			// For example, httpd.conf.in becomes httpd.conf. A name without an extension maps to
			// itself, so the template is overwritten.
			String outputFile = Path.ChangeExtension(configFile, null);
			StreamWriter destFile = new StreamWriter(outputFile, false, Encoding.ASCII);
			destFile.Write(content);
			destFile.Close();
		}
	}
}
