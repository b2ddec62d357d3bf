/*
 * Wraps configuration values so that callers can tell an explicitly set value, with an optional
 * source label, from a fallback default. A single value, a first-set-wins group of values, or a
 * value computed on each read all share one base that converts implicitly to T. Through the
 * non-generic interface, that base exposes the raw originally supplied value when one was given.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

using SelneTro.ExtendedFramework.Extensions;

namespace SelneTro.Common.Configuration
{
	public interface INodeConfigValueBase
	{
		bool IsSet { get; }
		string Source { get; }
		object Value { get; }
	}

	public abstract class NodeConfigValueBase<T> : INodeConfigValueBase
	{
		protected object _originalValue;

		public abstract T Value { get; }

		public virtual bool IsSet { get; protected set; }

		public virtual string Source { get; protected set; }

		/// <summary>
		/// Reports the untyped value passed to Set as originalValue when there is one, otherwise
		/// the typed Value.
		/// </summary>
		object INodeConfigValueBase.Value => _originalValue ?? Value;

		[SuppressMessage("Microsoft.Usage", "CA2225:OperatorOverloadsHaveNamedAlternates")]
		public static implicit operator T(NodeConfigValueBase<T> nodeConfigValue) => nodeConfigValue.Value;
	}

	public class NodeConfigValue<T> : NodeConfigValueBase<T>
	{
		private readonly T _defaultValue;

		private T _value;

		public NodeConfigValue(T defaultValue)
		{
			_defaultValue = defaultValue;
		}

		public override T Value => IsSet ? _value : _defaultValue;

		/// <summary>
		/// Passing no originalValue clears any earlier one, but a null source keeps the previous
		/// Source.
		/// </summary>
		public void Set(T value, string source = null, object originalValue = null)
		{
			_value = value;
			_originalValue = originalValue;
			IsSet = true;
			if (source != null) {
				Source = source;
			}
		}

		/// <summary>
		/// Lets a field be initialised from a plain value: NodeConfigValue&lt;int&gt; x = 5 gives
		/// an unset value whose default is 5.
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA2225:OperatorOverloadsHaveNamedAlternates")]
		public static implicit operator NodeConfigValue<T>(T defaultValue) => new NodeConfigValue<T>(defaultValue);
	}

	public class NodeConfigCompositeValue<T> : NodeConfigValueBase<T>
	{
		private readonly NodeConfigValue<T>[] _values;

		public NodeConfigCompositeValue(params NodeConfigValue<T>[] values)
		{
			// An empty array throws here; a null one makes Any throw ArgumentNullException.
			if (!values.Any()) {
				throw new ArgumentException(((FormattableString) $"No {nameof(NodeConfigValue<T>)}s provided").AsInvariant(), nameof(values));
			}
			_values = values;
		}

		public override bool IsSet => _values.Any(value => value.IsSet);

		/// <summary>
		/// Members are searched in constructor order; when none is set, the first member's default
		/// is used.
		/// </summary>
		public override T Value => IsSet ? _values.First(value => value.IsSet).Value : _values.First().Value;
	}

	public class NodeConfigCalculatedValue<T> : NodeConfigValueBase<T>
	{
		private readonly Func<T> _valueProvider;

		public NodeConfigCalculatedValue(Func<T> valueProvider)
		{
			_valueProvider = valueProvider ?? throw new ArgumentNullException(nameof(valueProvider));
		}

		/// <summary>
		/// Always reports set; the provider is invoked on every read and its result is not cached.
		/// </summary>
		public override bool IsSet => true;

		public override T Value => _valueProvider();
	}

	public class NodeConfigList<T> : List<T>
	{
		public NodeConfigList()
		{ }

		public NodeConfigList(IEnumerable<T> items)
			: base(items)
		{ }

		public override string ToString()
		{
			// Items 1, 2 and 3 render as "1|2|3".
			return string.Join("|", this);
		}

		public static implicit operator NodeConfigList<T>(T[] items) => new NodeConfigList<T>(items);
	}
}
