/*
 * Looks up string and stream resources by name, asking an optional derived retriever first and
 * falling back to a base retriever when the derived one returns null or throws
 * MissingManifestResourceException. All three public getters go through GetResource, which handles
 * null names and trimming '#', and then GetBaseResource, which turns a missing base manifest into
 * a logged null. Binary resources are read as a stream and turned into text by the injected stream
 * helper.
 */
using System;
using System.IO;
using System.Resources;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.App.Common
{
    public abstract class ResourceHandler : IResourceHandler
    {
        protected IResourceRetriever BaseResourceRetriever;
        private readonly IStreamHelper _streamHelper;
        protected IResourceRetriever DerivedResourceRetriever;
        protected IBootstrapperApp BootstrapperApp;

        protected ResourceHandler(IBootstrapperApp bootstrapperApp, IResourceRetriever baseResourceRetriever,
            IStreamHelper binaryFileHelper, IResourceRetriever derivedResourceRetriever = null)
        {
            BootstrapperApp = bootstrapperApp;
            BaseResourceRetriever = baseResourceRetriever;
            _streamHelper = binaryFileHelper;
            DerivedResourceRetriever = derivedResourceRetriever;
        }

        public string GetStringResource(string resource)
        {
            // A null or empty lookup becomes string.Empty, so this method never returns null, even
            // for a null name.
            var content = GetResource(resource, r => DerivedResourceRetriever.GetString(r),
                r => GetBaseResource(r, () => BaseResourceRetriever.GetString(r)));

            return string.IsNullOrEmpty(content) ? string.Empty : content;
        }

        public Stream GetStreamResource(string resource)
        {
            return GetResource(resource, r => DerivedResourceRetriever.GetStream(r),
                r => GetBaseResource(r, () => BaseResourceRetriever.GetStream(r)));
        }

        public string GetBinaryResourceText(string resource, string dataFormat)
        {
            // The stream is disposed after conversion. A null stream is allowed by using, so a
            // missing resource reaches the logging branch below.
            using (var stream = GetResource(resource, r => DerivedResourceRetriever.GetStream(r),
                       r => GetBaseResource(r, () => BaseResourceRetriever.GetStream(r))))
            {
                if (stream != null)
                {
                    return _streamHelper.GetTextFromBinaryFileStream(stream, dataFormat);
                }

                BootstrapperApp.Logger.AppendToLog("Failed to extract text from resource with name " + resource + ".");

                return string.Empty;
            }
        }

        private string TrimBrackets(string input)
        {
            // Test if resource strings are encapsulated in #-signs, and remove if they are
            if (input.StartsWith("#") && input.EndsWith("#"))
            {
                // Trim strips every leading and trailing '#', not just one pair: "##Title#"
                // becomes "Title", and "#" alone becomes an empty string.
                input = input.Trim('#');
            }

            return input;
        }

        private T GetResource<T>(string resource, Func<string, T> getDerivedResource, Func<string, T> getBaseResource)
            where T : class
        {
            if (resource == null)
            {
                return null;
            }

            try
            {
                // Trimming happens here only when a derived retriever exists, and the reassigned
                // name is what the catch below hands to the base lookup.
                if (DerivedResourceRetriever != null)
                {
                    // Trim brackets
                    resource = TrimBrackets(resource);

                    // Try to get derived resource first
                    // If not found, fetch the base resource
                    return getDerivedResource(resource) ??
                           getBaseResource(resource);
                }

                return getBaseResource(resource);
            }
            catch (MissingManifestResourceException)
            {
                // Fetch base resource if derived resource manifest was not found
                return getBaseResource(resource);
            }
        }

        private T GetBaseResource<T>(string resource, Func<T> action) where T : class
        {
            try
            {
                // The action closes over the caller's name, so this trimmed value only shapes the
                // log message; an empty name after trimming, as from "#", is not logged.
                resource = TrimBrackets(resource);

                return action();
            }
            catch (MissingManifestResourceException)
            {
                if (!resource.Equals(""))
                {
                    BootstrapperApp.Logger.AppendToLog("Failed to extract resource with name " + resource + ".");
                }

                return null;
            }
        }
    }
}
