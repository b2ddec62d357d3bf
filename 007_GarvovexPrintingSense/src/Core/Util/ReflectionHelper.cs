/*
 * An extension that pulls the MethodInfo out of a lambda whose body is a single method call, such
 * as x => x.Run(). Any other body throws an ArgumentException that names the expression and its
 * type. The receiver serves only to infer T.
 */
using System;
using System.Linq.Expressions;
using System.Reflection;

namespace Garvovex.Printing.Sense.Core.Util
{
    public static class ReflectionHelper
    {
        public static MethodInfo GetMethod<T>(this T @this, Expression<Action<T>> lambda)
        {
            var body = lambda.Body as MethodCallExpression;
            if (body == null)
            {
                throw new ArgumentException("Expression body was expected to be a method call, but was '" + lambda.Body + "' (" + lambda.Body.GetType() + ")");
            }
            return body.Method;
        }
    }
}
