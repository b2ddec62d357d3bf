/*
 * Autofac module that wires how a connection string becomes a content navigator. The navigator
 * name read from the string selects a named ConnectionString factory. The resulting object is
 * passed, by its runtime type, to a navigator registered under the same name or else to the
 * default navigator. It also registers one shared FontHelper and composers keyed by document node
 * type.
 */
using System;
using Autofac;
using Autofac.Core;
using Garvovex.Printing.Sense.Core.Producer;
using Garvovex.Printing.Sense.Core.Trees.Content;
using Garvovex.Printing.Sense.Core.Trees.Content.Pdf;
using Garvovex.Printing.Sense.Core.Trees.Content.Powerpoint;
using Garvovex.Printing.Sense.Core.Util;

namespace Garvovex.Printing.Sense.Core
{
	public class Module : Autofac.Module
	{
		protected override void Load(ContainerBuilder builder)
		{
			builder.Register<Func<String, ConnectionString>>(c =>
			{
				// The context given to a registration delegate cannot be kept for later, so a
				// resolved IComponentContext is what the returned closure uses.
				var cc = c.Resolve<IComponentContext>();
				return connectionString =>
				{
					var navigator = ConnectionString.GetNavigator(connectionString);
					var factory = cc.ResolveNamed<Func<String, ConnectionString>>(navigator);
					return factory.Invoke(connectionString);
				};
			}).InstancePerLifetimeScope();

			builder.Register<Func<String, IContentNavigator>>((c, p) =>
			{
				var cc = c.Resolve<IComponentContext>();
				var connectionStringFactory = c.Resolve<Func<String, ConnectionString>>();
				return connectionString =>
				{
					var connectionStringObj = connectionStringFactory.Invoke(connectionString);
					// Named lookup comes first; if no navigator is registered under that name, the
					// unnamed IContentNavigator registration is used.
					return cc.ResolveOptionalNamed<IContentNavigator>(connectionStringObj.Navigator, new TypedParameter(connectionStringObj.GetType(), connectionStringObj))
						?? cc.Resolve<IContentNavigator>(new TypedParameter(connectionStringObj.GetType(), connectionStringObj));
				};
			}).InstancePerLifetimeScope();

			builder.Register<IContentNavigatorFactory>(c =>
			{
				var factory = c.Resolve<Func<String, IContentNavigator>>();
				return connectionString => factory.Invoke(connectionString);
			}).InstancePerLifetimeScope();

			builder.RegisterType<FontHelper>().SingleInstance();

			// Keyed by node type, so a composer is looked up with the Type of the document node.
			builder.RegisterType<ImageComposer>().Keyed<IComposer>(typeof(ImageDocumentNode));
			builder.RegisterType<PdfComposer>().Keyed<IComposer>(typeof(PdfDocumentNode));
			builder.RegisterType<PptComposer>().Keyed<IComposer>(typeof(PowerpointDocumentNode));
		}
	}
}
