using System.Collections.Generic;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
	/// <summary>
	/// The members of <see cref="NxFeatureConfiguration"/>.
	/// </summary>
	[ValueClass]
	public interface INxFeatureConfiguration
	{
		/// <summary>
		/// Each flag is a separate bool under its own engine name, and none depends on another
		/// here.
		/// </summary>
		[JsonProperty("qIsDesktop")]
		bool IsDesktop { get; set; }

		[JsonProperty("qAutoSave")]
		bool AutoSave { get; set; }

		[JsonProperty("qPublishing")]
		bool Publishing { get; set; }

		[JsonProperty("qQuickDataLoad")]
		bool QuickDataLoad { get; set; }

		[JsonProperty("qUploadToCloud")]
		bool UploadToCloud { get; set; }

		[JsonProperty("qSSOEnabled")]
		bool SSOEnabled { get; set; }

		[JsonProperty("qColorByDisable")]
		bool ColorByDisable { get; set; }
	}
}
