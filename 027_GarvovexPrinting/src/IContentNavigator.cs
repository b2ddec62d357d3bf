/*
 * Contract for a content source that exposes startup and reload timestamps for documents and
 * metadata, answers filter requests, processes batches of content requests, and can be closed.
 */
using System;
using System.Collections.Generic;
using Garvovex.Printing.Filters;

namespace Garvovex.Printing
{
	public interface IContentNavigator
	{
		DateTime StartupTimestamp { get; }
		DateTime OpenDocumentReloadTimestamp();
		DateTime LastDocumentReloadTimestamp();
		DateTime OpenMetadataReloadTimestamp();
		DateTime LastMetadataReloadTimestamp();
		IFilterResponse Filter(IFilterRequest request);
		IEnumerable<IContentResponse> Process(IEnumerable<IContentRequest> requests);
		void Close();
    }
}
