/*
 * Declares two attribute classes in the System.Reflection namespace, internal to this assembly
 * because they carry no access modifier, so code in this assembly can apply attributes by these
 * names. They only hold settings and act on nothing themselves. The first may be applied many
 * times to most kinds of targets, the second only once and only to an assembly.
 */
namespace System.Reflection
{
	using System;
	using System.Runtime.InteropServices;

    [AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event | AttributeTargets.Interface | AttributeTargets.Parameter | AttributeTargets.Delegate, AllowMultiple=true, Inherited=false), ComVisible(true)]
    sealed class ObfuscationAttribute : Attribute
    {
		bool m_applyToMembers;
		bool m_exclude;
		string m_feature;
		bool m_stripAfterObfuscation;

		// Constructors
		public ObfuscationAttribute()
		{
			// Defaults are apply to members, exclude, feature "all" and strip the attribute
			// afterwards; each can be changed through its property setter.
			m_applyToMembers = true;
			m_exclude = true;
			m_feature = "all";
			m_stripAfterObfuscation = true;
		}
	
		// Properties
		public bool ApplyToMembers
		{
			get { return m_applyToMembers; }
			set { m_applyToMembers = value; }
		}

		public bool Exclude
		{
			get { return m_exclude; }
			set { m_exclude = value; }
		}

		public string Feature
		{
			get { return m_feature; }
			set { m_feature = value; }
		}

		public bool StripAfterObfuscation
		{
			get { return m_stripAfterObfuscation; }
			set { m_stripAfterObfuscation = value; }
		}
	}

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple=false, Inherited=false), ComVisible(true)]
	sealed class ObfuscateAssemblyAttribute : Attribute
	{
		private bool m_assemblyIsPrivate;
		private bool m_stripAfterObfuscation;

		// Constructor
		public ObfuscateAssemblyAttribute(bool assemblyIsPrivate)
		{
			// The assembly flag is fixed at construction and read-only; only the strip setting can
			// change later.
			m_assemblyIsPrivate = assemblyIsPrivate;
			m_stripAfterObfuscation = true;
		}

		// Properties
		public bool AssemblyIsPrivate
		{
			get { return m_assemblyIsPrivate; }
		}

		public bool StripAfterObfuscation
		{
			get { return m_stripAfterObfuscation; }
			set { m_stripAfterObfuscation = value; }
		}
	}
}
