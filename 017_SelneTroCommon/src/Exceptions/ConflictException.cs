/*
 * Defines an exception that carries a list of ConflictItem values alongside the usual message.
 * GetObjectData writes the list under the key "ConflictItems", and the protected constructor reads
 * it back under that same key, so the two keys must stay in step. The message-only constructors
 * leave the list null.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using SelneTro.Common.Exceptions.Support;

namespace SelneTro.Common.Exceptions
{
	[Serializable]
	public class ConflictException : Exception
	{
		public List<ConflictItem> ConflictItems { get; private set; }

		public ConflictException()
		{
		}

		public ConflictException(string message)
			: base(message)
		{
		}

		public ConflictException(string message, Exception innerException)
			: base(message, innerException)
		{
		}

		protected ConflictException(SerializationInfo info, StreamingContext streamingContext)
			: base(info, streamingContext)
		{
			ConflictItems = (List<ConflictItem>)info.GetValue("ConflictItems", typeof(List<ConflictItem>));
		}

		public ConflictException(ConflictItem conflictItem)
		{
			// A single item is wrapped in a one-element list, so callers get the same shape as
			// from the list constructor.
			ConflictItems = new List<ConflictItem> { conflictItem };
		}

		public ConflictException(List<ConflictItem> conflictItems)
		{
			// The caller's list is stored by reference, so later changes to it show through the
			// exception.
			ConflictItems = conflictItems;
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if (info == null)
			{
				throw new ArgumentNullException("info");
			}
			if (info == null)
			{
				throw new ArgumentNullException("context");
			}
			info.AddValue("ConflictItems", ConflictItems);
			base.GetObjectData(info, context);
		}
	}
}
