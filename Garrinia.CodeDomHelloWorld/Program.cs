/*
 * Builds a tiny C# program as a CodeDOM tree (namespace Hello.World, class Program, entry point
 * from a raw snippet) and compiles it to Hello.World.exe, printing any compiler messages.
 */
using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using Microsoft.CSharp;

namespace Garrinia.CodeDomHelloWorld
{
    class Program
    {
        static void Main(string[] args)
        {
            CodeEntryPointMethod start = new CodeEntryPointMethod();
            CodeSnippetStatement sn = new CodeSnippetStatement();
            // The snippet is emitted verbatim without checking, so its unqualified Console calls
            // compile only because the namespace imports System.
            sn.Value = "Console.WriteLine(\"Hello World!\");Console.ReadLine();";

            start.Statements.Add(sn);

            CodeTypeDeclaration program = new CodeTypeDeclaration("Program");
            program.Members.Add(start);

            CodeDomProvider provider = new CSharpCodeProvider();

            CodeNamespaceImport import = new CodeNamespaceImport("System");

            CodeNamespace ns = new CodeNamespace("Hello.World");
            ns.Imports.Add(import);
            ns.Types.Add(program);

            CodeCompileUnit ccu = new CodeCompileUnit();
            ccu.ReferencedAssemblies.Add("System.dll");
            ccu.Namespaces.Add(ns);

            // The third argument requests debug information.
            CompilerParameters cp = new CompilerParameters(new[] { "System.dll" }, "Hello.World.exe", true);
            cp.GenerateExecutable = true;

            CompilerResults result = provider.CompileAssemblyFromDom(cp, ccu);

            // Warnings also appear here, and a clean build prints nothing.
            foreach (CompilerError error in result.Errors)
            {
                Console.WriteLine("Error {0} on line {1}: {2}", error.ErrorNumber, error.Line, error.ErrorText);
            }

            // Keeps the console open until Enter.
            Console.ReadLine();
        }
    }
}
