using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace Garvovex.Printing.Sense.Core.Util
{
    /// <summary>
    /// Class Reflection.
    /// </summary>
    public static class Reflection
    {
        #region Delegate

        /// <summary>
        /// Computes the method and offer it as delegate
        /// </summary>
        /// <param name="delegate">The delegate.</param>
        /// <param name="target">The target.</param>
        /// <param name="method">The method.</param>
        private static void InnerCreateDelegate<T>(out T @delegate, object target,
            MethodInfo method) where T : class
        {
#pragma warning disable 618
            // Yields null rather than throwing when the created delegate is not a T, because "as"
            // is used.
            @delegate = Delegate.CreateDelegate(typeof(T), target, method) as T;
#pragma warning restore 618
        }

        /// <summary>
        /// Computes the method and offer it as delegate.
        /// </summary>
        /// <param name="delegate">The delegate.</param>
        /// <param name="target">The target.</param>
        /// <param name="method">The method.</param>
        public static void CreateDelegate(
            out Action @delegate,
            object target,
            MethodInfo method
        )
        {
            InnerCreateDelegate(out @delegate, target, method);
        }

        /// <summary>
        /// Computes the method and offer it as delegate.
        /// </summary>
        /// <param name="delegate">The delegate.</param>
        /// <param name="target">The target.</param>
        /// <param name="method">The method.</param>
        public static void CreateDelegate<T1>(
            out Action<T1> @delegate,
            object target,
            MethodInfo method
        )
        {
            InnerCreateDelegate(out @delegate, target, method);
        }

        /// <summary>
        /// Computes the method and offer it as delegate.
        /// </summary>
        /// <param name="delegate">The delegate.</param>
        /// <param name="target">The target.</param>
        /// <param name="method">The method.</param>
        public static void CreateDelegate<T1, T2>(
            out Action<T1, T2> @delegate,
            object target,
            MethodInfo method
        )
        {
            InnerCreateDelegate(out @delegate, target, method);
        }

        /// <summary>
        /// Computes the method and offer it as delegate.
        /// </summary>
        /// <param name="delegate">The delegate.</param>
        /// <param name="target">The target.</param>
        /// <param name="method">The method.</param>
        public static void CreateDelegate<T1, T2, T3>(
            out Action<T1, T2, T3> @delegate,
            object target,
            MethodInfo method
        )
        {
            InnerCreateDelegate(out @delegate, target, method);
        }

        #endregion

        /// <summary>
        /// One compiled cast per (source type, target type) pair, shared across threads. GetOrAdd
        /// may run the factory more than once under contention, but only one result is kept.
        /// </summary>
        private static readonly ConcurrentDictionary<Tuple<Type, Type>, Delegate> Casts =
            new ConcurrentDictionary<Tuple<Type, Type>, Delegate>();

        #region Delegate

        /// <summary>
        /// Gets the cast.
        /// </summary>
        /// <typeparam name="TAs">The type of the cs.</typeparam>
        /// <param name="typeofTThis">The typeof t this.</param>
        /// <returns>Func&lt;System.Object, TAs&gt;.</returns>
        private static Func<object, TAs> GetCast<TAs>(Type typeofTThis)
        {
            // Builds and caches a converter from object to TAs for values whose runtime type is
            // typeofTThis.
            return (Func<object, TAs>) Casts.GetOrAdd(
                Tuple.Create(typeofTThis, typeof(TAs)),
                k =>
                {
                    var parameterExpression = Expression.Parameter(typeof(object), "from");
                    // Unboxes or casts to the exact source type first, then converts to TAs, so
                    // user-defined and numeric conversions on the source type apply.
                    var unaryExpression =
                        Expression.Convert(
                            Expression.Convert(parameterExpression, typeofTThis),
                            typeof(TAs)
                        );
                    var cast = Expression
                        .Lambda<Func<object, TAs>>(unaryExpression, parameterExpression)
                        .Compile();

                    // Let IConvertible to do the work
                    if (!typeof(IConvertible).IsAssignableFrom(typeofTThis))
                    {
                        return cast;
                    }
                    // For IConvertible sources, Convert.ChangeType is tried first, so for example
                    // a boxed int 3 becomes a double 3.0. The compiled cast is the fallback when
                    // it returns null or cannot convert.
                    return (Func<object, TAs>) (obj =>
                    {
                        object objConverted;
                        try
                        {
                            objConverted = Convert.ChangeType(obj, typeof(TAs));
                        }
                        catch (InvalidCastException)
                        {
                            objConverted = null;
                        }
                        if (objConverted != null)
                        {
                            return (TAs) objConverted;
                        }
                        return cast(obj);
                    });
                }
            );
        }

        /// <summary>
        /// Converts an object to a sub type
        /// </summary>
        /// <typeparam name="TThis">The type of the this.</typeparam>
        /// <typeparam name="TAs">The type of the cs.</typeparam>
        /// <param name="this">This.</param>
        /// <returns>TAs.</returns>
        public static TAs As<TThis, TAs>(this TThis @this) where TThis : class
        {
            // Uses the static type TThis for the cache key, not the runtime type, so a derived
            // instance is cast through TThis.
            return GetCast<TAs>(typeof(TThis))(@this);
        }

        /// <summary>
        /// Converts an object to a sub type
        /// </summary>
        /// <typeparam name="TAs">The type of the cs.</typeparam>
        /// <param name="this">This.</param>
        /// <returns>TAs.</returns>
        public static TAs As<TAs>(this object @this)
        {
            // A null receiver has no runtime type to key the cast cache on, so it is rejected.
            if (@this == null)
            {
                throw new ArgumentNullException("this");
            }
            return GetCast<TAs>(@this.GetType())(@this);
        }

        /// <summary>
        /// Converts an object to a sub type
        /// </summary>
        /// <typeparam name="TAs">The type of the cs.</typeparam>
        /// <param name="this">This.</param>
        /// <returns>TAs.</returns>
        public static TAs As<TAs>(this ValueType @this)
        {
            if (@this == null)
            {
                throw new ArgumentNullException("this");
            }
            return GetCast<TAs>(@this.GetType())(@this);
        }

        #endregion

        #region DelegatedInvocation

        /// <summary>
        /// Invokes the supplied methodCall through delegatedInvokation.
        /// </summary>
        /// <typeparam name="T">The type of T.</typeparam>
        /// <param name="methodCallBody">The method call body.</param>
        /// <param name="delegatedInvokation">The delegated invokation.</param>
        private static T DelegateInvoke<T>(
            Expression methodCallBody,
            Func<Delegate, object[], T> delegatedInvokation
        )
        {
            // A lambda returning a value type as object wraps the call in a Convert node, which is
            // peeled off here.
            var methodCall = methodCallBody.NodeType == ExpressionType.Convert
                ? (MethodCallExpression) ((UnaryExpression) methodCallBody).Operand
                : (MethodCallExpression) methodCallBody;
            var method = methodCall.Method;
            // The receiver and each argument are evaluated by compiling small lambdas, so captured
            // variables are read at this moment.
            var target = methodCall.Object == null ? null
                : Expression.Lambda<Func<object>>(
                    Expression.Convert(methodCall.Object, typeof(object))
                ).Compile()();
            var methodParameters = method.GetParameters();
            // Out parameters get null slots, since their incoming value is not read.
            var arguments = methodCall.Arguments.Select((a, i) =>
                methodParameters[i].IsOut ? null
                : Expression.Lambda<Func<object>>(
                    Expression.Convert(a, typeof(object))
                ).Compile()()).ToArray();
            var returnType = method.ReturnType == typeof(void) ? null : method.ReturnType;
            var methodTarget = method.IsStatic ? null : method.DeclaringType;
            // Builds an open delegate: for an instance method the declaring type becomes the first
            // parameter, so the receiver must be passed as the first argument.
            var providedDelegate = Delegate.CreateDelegate(
                Expression.GetDelegateType(
                    methodTarget.E()
                        .Concat(methodParameters.Select(p => p.ParameterType))
                        .Concat(returnType.E())
                        .ToArray()
                ),
                null,
                method
            );
            // Receiver first for instance methods, matching the open delegate's signature.
            var callArguments = methodTarget == null ? arguments
                : target.E().Concat(arguments).ToArray();
            var result = delegatedInvokation(providedDelegate, callArguments);
            // Drops the receiver so indexes line up with the method's parameters again.
            var returnArguments = callArguments.Skip(methodTarget == null ? 0 : 1).ToArray();
            // Copies the invoker's values for out and ref parameters back into the original
            // argument expressions. This only works when each argument is assignable, such as a
            // captured variable or field.
            foreach (var action in methodCall.Arguments
                .Select((a, i) => new { Argument = a, Index = i })
                .Where(x => methodParameters[x.Index].IsOut || methodParameters[x.Index].ParameterType.IsByRef)
                .Select(x => Expression.Lambda<Action>(
                    Expression.Assign(x.Argument, Expression.Constant(returnArguments[x.Index], x.Argument.Type)))
                    .Compile()))
            {
                action();
            }
            return result;
        }

        /// <summary>
        /// Delegate invoke
        /// </summary>
        /// <param name="methodCall">Executed method</param>
        /// <param name="delegatedInvokation">Expression executor</param>
        public static void DelegateInvoke(
            Expression<Action> methodCall,
            Action<Delegate, object[]> delegatedInvokation
        )
        {
            DelegateInvoke(methodCall.Body, (@delegate, arguments) =>
            {
                delegatedInvokation(@delegate, arguments);
                return (object) null;
            });
        }

        /// <summary>
        /// Delegate invoke
        /// </summary>
        /// <param name="methodCall">Executed method</param>
        /// <param name="delegatedInvokation">Expression executor</param>
        public static T DelegateInvoke<T>(
            Expression<Func<T>> methodCall,
            Func<Delegate, object[], T> delegatedInvokation
        )
        {
            return DelegateInvoke(methodCall.Body, delegatedInvokation);
        }

        /// <summary>
        /// Invokes the supplied methodCall through delegatedInvokation.
        /// </summary>
        /// <typeparam name="T">The type of T.</typeparam>
        /// <param name="methodCallBody">The method call body.</param>
        /// <param name="delegatedInvokation">The delegated invokation.</param>
        private static T DelegateInvoke<T>(
            Expression methodCallBody,
            DelegatedInvocation<T> delegatedInvokation
        )
        {
            var methodCall = methodCallBody.NodeType == ExpressionType.Convert
                ? (MethodCallExpression) ((UnaryExpression) methodCallBody).Operand
                : (MethodCallExpression) methodCallBody;
            var method = methodCall.Method;
            var target = methodCall.Object == null ? null
                : Expression.Lambda<Func<object>>(
                    Expression.Convert(methodCall.Object, typeof(object))
                ).Compile()();
            var methodParameters = method.GetParameters();
            var arguments = methodCall.Arguments.Select((a, i) =>
                methodParameters[i].IsOut ? null
                : Expression.Lambda<Func<object>>(
                    Expression.Convert(a, typeof(object))
                ).Compile()()).ToArray();
            var returnType = method.ReturnType == typeof(void) ? null : method.ReturnType;
            var methodTarget = method.IsStatic ? null : method.DeclaringType;
            var providedDelegate = Delegate.CreateDelegate(
                Expression.GetDelegateType(
                    methodTarget.E()
                        .Concat(methodParameters.Select(p => p.ParameterType))
                        .Concat(returnType.E())
                        .ToArray()
                ),
                null,
                method
            );
            T result;
            // Reflection invokers wrap exceptions, so the inner exception is rethrown to surface
            // the real error. Rethrowing this way replaces its stack trace.
            try
            {
                result = delegatedInvokation(target, method, arguments);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }

            #region Output Arguments

            // The invoker is expected to write out and ref results into the arguments array in
            // place.
            for (var i = 0; i < arguments.Length; i++)
            {
                if (methodParameters[i].IsOut || methodParameters[i].ParameterType.IsByRef)
                {
                    Expression.Lambda<Action>(
                        Expression.Assign(methodCall.Arguments[i], Expression.Constant(arguments[i], methodCall.Arguments[i].Type))
                    ).Compile()();
                }
            }

            #endregion

            return result;
        }

        /// <summary>
        /// Delegate invoke
        /// </summary>
        /// <param name="methodCall">Executed method</param>
        /// <param name="delegatedInvokation">Expression executor</param>
        public static void DelegateInvoke(
            Expression<Action> methodCall,
            DelegatedInvocation delegatedInvokation
        )
        {
            DelegateInvoke(methodCall.Body, (target, method, arguments) =>
            {
                delegatedInvokation(target, method, arguments);
                return (object) null;
            });
        }

        /// <summary>
        /// Delegate invoke
        /// </summary>
        /// <param name="methodCall">Executed method</param>
        /// <param name="delegatedInvokation">Expression executor</param>
        public static T DelegateInvoke<T>(
            Expression<Func<T>> methodCall,
            DelegatedInvocation<T> delegatedInvokation
        )
        {
            return DelegateInvoke(methodCall.Body, delegatedInvokation);
        }

        #endregion

        /// <summary>
        /// Definition of delegatedInvokation.
        /// </summary>
        /// <param name="target">The target.</param>
        /// <param name="method">The method.</param>
        /// <param name="arguments">The arguments.</param>
        public delegate void DelegatedInvocation(
            object target,
            MethodInfo method,
            object[] arguments
        );

        /// <summary>
        /// Delegated invocation
        /// </summary>
        /// <typeparam name="T">The type of T.</typeparam>
        /// <param name="target">The target.</param>
        /// <param name="method">The method.</param>
        /// <param name="arguments">The arguments.</param>
        /// <returns>T.</returns>
        public delegate T DelegatedInvocation<out T>(
            object target,
            MethodInfo method,
            object[] arguments
        );
    }
}
