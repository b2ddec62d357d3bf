using System;

namespace SelneTro.Common.Ioc.Attributes
{
	/// <summary>
	/// Marks a class with one instance per Autofac lifetime scope.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
	public sealed class IoCInstancePerLifetimeAttribute : Attribute // This object's scope is to a local Autofac life scope, e.g. for a single web server request.
	{ }
}
