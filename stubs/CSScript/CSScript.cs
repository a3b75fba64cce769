// Stands in for CS-Script's CSScriptLibrary (CSScript.CompileCode, AsmHelper, CompilerException), which is not
// served here. Scripts are compiled with the framework's CSharpCodeProvider (mcs under Mono) into a DLL file and
// run in an AppDomain of their own. As CS-Script shares the host's assemblies with a script, a script references
// the framework assemblies, every assembly loaded in the calling domain and the calling assembly's references.
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.CSharp;

namespace CSScriptLibrary
{
    /// <summary>
    /// A failed compile: one line a compiler error, "file(row,col): error CSnnnn: text".
    /// </summary>
    [Serializable]
    public class CompilerException : ApplicationException
    {
        public CompilerException(string message) : base(message)
        {
        }

        protected CompilerException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }
    }

    public static class CSScript
    {
        static readonly string[] framework = { "System.dll", "System.Core.dll", "System.Data.dll", "System.Drawing.dll", "System.Windows.Forms.dll", "System.Xml.dll" };

        /// <summary>
        /// Compiles the script text into assemblyFile (a new file in the temp folder when null) and returns its path;
        /// throws CompilerException on errors.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string CompileCode(string scriptText, string assemblyFile, bool debugBuild, params string[] refAssemblies)
        {
            string file = assemblyFile ?? Path.Combine(Path.GetTempPath(), "CSSCRIPT-" + Guid.NewGuid().ToString("N") + ".dll");
            CompilerParameters options = new CompilerParameters
            {
                OutputAssembly = file,
                GenerateInMemory = false,
                GenerateExecutable = false,
                IncludeDebugInformation = debugBuild
            };
            options.ReferencedAssemblies.AddRange(References(Assembly.GetCallingAssembly(), refAssemblies));
            CompilerResults results;
            using (CSharpCodeProvider provider = new CSharpCodeProvider())
            {
                results = provider.CompileAssemblyFromSource(options, scriptText);
            }
            List<CompilerError> errors = results.Errors.Cast<CompilerError>().Where(e => !e.IsWarning).ToList();
            if (errors.Count != 0)
            {
                throw new CompilerException(string.Join("\n", errors.Select(e => string.Format("{0}({1},{2}): error {3}: {4}", e.FileName, e.Line, e.Column, e.ErrorNumber, e.ErrorText))));
            }
            return file;
        }

        static string[] References(Assembly caller, string[] refAssemblies)
        {
            // one file a simple name, the first found wins; mscorlib is always referenced by the compiler
            Dictionary<string, string> refs = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase) { { "mscorlib", null } };
            Action<string> add = path =>
            {
                string name = Path.GetFileNameWithoutExtension(path);
                if (!refs.ContainsKey(name)) refs[name] = path;
            };
            foreach (string f in framework) add(f);
            List<Assembly> loaded = AppDomain.CurrentDomain.GetAssemblies().ToList();
            foreach (AssemblyName name in caller.GetReferencedAssemblies())
            {
                try
                {
                    loaded.Add(Assembly.Load(name));
                }
                catch (Exception)
                {
                    // a reference the caller never loads is not offered to the script
                }
            }
            foreach (Assembly a in loaded.Where(a => !a.IsDynamic && a.Location != "")) add(a.Location);
            foreach (string f in refAssemblies ?? new string[0]) add(f);
            return refs.Values.Where(v => v != null).ToArray();
        }
    }

    /// <summary>
    /// A compiled script loaded into an AppDomain of its own; Invoke runs its static methods there.
    /// </summary>
    public class AsmHelper : IDisposable
    {
        AppDomain domain;
        readonly Loader loader;
        readonly string asmFile;
        readonly bool deleteOnExit;

        public AsmHelper(string asmFile, string domainName, bool deleteOnExit)
        {
            this.asmFile = asmFile;
            this.deleteOnExit = deleteOnExit;
            AppDomainSetup setup = new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory };
            domain = AppDomain.CreateDomain(domainName, null, setup);
            try
            {
                loader = (Loader)domain.CreateInstanceFromAndUnwrap(typeof(Loader).Assembly.Location, typeof(Loader).FullName);
                loader.Load(asmFile);
            }
            catch (Exception)
            {
                Dispose();
                throw;
            }
        }

        /// <summary>
        /// Runs the public static method "Namespace.Class.Method" taking as many arguments as are given.
        /// </summary>
        public object Invoke(string methodName, params object[] list)
        {
            if (domain == null) throw new ObjectDisposedException("AsmHelper");
            return loader.Invoke(methodName, list ?? new object[0]);
        }

        /// <summary>
        /// Unloads the script's domain and, if asked for, deletes its file.
        /// </summary>
        public void Dispose()
        {
            if (domain != null)
            {
                AppDomain.Unload(domain);
                domain = null;
            }
            if (deleteOnExit && File.Exists(asmFile))
            {
                try
                {
                    File.Delete(asmFile);
                }
                catch (IOException)
                {
                }
                catch (UnauthorizedAccessException)
                {
                }
            }
        }

        /// <summary>
        /// Lives in the script's domain: loads the script and calls into it there.
        /// </summary>
        public class Loader : MarshalByRefObject
        {
            Assembly asm;

            public override object InitializeLifetimeService()
            {
                return null;
            }

            public void Load(string file)
            {
                asm = Assembly.LoadFrom(file);
            }

            public object Invoke(string methodName, object[] list)
            {
                int dot = methodName.LastIndexOf('.');
                if (dot <= 0) throw new ArgumentException("method name must be Namespace.Class.Method: " + methodName);
                Type type = asm.GetType(methodName.Substring(0, dot), true);
                string name = methodName.Substring(dot + 1);
                MethodInfo method = type.GetMethods(BindingFlags.Public | BindingFlags.Static).FirstOrDefault(m => m.Name == name && m.GetParameters().Length == list.Length);
                if (method == null) throw new MissingMethodException(type.FullName, name);
                try
                {
                    return method.Invoke(null, list);
                }
                catch (TargetInvocationException e)
                {
                    // the script's own exception, as a direct call would throw it
                    throw e.InnerException;
                }
            }
        }
    }
}
