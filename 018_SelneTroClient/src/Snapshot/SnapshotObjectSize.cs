using System;
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client.Snapshot
{
	/// <summary>
	/// Layout side of SnapshotObjectSizeDef, with the same "w" and "h" keys.
	/// </summary>
	[Obsolete("Snapshot related classes will be removed from this SDK in future releases. Use GenericBookmark and AbstractStructure to interact with this client functionality.")]
	[LayoutFor("SelneTro.Client.Snapshot.SnapshotObjectSizeDef")]
	public class SnapshotObjectSize : AbstractStructure, ISnapshotObjectSize
	{
    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="SnapshotObjectSize" /> class.
    /// Do not use this constructor for a generic definition. Use the <see cref="AbstractStructure" /> constructor instead to create a initialized generic instance.
    /// </summary>
    public SnapshotObjectSize()
    {
    }

    #endregion

    #region Properties

		/// <summary>
		/// No defaults are set, so each value is absent until the layout supplies it.
		/// </summary>
		[JsonProperty("w")]
		public float W
		{
			get
			{
				return Get<float>("w");
            }
			set
			{
				Set("w", value);
			}
		}
		
		[JsonProperty("h")]
		public float H
		{
			get
			{
				return Get<float>("h");
            }
			set
			{
				Set("h", value);
			}
		}
		
		#endregion
	}
}
