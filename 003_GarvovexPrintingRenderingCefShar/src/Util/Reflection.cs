/*
 * Expression-based reflection helpers. Reflection<T> recovers the MethodInfo named by a
 * method-call lambda, including the concrete method T uses for an interface member, and As
 * converts loosely typed values.
 */
using System;
using System.Linq.Expressions;
using System.Reflection;

namespace Garvovex.Printing.Rendering.CefSharp.Util
{
    internal static class Reflection<T>
    {

        /// <summary>
        /// The lambda is only inspected and never run, so its arguments are not evaluated. For
        /// example, x =&gt; x.Ping() yields Ping, while a property access throws.
        /// </summary>
        public static MethodInfo GetMethod(Expression<Action<T>> lambda)
        {
            var methodCallExpression = lambda.Body as MethodCallExpression;
            if (methodCallExpression == null)
            {
                throw new ArgumentException($"Expression body was expected to be a method call, but was '{lambda.Body}' ({lambda.Body.GetType()})");
            }

            return methodCallExpression.Method;
        }
        public static MethodInfo GetExplicitMethod<TInterface>(Expression<Action<TInterface>> lambda) where TInterface : class
        {
            if (!typeof(TInterface).IsInterface)
                throw new ArgumentException("I is not an interface", "I");
            if (!typeof(TInterface).IsAssignableFrom(typeof(T)))
                throw new InvalidCastException();
            MethodInfo interfaceMethodInfo = Reflection<TInterface>.GetMethod(lambda);
            if (interfaceMethodInfo.DeclaringType == null)
                throw new InvalidCastException();
            // The interface map pairs each interface method with T's implementing method at the
            // same index, which finds explicit implementations too.
            var interfaceMap = typeof(T).GetInterfaceMap(interfaceMethodInfo.DeclaringType);
            var index = Array.IndexOf(interfaceMap.InterfaceMethods, interfaceMethodInfo);
            if (index < 0)
                throw new InvalidCastException();
            return interfaceMap.TargetMethods[index];
        }
    }

    internal static class Reflection
    {
        /// <summary>
        /// Converts a script or protocol value to TAs: convertible values through Convert, others by cast.
        /// </summary>
        public static TAs As<TAs>(this object @this)
        {
            // Convert is used only when both the value and TAs are IConvertible, such as a boxed
            // long converted to int. Otherwise a plain cast runs, which throws for null with a
            // value-type TAs.
            return @this is IConvertible && typeof(IConvertible).IsAssignableFrom(typeof(TAs))
                ? (TAs)Convert.ChangeType(@this, typeof(TAs))
                : (TAs)@this;
        }
    }
}
