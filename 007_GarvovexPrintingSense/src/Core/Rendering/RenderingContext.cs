using System;
using System.Collections.Generic;
using System.IO;

namespace Garvovex.Printing.Sense.Core.Rendering
{
	/// <summary>
	/// Describes the type and state of output of the performed rendering action.
	/// </summary>
	public class RenderingContext : MarshalByRefObject
	{
		/// <summary>
		/// Quality defaults to 100, the top of its 0 to 100 range.
		/// </summary>
		public RenderingContext()
		{
			this.Quality = 100;
		}

		/// <summary>
		/// Rendering output image type.
		/// </summary>
		public ImageType Type { get; set; }

		/// <summary>
		/// Url for rendering content.
		/// </summary>
		public string Url { get; set; }

		/// <summary>
		/// Full file path for stored result.
		/// </summary>
		public string Filename { get; set; }

		/// <summary>
		/// Size in bytes of output.
		/// </summary>
		public long Filesize
		{
			// Reads the file on every call. A missing file returns 0. A null Filename throws from
			// the FileInfo constructor.
			get
			{
				FileInfo info = new FileInfo(this.Filename);
				if (!info.Exists) return 0;
				return info.Length;
			}
		}

		/// <summary>
		/// Width of rendered output in pixels.
		/// </summary>
		public int Width { get; set; }
		/// <summary>
		/// Height of rendered output in pixels.
		/// </summary>
		public int Height { get; set; }

		/// <summary>
		/// Dots per inch of resulting output.
		/// </summary>
		public int? DPI { get; set; }

		/// <summary>
		/// Image manipulation quality (0-100).
		/// </summary>
		public byte Quality { get; set; }

		/// <summary>
		/// The timestamp of when the rendering was started.
		/// </summary>
		public DateTime Started { get; set; }

		/// <summary>
		/// The timestamp of when the rendering was completed.
		/// </summary>
		public DateTime? Completed { get; set; }

		/// <summary>
		/// Additional headers for HTTP rendering requests. Does nothing for direct file manipulation.
		/// </summary>
		public readonly Dictionary<string,string> CustomHeaders = new Dictionary<string, string>();

		/// <summary>
		/// Input queue times for rendering action.
		/// </summary>
		public TimeSpan QueueTime { get; set; }

		/// <summary>
		/// Execution time for rendering action.
		/// </summary>
		public TimeSpan ExecutionTime { get; set; }

		/// <summary>
		/// The timeout in milliseconds.
		/// </summary>
		public int? Timeout { get; set; }

		/// <summary>
		/// Whether to wait indefinitely for callback ping.
		/// </summary>
		public bool WaitForCallback { get; set; }
	}
}
