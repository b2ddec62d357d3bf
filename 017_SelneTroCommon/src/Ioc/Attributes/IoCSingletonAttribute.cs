using System;

namespace SelneTro.Common.Ioc.Attributes
{
	/// <summary>
	/// Marks a class resolved as one shared instance.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
	public sealed class IoCSingletonAttribute : Attribute // The object will be a singleton
	{ }
}
