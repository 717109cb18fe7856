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
        /// Builds a CodeDom graph for a Person class in memory, then writes it as C# source to
        /// Person.cs in the working folder, overwriting any existing file.
        /// </summary>
        static void Main(string[] args)
        {

            CodeTypeDeclaration codc= new CodeTypeDeclaration("Person");

            //add lid

            CodeMemberField externalID = new CodeMemberField();
            externalID.Type = new CodeTypeReference(typeof(string));
            externalID.Name = "_name";
            externalID.InitExpression = new CodePrimitiveExpression("John Doe");
            codc.Members.Add(externalID);


            //add property getter setters
            CodeMemberProperty code_property_name = new CodeMemberProperty();
            code_property_name.Name = "Name";
            // The getter and setter both reach the field through externalID.Name, so renaming the
            // field keeps the generated property in step.
            code_property_name.GetStatements.Add(
                new CodeMethodReturnStatement(
                  new CodeFieldReferenceExpression(
                    new CodeThisReferenceExpression(), externalID.Name)));

            // CodePropertySetValueReferenceExpression is emitted as the implicit "value" parameter
            // of the setter.
            code_property_name.SetStatements.Add(
              new CodeAssignStatement(
                new CodeFieldReferenceExpression(
                    new CodeThisReferenceExpression(), externalID.Name),
                    new CodePropertySetValueReferenceExpression()));

            code_property_name.Type = new CodeTypeReference(typeof(string));
            codc.Members.Add(code_property_name);

            //add sayhello method

            CodeMemberMethod onsay_hello = new CodeMemberMethod();
            onsay_hello.Name = "SayHello";
            // The greeting reads the Name property rather than the field, so the output is "John
            // Doe says hello!" unless Name was set.
            onsay_hello.Statements.Add(
                new CodeMethodInvokeExpression(
                    new CodeTypeReferenceExpression(
                        new CodeTypeReference(typeof(Console))), "WriteLine",
                        new CodeBinaryOperatorExpression(
                            new CodePropertyReferenceExpression(
                                new CodeThisReferenceExpression(), 
                                code_property_name.Name),
                                 CodeBinaryOperatorType.Add,
                                  new CodePrimitiveExpression(" says hello!"))));
            codc.Members.Add(onsay_hello);
        
            // namespace iets
            CodeNamespace namespace_code= new CodeNamespace("CodeDomPerson.Data");
            // The generated code writes Console without qualification, resting on this System
            // import.
            namespace_code.Imports.Add(new CodeNamespaceImport("System"));
            namespace_code.Types.Add(codc);
  
                
            // hier de file aanmaken, onze onderdelen erin genereren 
            CodeDomProvider code_domp = new CSharpCodeProvider();
            StreamWriter file =new StreamWriter("Person.cs");
           
            CodeGeneratorOptions options=new CodeGeneratorOptions();
             // "C" puts each opening brace on its own line; without it the provider uses its
             // default block style.
             options.BracingStyle = "C";
           
            code_domp.GenerateCodeFromNamespace(namespace_code, file, options);
            
            // Close flushes the buffered text; if generation throws first, the file is left open
            // and may be empty.
            file.Close();

                


        }

            
           

       
        
    }
           
    
}
