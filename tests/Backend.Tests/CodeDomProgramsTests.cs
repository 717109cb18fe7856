/*
 * Runs the built CodeDom example programs under mono, each in a new temporary folder, and checks
 * the files they leave there. The types program must write a Person.cs with the expected
 * namespace, class, field initializer, property and method. The hello-world program must build an
 * executable that in turn runs and prints its greeting. NewFolder is also used by GuidanceHost to
 * place its test project.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Backend.Tests
{
    public class CodeDomProgramsTests
    {
        /// <summary>
        /// The exe path is quoted so a path with spaces stays one argument. The working directory
        /// is the given folder, so files the program writes land there. A non-zero exit code fails
        /// the test, with the program's standard error as the message.
        /// </summary>
        internal static string Run(string exe, string folder, string input = "")
        {
            ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + exe + "\"")
            {
                WorkingDirectory = folder,
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            using (Process process = Process.Start(info))
            {
                // WriteLine adds a newline, so even the default empty input sends one empty line
                // to the program.
                process.StandardInput.WriteLine(input);
                // Standard output is read to the end before WaitForExit, so a child that fills the
                // output pipe is not left blocked while the test waits.
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                Assert.True(process.ExitCode == 0, process.StandardError.ReadToEnd());
                return output;
            }
        }

        internal static string NewFolder()
        {
            // A random file name gives each call its own folder, so tests do not see each other's
            // output.
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            return folder;
        }

        static string Built(string name)
        {
            // The example executables are looked up in the test assembly's own base directory.
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name);
        }

        [Fact]
        public void TypesProgramWritesPersonSource()
        {
            string folder = NewFolder();
            Run(Built("Garrinia.CodeDom.Types.exe"), folder);

            string source = File.ReadAllText(Path.Combine(folder, "Person.cs"));
            Assert.Contains("namespace CodeDomPerson.Data", source);
            Assert.Contains("class Person", source);
            Assert.Contains("_name = \"John Doe\"", source);
            Assert.Contains("string Name", source);
            Assert.Contains("SayHello()", source);
        }

        [Fact]
        public void HelloWorldProgramCompilesRunnableExe()
        {
            string folder = NewFolder();
            string output = Run(Built("Garrinia.CodeDomHelloWorld.exe"), folder);

            Assert.DoesNotContain("Error", output);
            // The Hello.World.exe that the first program wrote is started the same way, with the
            // same folder as its working directory.
            Assert.Contains("Hello World!", Run(Path.Combine(folder, "Hello.World.exe"), folder));
        }
    }
}
