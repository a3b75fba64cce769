using System;
using System.Reflection;

namespace Sky.Script.CLR
{
	internal class AppDomainTypeProxy
	{
		internal static Module module;

		static AppDomainTypeProxy()
		{
			module = typeof(AppDomainTypeProxy).Assembly.ManifestModule;
		}

		public AppDomainTypeProxy()
		{
		}

		/// <summary>
		/// Builds a TypeDef token (table 0x02) from typemdt, then binds each field to the MethodDef
		/// (table 0x06) that shares its row.
		/// </summary>
		internal static void ResolveDelegates(int typemdt)
		{
			Type type = module.ResolveType(33554432 + typemdt);
			FieldInfo[] fields = type.GetFields();
			foreach (FieldInfo fieldInfo in fields)
			{
				MethodInfo method = (MethodInfo)module.ResolveMethod(fieldInfo.MetadataToken + 100663296);
				// A null target means every field must be static and every method must match the
				// delegate type.
				fieldInfo.SetValue(null, (object)Delegate.CreateDelegate(type, method));
			}
		}
	}
}
