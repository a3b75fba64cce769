// Stand-in for ActiproSoftware.SyntaxEditor's C# language and its .NET add-on (DotNetProjectResolver, code snippet
// folders), part of Actipro's commercial SyntaxEditor: see SyntaxEditor.cs. The member list shows, after a dot, the
// members of what stands before it: a variable declared in the document (its type), a type or a namespace of the
// resolver's assemblies; elsewhere, in a word (not a number), the C# keywords, the names used in the document and the types of its
// using namespaces. Types come from the resolver set as the document's LanguageData (none without one). The items'
// image indexes are this stand-in's own kinds (MemberKind), not Actipro's icon numbers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using ActiproSoftware.SyntaxEditor.Addons.DotNet.Dom;

namespace ActiproSoftware.SyntaxEditor
{
    public enum MemberKind { Keyword, Name, Namespace, Type, Method, Property, Field, Event }

    public class SyntaxLanguage
    {
        internal static readonly SyntaxLanguage CSharp = new SyntaxLanguage();

        static readonly string[] keywords = ("abstract as base bool break byte case catch char class const continue decimal default delegate do " +
            "double else enum event false finally float for foreach if in int interface internal is long namespace new null object out " +
            "override params private protected public readonly ref return sbyte sealed short static string struct switch this throw " +
            "true try typeof uint ulong ushort using var virtual void while").Split(' ');

        static readonly Dictionary<string, Type> aliases = new Dictionary<string, Type>
        {
            { "string", typeof(string) }, { "int", typeof(int) }, { "long", typeof(long) }, { "double", typeof(double) },
            { "bool", typeof(bool) }, { "char", typeof(char) }, { "object", typeof(object) }, { "decimal", typeof(decimal) },
            { "float", typeof(float) }, { "byte", typeof(byte) }, { "short", typeof(short) },
        };

        public bool IntelliPromptMemberListSupported => true;

        internal static bool IsWordChar(char c) { return char.IsLetterOrDigit(c) || c == '_'; }

        /// <summary> Fills the member list for the caret's place and shows it; false when it has nothing to show </summary>
        public bool ShowIntelliPromptMemberList(SyntaxEditor editor)
        {
            string text = editor.Text;
            int caret = editor.Caret, start = caret;
            while (start > 0 && IsWordChar(text[start - 1]))
                start--;
            DotNetProjectResolver resolver = editor.Document.LanguageData as DotNetProjectResolver;
            List<IntelliPromptMemberListItem> items;
            if (start > 0 && text[start - 1] == '.')
            {
                int from = start - 1;
                while (from > 0 && (IsWordChar(text[from - 1]) || text[from - 1] == '.'))
                    from--;
                items = Members(text, text.Substring(from, start - 1 - from), resolver);
            }
            else if (start < caret && !char.IsDigit(text[start]))
                items = Names(text, start, resolver);
            else
                items = new List<IntelliPromptMemberListItem>();
            IntelliPromptMemberList list = editor.IntelliPrompt.MemberList;
            list.Clear();
            list.AddRange(items.OrderBy(i => i.Text, StringComparer.OrdinalIgnoreCase).ToArray());
            if (list.Count == 0)
            {
                list.Close(true);
                return false;
            }
            list.Show(start);
            return true;
        }

        static IntelliPromptMemberListItem Item(string text, MemberKind kind) { return new IntelliPromptMemberListItem(text, (int)kind); }

        // the keywords, the document's names (but the word being typed) and the types of its using namespaces
        static List<IntelliPromptMemberListItem> Names(string text, int wordStart, DotNetProjectResolver resolver)
        {
            HashSet<string> seen = new HashSet<string>(keywords);
            List<IntelliPromptMemberListItem> items = keywords.Select(k => Item(k, MemberKind.Keyword)).ToList();
            foreach (Match m in Regex.Matches(text, @"\b[\p{L}_][\p{L}\p{Nd}_]*"))
                if (m.Index != wordStart && seen.Add(m.Value))
                    items.Add(Item(m.Value, MemberKind.Name));
            if (resolver != null)
                foreach (Match u in Regex.Matches(text, @"^\s*using\s+([\w.]+)\s*;", RegexOptions.Multiline))
                    foreach (Type t in resolver.TypesIn(u.Groups[1].Value))
                        if (seen.Add(t.Name))
                            items.Add(Item(t.Name, MemberKind.Type));
            return items;
        }

