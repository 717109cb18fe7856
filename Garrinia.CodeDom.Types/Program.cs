/*
 * Builds a CodeDOM description of a Person class in memory and writes it out as C# source. The
 * class gets a string field initialized to "John Doe", a Name property that reads and writes that
 * field, and a SayHello method that prints the name. The class is placed in the CodeDomPerson.Data
 * namespace, and the C# provider then renders that namespace into Person.cs.
 */
using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using Microsoft.CSharp;
using System.IO;
namespace Garrinia.CodeDom.Types
{
    
    class Program
    {

    
        /// <summary>
        /// The args are not used. Person.cs is created relative to the current working directory,
        /// and an existing file of that name is overwritten.
        /// </summary>
        static void Main(string[] args)
        {

            CodeTypeDeclaration personClass= new CodeTypeDeclaration("Person");

            //add lid

            CodeMemberField nameField = new CodeMemberField();
            nameField.Type = new CodeTypeReference(typeof(string));
            nameField.Name = "_name";
            // This becomes an inline initializer on the generated field declaration.
            nameField.InitExpression = new CodePrimitiveExpression("John Doe");
            personClass.Members.Add(nameField);


            //add property getter setters
            CodeMemberProperty code_property_name = new CodeMemberProperty();
            code_property_name.Name = "Name";
            // The getter and setter both reach the field through nameField.Name, so renaming the
            // field keeps the generated property in step.
            code_property_name.GetStatements.Add(
                new CodeMethodReturnStatement(
                  new CodeFieldReferenceExpression(
                    new CodeThisReferenceExpression(), nameField.Name)));

            // CodePropertySetValueReferenceExpression renders as the setter's implicit value
            // keyword.
            code_property_name.SetStatements.Add(
              new CodeAssignStatement(
                new CodeFieldReferenceExpression(
                    new CodeThisReferenceExpression(), nameField.Name),
                    new CodePropertySetValueReferenceExpression()));

            // Kept as string so the getter's return of the string field type-checks in the
            // generated code.
            code_property_name.Type = new CodeTypeReference(typeof(string));
            personClass.Members.Add(code_property_name);

            //add sayhello method

            CodeMemberMethod sayHello = new CodeMemberMethod();
            sayHello.Name = "SayHello";
            // The invocation is added as an expression statement, producing roughly
            // Console.WriteLine((this.Name + " says hello!")).
            sayHello.Statements.Add(
                new CodeMethodInvokeExpression(
                    new CodeTypeReferenceExpression(
                        new CodeTypeReference(typeof(Console))), "WriteLine",
                        new CodeBinaryOperatorExpression(
                            new CodePropertyReferenceExpression(
                                new CodeThisReferenceExpression(), 
                                code_property_name.Name),
                                 CodeBinaryOperatorType.Add,
                                  new CodePrimitiveExpression(" says hello!"))));
            personClass.Members.Add(sayHello);
        
            // namespace iets
            CodeNamespace namespace_code= new CodeNamespace("CodeDomPerson.Data");
            namespace_code.Imports.Add(new CodeNamespaceImport("System"));
            // Only the namespace is passed to the generator, so the class must be added to its
            // Types to be emitted at all.
            namespace_code.Types.Add(personClass);
  
                
            // hier de file aanmaken, onze onderdelen erin genereren 
            CodeDomProvider provider = new CSharpCodeProvider();
            StreamWriter file =new StreamWriter("Person.cs");
           
            CodeGeneratorOptions options=new CodeGeneratorOptions();
             // The "C" style puts opening braces on their own lines instead of at the end of the
             // declaration line.
             options.BracingStyle = "C";
           
            provider.GenerateCodeFromNamespace(namespace_code, file, options);
            
            // Closing flushes the writer's buffer; skipping it can leave Person.cs empty or
            // truncated.
            file.Close();

                


        }

            
           

       
        
    }
           
    
}
