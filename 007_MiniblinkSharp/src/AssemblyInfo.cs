using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security.Permissions;

// 有关程序集的一般信息由以下
// 控制。更改这些特性即可修改
// 与程序集关联的信息。
[assembly: AssemblyTitle("MiniblinkSharp.MiniBlinkAPI.MiniBlink")]

// 将 ComVisible 设置为 false 使此程序集中的类型
// 对 COM 组件不可见。如果需要从 COM 访问此程序集中的类型
// 则请将此类型的 ComVisible 属性设置为 true。
[assembly: ComVisible(false)]

// 下列 GUID 用于向 typelib 表示此程序集公开（如果
// 此项目向 COM 公开）
[assembly: Guid("278034c6-f1ff-467f-8664-3046c9f97754")]

// 程序集的版本信息由下面四个值组成: 
// 主版本
// 次版本 
// 内部版本号
// 修订号
//
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]
