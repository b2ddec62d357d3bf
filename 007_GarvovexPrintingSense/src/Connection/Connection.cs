/*
 * Wraps one engine session on one app and hands out cached wrappers for its fields, bookmarks,
 * generic objects, sheets, snapshots and stories. The constructor finds the app by name at the
 * connection string's location and opens a session on it. Each Get method strips an optional
 * two-character type prefix and looks the id up in its own concurrent cache. On a miss, it builds
 * the wrapper from the app. Selection-changing calls go through PerformSelection, which aborts any
 * modal state on the app before running the given code.
 */
using System;
using System.Collections.Concurrent;
using System.Data;
using System.IO;
using System.Linq;
using Garvovex.Engine;
using Garvovex.Engine.Communication;
using Garvovex.Engine.Extensions;
using Garvovex.Printing.Sense.Core;
using Garvovex.Printing.Sense.Core.Util;
using SelneTro.Client;

namespace Garvovex.Printing.Sense.Connection
{
    class Connection
    {
        static Connection()
        {
            LibsManager.Initialize();
        }

        readonly ConnectionString _cs;
        readonly ILocation _location;
        readonly IAppIdentifier _appId;
        readonly ISession _session;
        private readonly IApp _app;

        /// <summary>
        /// There is one cache per object kind, keyed by the id after its prefix is trimmed. A null
        /// built for a missing id is stored too, so later lookups of that id return null without
        /// asking the app again.
        /// </summary>
        private readonly ConcurrentDictionary<string, Field> _fields = new ConcurrentDictionary<string, Field>();
        private readonly ConcurrentDictionary<string, Bookmark> _bookmarks = new ConcurrentDictionary<string, Bookmark>();
        private readonly ConcurrentDictionary<string, GenericObject> _objects = new ConcurrentDictionary<string, GenericObject>();
        private readonly ConcurrentDictionary<string, Sheet> _sheets = new ConcurrentDictionary<string, Sheet>();
        private readonly ConcurrentDictionary<string, Snapshot> _snapshots = new ConcurrentDictionary<string, Snapshot>();
        private readonly ConcurrentDictionary<string, Story> _stories = new ConcurrentDictionary<string, Story>();

        public Connection(OnlineConnectionString cs)
        {
            _cs = cs;
            _location = cs.GetNewLocation();
            var appName = cs.App;
            // The app name is accepted with or without the .qvf extension, ignoring case. "Sales"
            // gives appFileName "Sales.qvf" and the candidates {"Sales", "Sales.qvf"}. "Sales.QVF"
            // is kept as is and gives {"Sales", "Sales.QVF"}.
            var appFileName = Path.GetExtension(appName).Equals(".qvf", StringComparison.OrdinalIgnoreCase) ? appName : $"{appName}.qvf";
            var appNames = new[] { Path.GetFileNameWithoutExtension(appFileName), appFileName };
            // The first app identifier at the location whose AppName equals either candidate,
            // ignoring case, is used; if nothing matches, _appId stays null.
            _appId = _location.GetAppIdentifiers().FirstOrDefault(appId => appNames.Any(an => an.Equals(appId.AppName, StringComparison.OrdinalIgnoreCase)));
            // Debug connections open a session of the default type, all others a random one.
            _session = cs.Debug ? Session.WithApp(_appId, SessionType.Default) : Session.WithApp(_appId, SessionType.Random);
            _app = _location.App(_appId, _session, false);
        }

        public ConnectionString OfflineConnectionString => _cs;

        public IGarvovexConnection GarvovexConnection => _app.Session;

        public Uri GetServerHttpUri()
        {
            var serverUri = GarvovexConnection.ServerUri;
            var isHttps = serverUri.Scheme == "wss";
            return new Uri($"http{(isHttps ? "s" : "")}://{serverUri.Host}{(isHttps ? "" : ":" + serverUri.Port)}");
        }

        /// <summary>
        /// The prefix is compared case-insensitively and cut off only when it starts the id. With
        /// prefix "F\" the id "f\Region" gives "Region", while "Region" and null or empty input
        /// come back unchanged.
        /// </summary>
        static string TrimPrefix(string objectId, string prefix)
        {
            if (string.IsNullOrEmpty(prefix) || string.IsNullOrEmpty(objectId) || !objectId.ToUpper().StartsWith(prefix.ToUpper()))
                return objectId;
            return objectId.Substring(prefix.Length);
        }

        /// <summary>
        /// On a cache hit the stored value is returned without calling the factory. Otherwise
        /// GetOrAdd stores the first value built for the id. Under concurrent misses the factory
        /// may run more than once, but only one result is kept.
        /// </summary>
        static T GetEntity<T>(ConcurrentDictionary<string, T> entities, string entityId, string prefix, Func<string, T> getEntity)
        {
            var id = TrimPrefix(entityId, prefix);
            if (entities.TryGetValue(id, out var o))
                return o;
            return entities.GetOrAdd(id, getEntity);
        }

