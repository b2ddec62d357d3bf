/*
 * Resolves a MethodInfo from a lambda that calls a method on T. GetMethod returns the method the
 * lambda calls. GetExplicitMethod takes a call written against an interface that T implements and
 * maps it through T's interface map to T's implementing method. This also finds explicit interface
 * implementations, which are not reachable by name on T. It throws if the type argument is not an
 * interface or T does not implement it.
 */
using System;
using System.Linq.Expressions;
using System.Reflection;

namespace Garvovex.Printing.Sense.Core.Util
{
    public static class Reflection<T>
    {
        public static MethodInfo GetMethod(Expression<Action<T>> lambda)
        {
            var body = lambda.Body as MethodCallExpression;
            if (body == null)
            {
                throw new ArgumentException("Expression body was expected to be a method call, but was '" + lambda.Body + "' (" + lambda.Body.GetType() + ")");
            }
            return body.Method;
        }

        public static MethodInfo GetExplicitMethod<TInterface>(Expression<Action<TInterface>> lambda) where TInterface : class
        {
            if (!typeof(TInterface).IsInterface)
            {
                throw new ArgumentException("I is not an interface", "I");
            }
            if (!typeof(TInterface).IsAssignableFrom(typeof(T)))
            {
                throw new InvalidCastException();
            }

            var method = Reflection<TInterface>.GetMethod(lambda);
            
            if (method.DeclaringType == null)
            {
                throw new InvalidCastException();
            }

            var interfaceMap = typeof(T).GetInterfaceMap(method.DeclaringType);
            // Positions in InterfaceMethods line up with those in TargetMethods, so the same index
            // gives T's implementation; -1 means the method is not in the map.
            var methodIndex = Array.IndexOf(interfaceMap.InterfaceMethods, method);
            if (methodIndex < 0)
            {
                throw new InvalidCastException();
            }
            return interfaceMap.TargetMethods[methodIndex];
        }
    }
}
