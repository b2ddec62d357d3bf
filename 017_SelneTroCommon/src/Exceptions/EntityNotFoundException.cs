/*
 * Defines a repository exception that carries a set of broken rules and folds them into its
 * message. Every constructor except the one taking a sequence starts from an empty list, so
 * Message can enumerate the rules even when none were given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using SelneTro.Common.Exceptions.Support;

namespace SelneTro.Common.Exceptions
{
	[Serializable]
	public class EntityNotFoundException : RepositoryException
	{
		[DataMember(Name = "brokenRules")]
		public IEnumerable<IBrokenRule> BrokenRules { get; private set; }

		public override string Message
		{
			get
			{
				// Appends each rule's text to the base message with "; " between them, then trims
				// semicolons and spaces from both ends. For example, base "Not found" with rules
				// "Id missing" and "Name empty" gives "Not found; Id missing; Name empty". When no
				// message was given, the base text is the default Exception text.
				return BrokenRules.Aggregate(base.Message, (string x, IBrokenRule y) => x + "; " + y).Trim(';', ' ');
			}
		}

		public EntityNotFoundException()
		{
			BrokenRules = new List<IBrokenRule>();
		}

		public EntityNotFoundException(string message)
			: base(message)
		{
			BrokenRules = new List<IBrokenRule>();
		}

		public EntityNotFoundException(string message, Exception e)
			: base(message, e)
		{
			BrokenRules = new List<IBrokenRule>();
		}

		protected EntityNotFoundException(SerializationInfo seriazationInfo, StreamingContext streamingContext)
			: base(seriazationInfo, streamingContext)
		{
			BrokenRules = new List<IBrokenRule>();
		}

		public EntityNotFoundException(IEnumerable<IBrokenRule> brokenRules)
		{
			BrokenRules = brokenRules;
		}

		public EntityNotFoundException(IBrokenRule message)
		{
			// A single rule is wrapped in a one-element list, so Message treats it like any other
			// rule set.
			BrokenRules = new List<IBrokenRule> { message };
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
			info.AddValue("BrokenRules", BrokenRules);
			base.GetObjectData(info, context);
		}
	}
}
