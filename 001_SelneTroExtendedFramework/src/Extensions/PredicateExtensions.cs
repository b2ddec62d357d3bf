using System;
using System.Linq;
using System.Linq.Expressions;

namespace SelneTro.ExtendedFramework.Extensions
{
  /// <summary>
  /// Extension methods for <see cref="Predicate{T}"/> type.
  /// </summary>
  public static class PredicateExtensions
  {
    /// <summary>
    /// Gets a strongly typed lambda expression representing the predicate.
    /// </summary>
    /// <typeparam name="T">Type of items checked by the predicate.</typeparam>
    /// <param name="predicate">Predicate instance.</param>
    /// <returns>Lambda expression representing the predicate.</returns>
    public static Expression<Predicate<T>> ToLambda<T>(this Predicate<T> predicate)
    {
      // Each parameter of the method becomes a lambda parameter; a Predicate<T> delegate has one.
      ParameterExpression[] parameters = predicate.Method
        .GetParameters()
        .Select(x => Expression.Parameter(x.ParameterType))
        .ToArray();

      // The target is captured as a constant, so the lambda calls the same instance; for a static
      // method the target is null, which Expression.Call requires.
      return Expression.Lambda<Predicate<T>>(
        Expression.Call(
          predicate.Target == null ? null : Expression.Constant(predicate.Target),
          predicate.Method,
          parameters.Cast<Expression>()),
        parameters);
    }
  }
}
