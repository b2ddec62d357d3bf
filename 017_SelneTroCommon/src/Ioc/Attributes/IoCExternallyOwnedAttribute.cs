using System;

namespace SelneTro.Common.Ioc.Attributes
{
	/// <summary>
	/// Marks a class whose instances Autofac must not dispose when their scope ends.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
	public sealed class IoCExternallyOwnedAttribute : Attribute // This object's scope is "externally owned", meaning that Autofac does not dispose it automatically
	{ }
}
