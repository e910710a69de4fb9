// Stand-in for the PowerBuilder .NET runtime: the attributes that the converted code carries
// (group, function, event, event token, variable, field initial values) and their enumerations.
using System;

namespace Sybase.PowerBuilder
{
	public enum PBGroupType { Application = 0, Window = 1, Function = 2, Function_Object = 2, tg_function = 2, UserObject = 3, Menu = 4, Structure = 5 }
	public enum PBModifier { None = 0 }
	public enum PBFunctionType { Public = 0, pbft_public = 0, Function = 0, Private = 1, Protected = 2 }
	public enum VariableTypeKind { Global, Shared, Instance }

	// Numbering fixed by the code: a window message number is the token + 945 (pm_open 81 -> 1026,
	// pm_close 82, pm_icon_event 80 <- 1025, pm_assurabilite 92, pm_facturation 93, Mailbox 94,
	// pbm_custom01 95, pm_statut_doc 96, UserEvent_1 107, User + 0x6c = 108 pm_medicoadm).
	public enum PBEventTokens
	{
		User = 0,
		Mailbox = 94,
		pbm_custom01 = 95,
		UserEvent_1 = 107,
		Application = 1000,
		Open,
		Close,
		Declaration,
		AncestorReturnValue,
		Clicked,
		clicked = Clicked,
		PBM_CLICKED = Clicked,
		pbm_bnclicked = Clicked,
	}

	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	public class PBGroupAttribute : Attribute
	{
		public readonly string Name, Library, Parent;
		public readonly PBGroupType Type;
		public PBGroupAttribute(string name, PBGroupType type, string library, string parent) { Name = name; Type = type; Library = library; Parent = parent; }
	}

	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	public class PBFunctionAttribute : Attribute
	{
		public readonly string Name;
		public readonly string[] ArgTypes;
		public PBFunctionAttribute(string name, string[] argTypes, PBModifier modifier, PBFunctionType type) { Name = name; ArgTypes = argTypes; }
	}

	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	public class PBEventAttribute : Attribute
	{
		public readonly string Name;
		public PBEventAttribute(string name) { Name = name; }
		public PBEventAttribute(string name, bool external) { Name = name; }
	}

	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	public class PBEventTokenAttribute : Attribute
	{
		public readonly PBEventTokens Token;
		public PBEventTokenAttribute(PBEventTokens token) { Token = token; }
	}

	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	public class PBVariableAttribute : Attribute
	{
		public readonly string Name;
		public PBVariableAttribute(VariableTypeKind kind, string name, string a, string owner, string b, string c, PBModifier modifier, string d) { Name = name; }
	}

	// Initial property values of a window or control: name, value, PB type, repeated.
	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	public class PBFieldInfoCollectionAttribute : Attribute
	{
		public readonly object[] Fields;
		public PBFieldInfoCollectionAttribute(params object[] fields) { Fields = fields; }
	}
}