        public Field GetField(string fieldId)
        {
            // A field wrapper needs both the engine field and the app field; if either is missing,
            // the result is null, and that null is cached.
            return GetEntity(_fields, fieldId, "F\\",
                             id =>
                             {
                                 var field = _app.GetField(id);
                                 if (field == null) return null;
                                 var appField = _app.GetAppField(id);
                                 if (appField == null) return null;
                                 return new Field(this, appField, field);
                             });
        }

        public void ClearAllSelections()
        {
            PerformSelection(() =>
            {
                _app.ClearAll(false);
            });
        }

        /// <summary>
        /// Every selection change passes through here, so the app's modal state is aborted with
        /// AbortModal(false) before the code runs, and the code's result is returned.
        /// </summary>
        public T PerformSelection<T>(Func<T> code)
        {
            _app.AbortModal(false);

            return code();
        }

        public void PerformSelection(Action code)
        {
            PerformSelection<object>(() =>
            {
                code();
                return null;
            });
        }

        /// <summary>
        /// This throws if the app already has a bookmark with this id. Otherwise it evicts any
        /// cached entry, which may be a cached null from an earlier miss, so the next GetBookmark
        /// asks the app again. The bookmark is then created with a placeholder title and a UTC
        /// round-trip ("O") creation date.
        /// </summary>
        public void CreateBookmark(string bookmarkId)
        {
            var bookmark = _app.GetBookmark(bookmarkId);
            if (bookmark != null)
                throw new DuplicateNameException($"Duplicate bookmarkId: {bookmarkId}");

            Bookmark o;
            _bookmarks.TryRemove(bookmarkId, out o);

            _app.CreateBookmark(bookmarkId, new BookmarkProperties { MetaDef = new MetaAttributesDef { Title = "{ to be deleted }" }, CreationDate = DateTime.UtcNow.ToString("O") });
        }

        /// <summary>
        /// The cache entry is evicted before the app removes the bookmark, so later lookups do not
        /// return the stale wrapper.
        /// </summary>
        public void DeleteBookmark(string bookmarkId)
        {
            Bookmark o;
            _bookmarks.TryRemove(bookmarkId, out o);

            _app.RemoveBookmark(bookmarkId);
        }

        public void ApplyBookmark(string bookmarkId)
        {
            PerformSelection(() => _app.ApplyBookmark(bookmarkId));
        }

        public Bookmark GetBookmark(string bookmarkId)
        {
            return GetEntity(_bookmarks, bookmarkId, "B\\",
                             id =>
                             {
                                 var bookmark = _app.GetBookmark(id);
                                 if (bookmark == null) return null;
                                 return new Bookmark(this, bookmark);
                             });
        }

        public GenericObject GetGenericObject(string objectId)
        {
            return GetEntity(_objects, objectId, "O\\",
                             id =>
                             {
                                 var go = _app.GetGenericObject(id);
                                 // Sheets are rejected here so that they are handed out only
                                 // through GetSheet, as Sheet wrappers.
                                 if (go == null || go is ISheet) return null;
                                 return new GenericObject(this, go);
                             });
        }

        public Sheet GetSheet(string sheetId)
        {
            return GetEntity(_sheets, sheetId, "S\\",
                             id =>
                             {
                                 var sheet = _app.GetSheet(id);
                                 if (sheet == null) return null;
                                 return new Sheet(this, sheet);
                             });
        }

        public Snapshot GetSnapshot(string snapshotId)
        {
            return GetEntity(_snapshots, snapshotId, "I\\",
                             id =>
                             {
                                 var snapshot = _app.GetSnapshot(id);
                                 if (snapshot == null) return null;
                                 return new Snapshot(this, snapshot);
                             });
        }

        public Story GetStory(string storyId)
        {
            return GetEntity(_stories, storyId, "S\\",
                             id =>
                             {
                                 var story = _app.GetStory(id);
                                 if (story == null) return null;
                                 return new Story(this, story);
                             });
        }

        public BaseObject GetObject(string objectId)
        {
            if (string.IsNullOrEmpty(objectId)) return null;
            // A prefixed id is dispatched by its first two characters, ignoring case, and returns
            // whatever that single lookup gives, even null. Ids of two characters or fewer, and
            // ids with an unknown prefix, fall through to the search below.
            if (objectId.Length > 2)
                switch (objectId.Substring(0, 2).ToUpper())
                {
                    case "O\\":
                        return GetGenericObject(objectId);
                    case "F\\":
                        return GetField(objectId);
                    case "B\\":
                        return GetBookmark(objectId);
                    case "S\\":
                        return GetSheet(objectId);
                    case "I\\":
                        return GetSnapshot(objectId);
                }
            // Unprefixed ids are tried as a generic object, then a field, a snapshot, a sheet and
            // a bookmark, and the first non-null result wins. Each attempt also caches its own
            // result, null included, under its kind.
            BaseObject obj = GetGenericObject(objectId);
            if (obj == null)
            {
                obj = GetField(objectId);
                if (obj == null)
                {
                    obj = GetSnapshot(objectId);
                    if (obj == null)
                    {
                        obj = GetSheet(objectId);
                        if (obj == null)
                            obj = GetBookmark(objectId);
                    }
                }
            }
            return obj;
        }
    }
}
