/*
 * Creates one resolver per connection string, caches it, and backs each resolver with its own
 * ContentNodeQueue. A null or empty connection string maps to a fixed key and a processor that
 * answers static image requests from export storage; any other request type gets a failure
 * response. A non-empty string uses the content navigator's Process with MaximumRenderers workers.
 * ContentNodeResolver only forwards requests into its queue, and it hands outside responses
 * straight to the tree service.
 */
namespace Garvovex.Printing.Sense
{
#region using

using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;

using ImageMagick;

using Color = System.Drawing.Color;
using ColorTranslator = System.Drawing.ColorTranslator;

using Garvovex.Printing.Sense.Connection;
using Garvovex.Printing.Sense.Core;
using Garvovex.Printing.Sense.Repository;
using Garvovex.Printing.Sense.Requests;

#endregion

public class ContentNodeResolverFactory : IContentNodeResolverFactory
{
private const string EmptyConnectionstringQueueKey = "EMPTY_CONNECTIONSTRING_QUEUE_KEY";

public const int DownloadTimeoutMsec = 20000;

/// <summary>
/// This is the processor count minus one, but at least one: 8 cores give 7 workers and 1 core gives
/// 1.
/// </summary>
public readonly int MaximumRenderers = Math.Max(Environment.ProcessorCount - 1, 1);

public readonly int MaximumRepositoryRenderers = Math.Max(Environment.ProcessorCount - 1, 1);

private readonly IContentNavigatorFactory _contentNavigatorFactory;

/// <summary>
/// The cache is keyed by the connection string or the placeholder key, and nothing in this class
/// removes entries.
/// </summary>
private readonly ConcurrentDictionary<string, IContentResolver> _cache = new ConcurrentDictionary<string, IContentResolver>();

private readonly object _lock = new object();

private readonly IExportStorage _storage;

private readonly Lazy<ITreeTransformationService> _treeTransformationService;

public ContentNodeResolverFactory(IContentNavigatorFactory contentNavigatorFactory, Lazy<ITreeTransformationService> treeTransformationService, IExportStorage storage)
{
_contentNavigatorFactory = contentNavigatorFactory;
_treeTransformationService = treeTransformationService;
_storage = storage;
}

public IContentResolver Get(string connectionString)
{
var cacheKey = connectionString;

if (string.IsNullOrEmpty(connectionString))
{
cacheKey = EmptyConnectionstringQueueKey;
}

IContentResolver contentNodeResolver;
// A cached resolver is returned without locking, and the lock is taken only on a miss.
if (_cache.TryGetValue(cacheKey, out contentNodeResolver))
{
return contentNodeResolver;
}

lock (_lock)
{
// The cache is checked again under the lock so that two threads missing together do not both build
// a queue and start its workers.
if (_cache.TryGetValue(cacheKey, out contentNodeResolver))
{
return contentNodeResolver;
}

if (string.IsNullOrEmpty(connectionString))
{
// The processor runs on the queue's workers and returns one response per request, in input order.
Func<IEnumerable<IContentRequest>, IEnumerable<IContentResponse>> processor = (requests) => {
var contentRequests = requests.ToList();
var result = new List<IContentResponse>();

foreach (var contentRequest in contentRequests)
{
var request = ((ContentRequest)contentRequest).ContentNodeRequest;

var staticImageContentNodeRequest = request as StaticImageContentNodeRequest;

IContentNodeResponse response;
ContentResponse contentResponse;

// A request that is not a static image request gets a failure response instead of an exception.
if (staticImageContentNodeRequest == null)
{
response = new FailureContentNodeResponse(request);
}
else
{
ExportResultMetadata exportResultMetadata;
Stream rawStream = null;

// For any other visualization type, or when storage returns null, rawStream stays null and the
// response carries an empty byte array.
switch (staticImageContentNodeRequest.GarvovexVizualizationType)
{
case GarvovexVizualizationType.Image:
rawStream = _storage.GetImage(
staticImageContentNodeRequest.RequestId,
staticImageContentNodeRequest.CallContext,
staticImageContentNodeRequest.Url,
staticImageContentNodeRequest.QUrl,
DownloadTimeoutMsec,
out exportResultMetadata);
break;

case GarvovexVizualizationType.Shape:
var svgStream = _storage.GetShape(
staticImageContentNodeRequest.RequestId,
staticImageContentNodeRequest.CallContext,
staticImageContentNodeRequest.Url,
staticImageContentNodeRequest.DataPath,
DownloadTimeoutMsec,
out exportResultMetadata);

rawStream = ConvertSvgToPng(svgStream, staticImageContentNodeRequest.ImageSettings);
break;
}

var imageBytes = new byte[0];
if (rawStream != null)
{
using (rawStream)
{
// ConvertSvgToPng leaves its stream positioned after the written PNG, so the stream is rewound
// before reading. Reading this way needs a seekable stream with a known Length.
rawStream.Seek(0, SeekOrigin.Begin);

imageBytes = new byte[rawStream.Length];

rawStream.Read(imageBytes, 0, imageBytes.Length);
}
}

response = new ImageContentNodeResponse(staticImageContentNodeRequest, imageBytes);
}

contentResponse = new ContentResponse(request, response);

result.Add(contentResponse);
}

return result;
};

// This queue gets MaximumRepositoryRenderers workers, and the placeholder key also serves as its
// name in error traces.
contentNodeResolver = new ContentNodeResolver(new ContentNodeQueue(_treeTransformationService.Value, processor, MaximumRepositoryRenderers, cacheKey));
}
else
{
var contentNavigator = _contentNavigatorFactory.Get(connectionString);

contentNodeResolver = new ContentNodeResolver(new ContentNodeQueue(_treeTransformationService.Value, contentNavigator.Process, MaximumRenderers, cacheKey));
}

if (_cache.TryAdd(cacheKey, contentNodeResolver))
{
return contentNodeResolver;
}

_cache.TryGetValue(cacheKey, out contentNodeResolver);
}

return contentNodeResolver;
}

private Stream ConvertSvgToPng(Stream svgStream, ImageSettings sets)
{
// Properties may be null, and recolouring happens only when a "color" entry is present.
var props = sets.Properties;
var pngStream = new MemoryStream();

using (var image = new MagickImage())
{
image.BackgroundColor = MagickColors.Transparent;
var settings = new MagickReadSettings
{
ColorSpace = ColorSpace.sRGB,
BackgroundColor = MagickColors.Transparent
};

image.Read(svgStream, settings);

string colorProp;
if (props != null && props.TryGetValue("color", out colorProp))
{
// A value starting with "#" is parsed as HTML hex, such as "#FF0000", and anything else is treated
// as a known colour name, such as "red". An unknown name yields an all-zero colour.
var col = colorProp.StartsWith("#") ? ColorTranslator.FromHtml(colorProp) : Color.FromName(colorProp);
// With 70% fuzz, pixels near black are replaced as well, not only pure black.
image.ColorFuzz = new Percentage(70);
image.Opaque(MagickColors.Black, MagickColor.FromRgba(col.R, col.G, col.B, col.A));
}

image.Format = MagickFormat.Png;
image.Write(pngStream);
}
return pngStream;
}
}

public class ContentNodeResolver : IContentResolver
{
private readonly ContentNodeQueue _offlineContentNodeQueue;

public ContentNodeResolver(ContentNodeQueue offlineContentNodeQueue)
{
_offlineContentNodeQueue = offlineContentNodeQueue;
}

public void Process(IContentRequest request)
{
// The request must implement IContentNodeRequest, or the cast throws InvalidCastException.
_offlineContentNodeQueue.Enqueue((IContentNodeRequest)request);
}

public void Process(IEnumerable<IContentRequest> requests)
{
foreach (var request in requests)
{
Process(request);
}
}

public void ProcessResponse(IContentResponse response)
{
_offlineContentNodeQueue.Respond((IContentNodeResponse)response);
}

public void Dispose()
{
// Disposing only stops the queue: intake closes and the workers are cancelled.
_offlineContentNodeQueue.Stop();
}

~ContentNodeResolver()
{
_offlineContentNodeQueue.Stop();
}
}
}