        // the members of what the dotted words before the dot name
        static List<IntelliPromptMemberListItem> Members(string text, string expression, DotNetProjectResolver resolver)
        {
            List<IntelliPromptMemberListItem> items = new List<IntelliPromptMemberListItem>();
            string[] parts = expression.Split('.');
            Type type = VariableType(text, parts[0], resolver);
            bool instance = type != null;
            int i = 1;
            if (type == null && resolver != null)
            {
                // the longest run of words naming a type, else a namespace
                for (i = parts.Length; i > 0 && type == null; i--)
                    type = resolver.FindType(string.Join(".", parts, 0, i), Usings(text));
                i++;
                if (type == null)
                {
                    foreach (string ns in resolver.Namespaces().Where(n => n.StartsWith(expression + ".")).Select(n => n.Substring(expression.Length + 1).Split('.')[0]).Distinct())
                        items.Add(Item(ns, MemberKind.Namespace));
                    foreach (Type t in resolver.TypesIn(expression))
                        items.Add(Item(t.Name, MemberKind.Type));
                    return items;
                }
            }
            for (; type != null && i < parts.Length; i++)
            {
                MemberInfo m = type.GetMember(parts[i], BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static).FirstOrDefault();
                type = m is PropertyInfo p ? p.PropertyType : m is FieldInfo f ? f.FieldType : m is MethodInfo mi ? mi.ReturnType : null;
                instance = true;
            }
            if (type == null)
                return items;
            BindingFlags flags = BindingFlags.Public | BindingFlags.FlattenHierarchy | (instance ? BindingFlags.Instance : BindingFlags.Static);
            HashSet<string> seen = new HashSet<string>();
            foreach (MemberInfo m in type.GetMembers(flags))
            {
                MemberKind kind = m is MethodInfo ? MemberKind.Method : m is PropertyInfo ? MemberKind.Property : m is FieldInfo ? MemberKind.Field : m is EventInfo ? MemberKind.Event : m is Type ? MemberKind.Type : MemberKind.Name;
                if (kind == MemberKind.Name || (m is MethodInfo mi && mi.IsSpecialName))
                    continue;
                if (seen.Add(m.Name))
                    items.Add(Item(m.Name, kind));
            }
            return items;
        }

        static string[] Usings(string text)
        {
            return Regex.Matches(text, @"^\s*using\s+([\w.]+)\s*;", RegexOptions.Multiline).Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
        }

        // a variable's type from its declaration in the document ("T name =", "T name;", "T name," "T name)", "var name = new T(")
        static Type VariableType(string text, string name, DotNetProjectResolver resolver)
        {
            string n = Regex.Escape(name);
            Match m = Regex.Match(text, @"\bvar\s+" + n + @"\s*=\s*new\s+([\w.]+)");
            if (!m.Success)
                m = Regex.Match(text, @"([\p{L}_][\w.]*)(?:<[^<>]*>)?(?:\[\])?\s+" + n + @"\s*[=;,)]");
            if (!m.Success || m.Groups[1].Value == "return" || m.Groups[1].Value == "new")
                return null;
            Type t;
            if (aliases.TryGetValue(m.Groups[1].Value, out t))
                return t;
            return resolver?.FindType(m.Groups[1].Value, Usings(text));
        }
    }

    /// <summary> A folder of code snippets for the resolver (kept; the stand-in inserts no snippets) </summary>
    public class CodeSnippetFolder
    {
        public CodeSnippetFolder(string name, string path) { Name = name; Path = path; }
        public string Name { get; }
        public string Path { get; }
    }

    public class CodeSnippetFolderCollection : List<CodeSnippetFolder>
    {
    }
}

namespace ActiproSoftware.SyntaxEditor.Addons.DotNet.Dom
{
    /// <summary> The assemblies whose public types the C# member list offers </summary>
    public class DotNetProjectResolver
    {
        readonly List<Assembly> assemblies = new List<Assembly>();
        Type[] types = new Type[0];

        public CodeSnippetFolderCollection CodeSnippetFolders { get; } = new CodeSnippetFolderCollection();

        /// <summary> Where the resolver may cache what it read (the stand-in reads the assemblies each time) </summary>
        public string CachePath { get; set; }

        public void AddExternalReferenceForMSCorLib() { Add(typeof(object).Assembly); }

        /// <summary> An assembly by its file, or by its name; what is neither (a folder, "") is skipped </summary>
        public void AddExternalReference(string assembly)
        {
            try
            {
                if (System.IO.File.Exists(assembly))
                    Add(Assembly.LoadFrom(assembly));
                else if (!string.IsNullOrWhiteSpace(assembly) && assembly.IndexOfAny(new[] { '/', '\\' }) < 0)
                    Add(Assembly.Load(assembly));
            }
            catch (Exception)
            {
                // not an assembly: nothing to add
            }
        }

        void Add(Assembly assembly)
        {
            Type[] found;
            try
            {
                found = assembly.GetExportedTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                found = e.Types.Where(t => t != null && t.IsPublic).ToArray();
            }
            lock (assemblies)
            {
                if (assemblies.Contains(assembly))
                    return;
                assemblies.Add(assembly);
                types = types.Concat(found.Where(t => !t.IsNested && !t.Name.Contains("`"))).ToArray();
            }
        }

        internal IEnumerable<Type> TypesIn(string ns) { return types.Where(t => t.Namespace == ns); }

        internal IEnumerable<string> Namespaces() { return types.Select(t => t.Namespace).Where(n => n != null).Distinct(); }

        /// <summary> A type by its full name, or by its name in one of the using namespaces </summary>
        internal Type FindType(string name, string[] usings)
        {
            Type[] all = types;
            return all.FirstOrDefault(t => t.FullName == name) ?? all.FirstOrDefault(t => t.Name == name && usings.Contains(t.Namespace));
        }
    }
}
