/*
 * Groups parameters into sets that each set a rule on how many of them must carry a value, and
 * checks a request against those rules. ValidateAndUpdateCurrentValues first runs each parameter's
 * own check, telling it whether it is mandatory (true only inside a MustContain set). It then
 * calls the subclass's Validate for the set-level count rule. Each
 * APIConnectorInvalidParameterException is appended to the caller's list rather than thrown, so
 * one call reports every problem found. Counting goes through GetNotNullOrEmptyCount, which asks
 * each parameter whether the request supplies a value for it.
 */
using APIConnectorInterfaces.Exceptions;
using APIConnectorInterfaces.Tables_and_Data.Parameters;
using APIConnectorInterfaces.Interfaces.Connector_Services;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace APIConnectorInterfaces
{
    public abstract class ParameterSet
    {
        /// <summary>
        /// Never null after construction, because a null params array is replaced with an empty
        /// sequence.
        /// </summary>
        private readonly IEnumerable<ParameterBase> _parameters;

        public IEnumerable<ParameterBase> Parameters
        {
            get { if (_parameters == null) { return Enumerable.Empty<ParameterBase>(); } return _parameters; }
        }
        protected ParameterSet(params ParameterBase[] parameters)
        {
            if (parameters == null)
            {
                _parameters = Enumerable.Empty<ParameterBase>();
            }
            else
            { _parameters = parameters; }
        }

        /// <summary>
        /// Counts the parameters whose HasValueFromContext is true for this request; an empty set
        /// gives 0.
        /// </summary>
        protected int GetNotNullOrEmptyCount(RequestPackage requestPackage)
        {
            int count = 0;
            foreach (var p in this.Parameters)
            {
                if (p.HasValueFromContext(requestPackage))
                { count++; }
            }
            return count;
        }

        public void ValidateAndUpdateCurrentValues(RequestPackage requestPackage
            , IEncryptor encryptor, FileSystemAccess fileSystemAccess
            , bool updateCurrentValues
            , List<APIConnectorInvalidParameterException> invalidParameterExceptions)
        {
            // Only a MustContain set marks its parameters as mandatory; every other set type
            // passes false.
            var mustContain = this is MustContain;
            foreach (var p in this.Parameters)
            {
                // Catching per parameter lets the loop go on, so later parameters are still
                // checked and all their errors are gathered; other exception types still
                // propagate.
                try
                {
                    p.ValidateAndUpdateCurrentValue(requestPackage, mustContain, encryptor, fileSystemAccess, updateCurrentValues);
                }
                catch (APIConnectorInvalidParameterException ex)
                { invalidParameterExceptions.Add(ex); }
            }

            // The set-level rule runs after the per-parameter checks, whether or not any of them
            // failed.
            Validate(requestPackage, invalidParameterExceptions);

        }
 
        protected abstract void Validate(RequestPackage requestPackage
            , List<APIConnectorInvalidParameterException> invalidParameterExceptions);  
    }

    /// <summary>
    /// Parameters are checked as non-mandatory and no count rule applies to the set.
    /// </summary>
    public class CanContain : ParameterSet
    {
        public CanContain(params ParameterBase[] parameters) : base(parameters) { }
        protected override void Validate(RequestPackage requestPackage, List<APIConnectorInvalidParameterException> invalidParameterExceptions)
        {
        }
    }
    /// <summary>
    /// The requirement is enforced per parameter through the mandatory flag, so there is no
    /// set-level rule here.
    /// </summary>
    public class MustContain : ParameterSet
    {
        public MustContain(params ParameterBase[] parameters) : base(parameters) { }
        protected override void Validate(RequestPackage requestPackage, List<APIConnectorInvalidParameterException> invalidParameterExceptions)
        {
        }
    }

    public class AtLeastOneOf : ParameterSet
    {
        public AtLeastOneOf(params ParameterBase[] parameters) : base(parameters) { }
        protected override void Validate(RequestPackage requestPackage, List<APIConnectorInvalidParameterException> invalidParameterExceptions)
        {
            // When no parameter holds a value, one error is added for each ParameterSimple in the
            // set, all with the same message listing every label; other parameter types get no
            // entry.
            if (GetNotNullOrEmptyCount(requestPackage) == 0)
            {
                var paramNames = string.Join(",", this.Parameters.Select(a => a.Label));
                foreach (var p in this.Parameters.OfType<ParameterSimple>())
                {
                    invalidParameterExceptions.Add(new APIConnectorInvalidParameterException(
                       "You should enter a value for at least one of the following: " + paramNames + ".", null, p.Key, this));
                }
            }
        }
    }
    public class AtMostOneOf : ParameterSet
    {
        public AtMostOneOf(params ParameterBase[] parameters) : base(parameters) { }

        protected override void Validate(RequestPackage requestPackage, List<APIConnectorInvalidParameterException> invalidParameterExceptions)
        {
            // Example: in a set of A, B and C where A and B have values, the count is 2, so each
            // ParameterSimple in the set gets its own error.
            if (GetNotNullOrEmptyCount(requestPackage) > 1)
            {
                var paramNames = string.Join(",", this.Parameters.Select(a => a.Label));
                foreach (var p in this.Parameters.OfType<ParameterSimple>())
                {
                    invalidParameterExceptions.Add(new APIConnectorInvalidParameterException(
                       "You can enter a value for at most one of the following: " + paramNames + ".", null, p.Key, this));
                }
            }
        }
    }
    public class ExactlyOneOf : ParameterSet
    {
        public ExactlyOneOf(params ParameterBase[] parameters) : base(parameters) { }
        protected override void Validate(RequestPackage requestPackage, List<APIConnectorInvalidParameterException> invalidParameterExceptions)
        {
            // Both zero and two or more values fail, but only one error is added, keyed to the
            // first parameter in the set.
            if (GetNotNullOrEmptyCount(requestPackage) != 1)
            {
                var paramNames = string.Join(",", this.Parameters.Select(a => a.Label));
                invalidParameterExceptions.Add(new APIConnectorInvalidParameterException(
                       "You should enter a value for exactly one of the following: " + paramNames + ".", null, this.Parameters.First().Key, this));
            }
        }
    }
}
