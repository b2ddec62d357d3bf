using System;

namespace Garvovex.Engine
{
	/// <summary>
	/// Used for wrapping Blob in a valueobject.
	/// </summary>
	[ValueClass]
	public class Blob : IBlob
	{
		/// <summary>
		/// Gets or sets the blob value as a string.
		/// </summary>
		public string Value { get; set; }

		/// <summary>
		/// Gets or sets the blob value as a byte array.
		/// <para>Setting the value will convert the byte array to a string value using <see cref="Convert.ToBase64String(byte[])"/>.</para>
		/// </summary>
		public byte[] Bytes
		{
			// Each read decodes Value again and returns a new array, so changing that array does
			// not change the blob. A Value that is not Base64 throws FormatException here.
			get { return Convert.FromBase64String(Value); }
			// Setting the bytes replaces Value with their Base64 text; a null array throws.
			set { Value = Convert.ToBase64String(value); }
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Blob"/> class.
		/// </summary>
		public Blob(string blob) => Value = blob;

		/// <summary>
		/// The string form is the raw stored value, Base64 text when it was set through Bytes.
		/// </summary>
		public override string ToString()
		{
			return Value;
		}
	}
}
