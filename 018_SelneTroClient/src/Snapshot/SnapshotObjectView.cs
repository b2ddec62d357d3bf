using System;
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client.Snapshot
{
	/// <summary>
	/// Layout side of SnapshotObjectViewDef. Keys match the definition's, but values arrive
	/// resolved and typed.
	/// </summary>
	[Obsolete("Storytelling related classes will be removed from this SDK in future releases. Use GenericObject and AbstractStructure to interact with this client functionality.")]
	[LayoutFor("SelneTro.Client.Snapshot.SnapshotObjectViewDef")]
	public class SnapshotObjectView : JsonObject, ISnapshotObjectView
	{
    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="SnapshotObjectView" /> class.
    /// Do not use this constructor for a generic definition. Use the <see cref="AbstractStructure" /> constructor instead to create a initialized generic instance.
    /// </summary>
    public SnapshotObjectView()
    {
			// Seeded so SnapshotData is non-null before any layout is read.
			Set("snapshotData", new SnapshotData());
    }

    #endregion

    #region Properties

		/// <summary>
		/// <para>
		/// Specifies the title of the bookmark.
		/// </para>
		/// </summary>
		[JsonProperty("libraryTitle")]
		public string LibraryTitle
		{
			get
			{
				return Get<string>("libraryTitle");
            }
			set
			{
				Set("libraryTitle", value);
			}
		}
		
		/// <summary>
		/// <para>
		/// Specifies the description of the bookmark.
		/// </para>
		/// </summary>
		[JsonProperty("description")]
		public string Description
		{
			get
			{
				return Get<string>("description");
            }
			set
			{
				Set("description", value);
			}
		}
		
		/// <summary>
		/// <para>
		/// Specifies the title of the snapshot.
		/// </para>
		/// </summary>
		[JsonProperty("title")]
		public string Title
		{
			get
			{
				return Get<string>("title");
            }
			set
			{
				Set("title", value);
			}
		}
		
		/// <summary>
		/// <para>
		/// Specifies the id of the object from which the snapshot is created.
		/// </para>
		/// </summary>
		[JsonProperty("sourceObjectId")]
		public string SourceObjectId
		{
			get
			{
				return Get<string>("sourceObjectId");
            }
			set
			{
				Set("sourceObjectId", value);
			}
		}
		
		/// <summary>
		/// <para>
		/// Specifies the visualization type of the snapshot. Can be any GarvovexView object type, including <b>garvovex-classic-container</b>.
		/// </para>
		/// </summary>
		[JsonProperty("visualizationType")]
		public string VisualizationType
		{
			get
			{
				return Get<string>("visualizationType");
            }
			set
			{
				Set("visualizationType", value);
			}
		}
		
		/// <summary>
		/// <para>
		/// Specifies the creation date and time of the snapshot as a JavaScript timestamp.
		/// </para>
		/// </summary>
		[JsonProperty("timestamp")]
		public float Timestamp
		{
			// The definition sends the path "/timestamp" as a string; the resolved value is read
			// here as a float.
			get
			{
				return Get<float>("timestamp");
            }
			set
			{
				Set("timestamp", value);
			}
		}
		
		/// <summary>
		/// <para>
		/// Specifies the object properties of the GarvovexView object taken as a snapshot.
		/// </para>
		/// </summary>
		[JsonProperty("snapshotData")]
		public SnapshotData SnapshotData
		{
			// An object here, whereas the definition holds the path string under the same key.
			get
			{
				return Get<SnapshotData>("snapshotData");
            }
			set
			{
				Set("snapshotData", value);
			}
		}
		
		/// <summary>
		/// <para>
		/// Specifies whether the snapshot was made from an object that is a clone.
		/// </para>
		/// </summary>
		[JsonProperty("isClone")]
		public bool IsClone
		{
			// Resolved from the "/isClone" path as a bool, not the string used in the definition.
			get
			{
				return Get<bool>("isClone");
            }
			set
			{
				Set("isClone", value);
			}
		}
		
		#endregion
	}
}
