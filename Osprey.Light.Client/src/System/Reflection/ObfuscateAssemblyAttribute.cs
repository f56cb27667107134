using System;
using System.CodeDom.Compiler;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Markup;

[assembly: ObfuscateAssembly(false)]

namespace System.Reflection {
/// <summary>
///     Indicates whether members of the assembly should be obfuscated as if they
///     were all private.
/// </summary>
[AttributeUsage(AttributeTargets.Assembly, Inherited = false, AllowMultiple = false)]
[ComVisibleAttribute(true)]
sealed class ObfuscateAssemblyAttribute : Attribute {
	/// <summary>
	/// Set only in the constructor, since the property has no setter.
	/// </summary>
	bool m_assemblyIsPrivate;
	bool m_stripAfterObfuscation;

	/// <summary>
	/// Initializes a new instance of the <see cref="T:System.Reflection.ObfuscateAssemblyAttribute"/> class.
	/// </summary>
	/// <param name="assemblyIsPrivate"><strong>true</strong> if all members in the assembly should be obfuscated,
	/// otherwise <strong>false</strong>.</param>
	public ObfuscateAssemblyAttribute(bool assemblyIsPrivate) {
		m_assemblyIsPrivate = assemblyIsPrivate;
		m_stripAfterObfuscation = true;
	}

	/// <summary>
	///     Gets a value that indicates whether all members in the assembly should be
	///     obfuscated.
	/// </summary>
	/// <returns><strong>true</strong> if all members in the assembly should be obfuscated,
	/// otherwise <strong>false</strong>.</returns>
	public bool AssemblyIsPrivate {
		get {
			return this.m_assemblyIsPrivate;
		}
	}

	/// <summary>
	///     Gets or sets a Boolean value indicating whether to remove the <see cref="T:System.Reflection.ObfuscateAssemblyAttribute" /> attribute after
	///     processing by an obfuscation tool.
	/// </summary>
	/// <returns>true to remove the <see cref="T:System.Reflection.ObfuscateAssemblyAttribute" /> attribute after obfuscation, otherwise false. Default is true.</returns>
	public bool StripAfterObfuscation {
		get {
			return this.m_stripAfterObfuscation;
		}
		// Only a named argument on the attribute usage can change the true default set in the
		// constructor.
		set {
			this.m_stripAfterObfuscation = value;
		}
	}
}
}
