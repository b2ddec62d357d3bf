using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using SelneTro.Common.Exceptions.Support;

namespace SelneTro.Common.Exceptions
{
    /// <summary>
    /// This exception is in place for the scenario that a basic validation fails during a backing model saving. Technically
    /// these exceptions can and should be taken care of before any calls have been sent to the server but it is always 
    /// possible that the state of the server has shifted during the time the client read it with generated the QRS requests.
    /// Additionally, these validations may have been done on the client side and there is a possibility that there was a
    /// difference between the QSM validations and the QRS validations are just hard coded at different times.
    /// </summary>
    [Serializable]
    public class ValidationFailedException : RepositoryException
    {
        /// <summary>
        /// Raised when a validation of a backing model fails.
        /// </summary>
        public ValidationFailedException()
        {
            // Starts with an empty list so that Message and enumeration work when no rules were
            // supplied.
            BrokenRules = new List<IBrokenRule>();
        }

        /// <summary>
        /// Raised when a validation of a backing model fails.
        /// </summary>
        public ValidationFailedException(string message)
            : base(message)
        {
            BrokenRules = new List<IBrokenRule>();
        }

        /// <summary>
        /// Raised when a validation of a backing model fails.
        /// </summary>
        public ValidationFailedException(string message, Exception innerException)
            : base(message, innerException)
        {
            BrokenRules = new List<IBrokenRule>();
        }

        /// <summary>
        /// Raised when a validation of a backing model fails.
        /// </summary>
        protected ValidationFailedException(Exception innerException)
            : base(null, innerException)
        {
            BrokenRules = new List<IBrokenRule>();
        }

        /// <summary>
        /// Raised when a validation of a backing model fails.
        /// </summary>
        protected ValidationFailedException(SerializationInfo info, StreamingContext streamingContext)
            : base(info, streamingContext)
        {
            BrokenRules = new List<IBrokenRule>();
        }

        /// <summary>
        /// Raised when a validation of a backing model fails.
        /// </summary>
        public ValidationFailedException(IEnumerable<IBrokenRule> brokenRules)
        {
            // The sequence is kept as given, not copied, so it is enumerated each time Message is
            // read.
            BrokenRules = brokenRules;
        }

        /// <summary>
        /// Raised when a validation of a backing model fails.
        /// </summary>
        public ValidationFailedException(IBrokenRule message)
        {
            // Wraps the single rule so BrokenRules has the same shape as in the other
            // constructors.
            BrokenRules = new List<IBrokenRule>{ message};
        }

        /// <summary>
        /// Adds the broken rules to the serialized state, so exceptions carried across a
        /// serialization boundary keep them.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
                throw new ArgumentNullException("info");
            if (info == null)
                throw new ArgumentNullException("context");

            // Stored before the base call, under the key "BrokenRules", alongside the base
            // exception's own fields.
            info.AddValue("BrokenRules", BrokenRules);
            base.GetObjectData(info, context);
        }

        /// <summary>
        /// The contract name "brokenRules" is the wire name. Renaming it changes what serializers
        /// write and read.
        /// </summary>
        [DataMember(Name = "brokenRules")]
        public IEnumerable<IBrokenRule> BrokenRules { get; private set; }

        public override string Message
        {
            get {
                // Joins the base message and each rule's ToString with "; ". For example, "Save
                // failed" with rules r1 and r2 gives "Save failed; r1; r2". Trim strips any
                // semicolons or spaces left at either end of the joined text.
                return BrokenRules.Aggregate(base.Message, (x, y) => $"{x}; {y}")
                                  .Trim(';', ' ');
            }
        }
    }
}
