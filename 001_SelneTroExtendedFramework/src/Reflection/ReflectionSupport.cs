using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using SelneTro.ExtendedFramework.Extensions;

namespace SelneTro.ExtendedFramework.Reflection
{
    /// <summary>
    /// Extended support for reflection related stuff
    /// </summary>
    public static class ReflectionSupport
    {
        #region [  LINQ method names (thus no need to hard code)  ]

        /// <summary>
        /// The name is read from the expression tree, so the call inside the lambda never runs and
        /// the null arguments are never evaluated. The explicit Func cast picks the predicate
        /// overload without an index.
        /// </summary>
        private static readonly string _whereMethodName =
            GetMemberName(() => Enumerable.Where<object>(null, (Func<object, bool>)null));

        /// <summary>
        /// Cast has only one overload, so a single null argument is enough to bind it.
        /// </summary>
        private static readonly string _castMethodName =
            GetMemberName(() => Enumerable.Cast<object>(null));

        /// <summary>
        /// The explicit Func cast picks the selector overload without an index, so the captured
        /// name is the one expected by GetEnumerableMethod.
        /// </summary>
        private static readonly string _selectMethodName =
            GetMemberName(() => Enumerable.Select<object, bool>(null, (Func<object, bool>)null));

        /// <summary>
        /// Nulls are fine here because only the member name is taken from the tree; the comparer
        /// overload is not chosen since only two arguments are given.
        /// </summary>
        private static readonly string _orderByMethodName =
            GetMemberName(() => Enumerable.OrderBy<object, object>(null, null));

        /// <summary>
        /// Same approach as OrderBy; only the name "OrderByDescending" is kept.
        /// </summary>
        private static readonly string _orderByDescendingMethodName =
            GetMemberName(() => Enumerable.OrderByDescending<object, object>(null, null));

        /// <summary>
        /// ThenBy is bound through IOrderedEnumerable, and only the member name is stored.
        /// </summary>
        private static readonly string _thenByMethodName =
            GetMemberName(() => Enumerable.ThenBy<object, object>(null, null));

        /// <summary>
        /// Only the member name is stored; the generic arguments given here play no part later.
        /// </summary>
        private static readonly string _thenByDescendingMethodName =
            GetMemberName(() => Enumerable.ThenByDescending<object, object>(null, null));

        #endregion

        #region [  Property methods  ]

        /// <summary>
        /// Gets a PropertyInfo that represents the property specified via propertyName parameter.
        /// The property is search on the type itself and all the implemented interfaces.
        /// The serarch is done using
        ///     BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public
        ///     without specifying parameter types
        /// </summary>
        /// <param name="implementingType">Type on which the methods executed via reflection are implemented</param>
        /// <param name="propertyName">Name of the property to obtain Proptery info for</param>
        /// <returns>PropertyInfo, if found, otherwise null</returns>
        public static PropertyInfo GetProperty(
            Type implementingType,
            string propertyName)
        {
            // Public instance and static members are searched; non-public members are not found
            // through this overload.
            return GetProperty(implementingType, propertyName, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public, null, null, null, null);
        }

        /// <summary>
        /// Gets a PropertyInfo that represents the property specified via propertyName parameter.
        /// The property is search on the type itself and all the implemented interfaces.
        /// The search is done using
        ///     specified BindingFlags
        ///     without specifying parameter types
        /// </summary>
        /// <param name="implementingType">Type on which the methods executed via reflection are implemented</param>
        /// <param name="propertyName">Name of the property to obtain Proptery info for</param>
        /// <param name="bindingAttr">Binding flags to search for/param>
        /// <returns>PropertyInfo, if found, otherwise null</returns>
        public static PropertyInfo GetProperty(
            Type implementingType,
            string propertyName,
            BindingFlags bindingAttr)
        {
            return GetProperty(implementingType, propertyName, bindingAttr, null, null, null, null);
        }

        /// <summary>
        /// Gets a PropertyInfo that represents the property specified via propertyName parameter.
        /// The property is search on the type itself and all the implemented interfaces.
        /// The search is done using
        ///      BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public
        ///      with specified parameter types
        /// </summary>
        /// <param name="implementingType">Type on which the methods executed via reflection are implemented</param>
        /// <param name="propertyName">Name of the property to obtain Proptery info for</param>
        /// <param name="types">Types of property parameters</param>
        /// <returns>PropertyInfo, if found, otherwise null</returns>
        public static PropertyInfo GetProperty(
            Type implementingType,
            string propertyName,
            Type[] types)
        {
            return GetProperty(implementingType, propertyName, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public, null, null, types, null);
        }

        /// <summary>
        /// Gets a PropertyInfo that represents the property specified via propertyName parameter.
        /// The property is search on the type itself and all the implemented interfaces.
        /// The search is done using
        ///      BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public
        ///      with specified parameter types
        /// </summary>
        /// <param name="implementingType">Type on which the methods executed via reflection are implemented</param>
        /// <param name="propertyName">Name of the property to obtain Proptery info for</param>
        /// <param name="bindingAttr">Binding flags to search for/param>
        /// <param name="types">Types of property parameters</param>
        /// <returns>PropertyInfo, if found, otherwise null</returns>
        public static PropertyInfo GetProperty(
            Type implementingType,
            string propertyName,
            BindingFlags bindingAttr,
            Type[] types)
        {
            return GetProperty(implementingType, propertyName, bindingAttr, null, null, types, null);
        }

        /// <summary>
        /// Gets a PropertyInfo that represents the property specified via propertyName parameter.
        /// The property is search on the type itself and all the implemented interfaces.
        /// The search is done using
        ///      BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public
        ///      without specifying parameter types
        ///      with specified return type
        /// </summary>
        /// <param name="implementingType">Type on which the methods executed via reflection are implemented</param>
        /// <param name="propertyName">Name of the property to obtain Proptery info for</param>
        /// <param name="returnType">Return type of the property</param>
        /// <returns>PropertyInfo, if found, otherwise null</returns>
        public static PropertyInfo GetProperty(
            Type implementingType,
            string propertyName,
            Type returnType)
        {
            return GetProperty(implementingType, propertyName, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public, null, returnType, null, null);
        }

        /// <summary>
        /// Gets a PropertyInfo that represents the property specified via propertyName parameter.
        /// The property is search on the type itself and all the implemented interfaces.
        /// The search is done using
        ///      BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public
        ///      with specified return type
        /// </summary>
        /// <param name="implementingType">Type on which the methods executed via reflection are implemented</param>
        /// <param name="propertyName">Name of the property to obtain Proptery info for</param>
        /// <param name="bindingAttr">Binding flags to search for/param>
        /// <param name="returnType">Return type of the property</param>
        /// <returns>PropertyInfo, if found, otherwise null</returns>
        public static PropertyInfo GetProperty(
            Type implementingType,
            string propertyName,
            BindingFlags bindingAttr,
            Type returnType)
        {
            return GetProperty(implementingType, propertyName, bindingAttr, null, returnType, null, null);
        }

        /// <summary>
        /// Gets a PropertyInfo that represents the property specified via propertyName parameter.
        /// The property is search on the type itself and all the implemented interfaces.
        /// The search is done using
        ///      BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public
        ///      with specified parameter types
        ///      with specified return type
        /// </summary>
        /// <param name="implementingType">Type on which the methods executed via reflection are implemented</param>
        /// <param name="propertyName">Name of the property to obtain Proptery info for</param>
        /// <param name="returnType">Return type of the property</param>
        /// <param name="types">Types of property parameters</param>
        /// <returns>PropertyInfo, if found, otherwise null</returns>
        public static PropertyInfo GetProperty(
            Type implementingType,
            string propertyName,
            Type returnType,
            Type[] types)
        {
            return GetProperty(implementingType, propertyName, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public, null, returnType, types, null);
        }

        /// <summary>
        /// Gets a PropertyInfo that represents the property specified via propertyName parameter.
        /// The property is search on the type itself and all the implemented interfaces.
        /// The search is done using
        ///      specified BindingFlags
        ///      with specified parameter types
        ///      with specified return type
        /// </summary>
        /// <param name="implementingType">Type on which the methods executed via reflection are implemented</param>
        /// <param name="propertyName">Name of the property to obtain Proptery info for</param>
        /// <param name="bindingAttr">Binding flags to search for/param>
        /// <param name="returnType">Return type of the property</param>
        /// <param name="types">Types of property parameters</param>
        /// <returns>PropertyInfo, if found, otherwise null</returns>
        public static PropertyInfo GetProperty(
            Type implementingType,
            string propertyName,
            BindingFlags bindingAttr,
            Type returnType,
            Type[] types)
        {
            return GetProperty(implementingType, propertyName, bindingAttr, null, returnType, types, null);
        }

        /// <summary>
        /// Gets a PropertyInfo that represents the property specified via propertyName parameter.
        /// The property is search on the type itself and all the implemented interfaces.
        /// The search is done using
        ///      BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public
        ///      with specified parameter types
        ///      with specified return type
        ///      with specified paramaters modifiers
        /// </summary>
        /// <param name="implementingType">Type on which the methods executed via reflection are implemented</param>
        /// <param name="propertyName">Name of the property to obtain Proptery info for</param>
        /// <param name="returnType">Return type of the property</param>
        /// <param name="types">Types of property parameters</param>
        /// <param name="modifiers">An array of ParameterModifier objects representing the attributes associated with the corresponding element in the types array. The default binder does not process this parameter</param>
        /// <returns></returns>
        public static PropertyInfo GetProperty(
            Type implementingType,
            string propertyName,
            Type returnType,
            Type[] types,
            ParameterModifier[] modifiers)
        {
            return GetProperty(implementingType, propertyName, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public, null, returnType, types, modifiers);
        }


        /// <summary>
        /// Gets a PropertyInfo that represents the property specified via propertyName parameter.
        /// The property is search on the type itself and all the implemented interfaces.
        /// The search is done using
        ///      specified BindingFlags
        ///      with specified parameter types
        ///      with specified return type
        ///      with specified ParameterModifiers
        ///      with specified binder
        /// </summary>
        /// <param name="implementingType">Type on which the methods executed via reflection are implemented</param>
        /// <param name="propertyName">Name of the property to obtain Proptery info for</param>
        /// <param name="bindingAttr">Binding flags to search for/param>
        /// <param name="binder">An object that defines a set of properties and enables binding, which can involve selection of an overloaded method, coercion of argument types, and invocation of a member through reflection</param>
        /// <param name="returnType">Return type of the property</param>
        /// <param name="types">Types of property parameters</param>
        /// <param name="modifiers">An array of ParameterModifier objects representing the attributes associated with the corresponding element in the types array. The default binder does not process this parameter</param>
        /// <returns>PropertyInfo, if found, otherwise null</returns>
        public static PropertyInfo GetProperty(
            Type implementingType,
            string propertyName,
            BindingFlags bindingAttr,
            Binder binder,
            Type returnType,
            Type[] types,
            ParameterModifier[] modifiers)
        {
            // The type itself comes first, so a property declared on the class wins over one of
            // the same name on an interface. Union removes duplicate types, and the first non-null
            // match is returned, or null if there is none. When types is null, the binder,
            // returnType and modifiers are ignored and the simple name lookup is used. That lookup
            // can throw AmbiguousMatchException if one type has overloads with the same name. A
            // null implementingType throws before the search starts.
            return
                new Type[] { implementingType }.Union(implementingType.GetInterfaces())
                    .Select(type => types == null ? type.GetProperty(propertyName, bindingAttr) : type.GetProperty(propertyName, bindingAttr, binder, returnType, types, modifiers))
                    .Where(property => property != null)
                    .FirstOrDefault();
        }

        /// <summary>
        /// Gets an array of PropertyInfo representing the properties specified via propertyName parameter.
        /// The properties are search on the type itself and all the implemented interfaces.
        /// The search is done using
        ///      BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public  
        /// </summary>
        /// <param name="implementingType">Type on which the methods executed via reflection are implemented</param>
        /// <returns>An array of properties, in case of nothing resolved, an empty array</returns>
        public static PropertyInfo[] GetProperties(
            Type implementingType)
        {
            return GetProperties(implementingType, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public);
        }

        /// <summary>
        /// Gets an array of PropertyInfo representing the properties specified via propertyName parameter.
        /// The properties are search on the type itself and all the implemented interfaces.
        /// The search is done using
        ///      Search is done using specified BindingFlags
        /// </summary>
        /// <param name="implementingType">Type on which the methods executed via reflection are implemented</param>
        /// <param name="bindingAttr">Binding flags to search for/param>
        /// <returns>An array of properties, in case of nothing resolved, an empty array</returns>
        public static PropertyInfo[] GetProperties(
            Type implementingType,
            BindingFlags bindingAttr)
        {
            // Properties from every interface are appended after the type's own properties, so the
            // same property can appear more than once, for example once on the class and once on
            // the interface it implements. The result is an empty array when nothing matches.
            return
                new Type[] { implementingType }.Union(implementingType.GetInterfaces())
                    .SelectMany(type => type.GetProperties(bindingAttr))
                    .ToArray();
        }

        /// <summary>
        /// Invokes the getter method on the property
        /// </summary>
        /// <param name="property">The property</param>
        /// <param name="obj">The object to invoke the getter method on</param>
        /// <param name="parameters">Optional parameters to the property getter</param>
        /// <returns>The property value</returns>
        public static object InvokePropertyGet(
            PropertyInfo property,
            object obj,
            params object[] parameters)
        {
            try
            {
                return property.GetValue(obj, parameters);
            }
            catch (TargetInvocationException tie)
            {
                // With no inner exception there is nothing to unwrap, so the original exception is
                // rethrown with its stack kept.
                if (tie.InnerException == null)
                {
                    throw;
                }

                var ex = (Exception)tie;
                // Nested wrappers are peeled until the first exception that is not a
                // TargetInvocationException, so callers see the getter's own exception type.
                while (ex is TargetInvocationException &&
                       ex.InnerException != null)
                {
                    ex = ex.InnerException;
                }
                // Rethrowing with "throw ex" resets the stack trace of the unwrapped exception to
                // this point.
                throw ex;
            }
        }

        #endregion

        #region [  Method methods  ]

        /// <summary>
        /// Gets a MethodInfo that represents the public method specified via methodName parameter.
        /// The method is search on the type itself and all the implemented interfaces.
        /// The search is done using
        ///      BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public      
        ///      without specifying parameter types
        /// </summary>
        /// <param name="implementingType">Type on which the methods executed via reflection are implemented</param>
        /// <param name="methodName">Name of the method to get method info of</param>
        /// <returns>MethodInfo, if found, otherwise null</returns>
        public static MethodInfo GetMethod(
            Type implementingType,
            string methodName)
        {
            return GetMethod(implementingType, methodName, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public, null, null, null);
        }

        /// <summary>
        /// Gets a MethodInfo that represents the method specified via methodName parameter.
        /// The method is search on the type itself and all the implemented interfaces.
        /// The search is done using
        ///      specified BindingFlags  
        ///      without specifying parameter types
        /// </summary>
        /// <param name="implementingType">Type on which the methods executed via reflection are implemented</param>
        /// <param name="methodName">Name of the method to get method info of</param>
        /// <param name="bindingAttr">Binding flags to search for/param>
        /// <returns>MethodInfo, if found, otherwise null</returns>
        public static MethodInfo GetMethod(
            Type implementingType,
            string methodName,
            BindingFlags bindingAttr)
        {
            return GetMethod(implementingType, methodName, bindingAttr, null, null, null);
        }

        /// <summary>
        /// Gets a MethodInfo that represents the public method specified via methodName parameter.
        /// The method is search on the type itself and all the implemented interfaces.
        /// The search is done using
        ///      BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public
        ///      with specified parameter types
        /// </summary>
        /// <param name="implementingType">Type on which the methods executed via reflection are implemented</param>
        /// <param name="methodName">Name of the method to get method info of</param>
        /// <param name="types">Types of method parameters</param>
        /// <returns>MethodInfo, if found, otherwise null</returns>
        public static MethodInfo GetMethod(
            Type implementingType,
            string methodName,
            Type[] types)
        {
            return GetMethod(implementingType, methodName, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public, null, types, null);
        }

        /// <summary>
        /// Gets a MethodInfo that represents the public method specified via methodName parameter.
        /// The method is search on the type itself and all the implemented interfaces.
        /// The search is done using
        ///      BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public
        ///      with specified parameter types
        ///      with specified ParameterModifiers
        /// </summary>
        /// <param name="implementingType">Type on which the methods executed via reflection are implemented</param>
        /// <param name="methodName">Name of the method to get method info of</param>
        /// <param name="types">Types of method parameters</param>
        /// <param name="modifiers">An array of ParameterModifier objects representing the attributes associated with the corresponding element in the types array. The default binder does not process this parameter</param>
        /// <returns>MethodInfo, if found, otherwise null</returns>
        public static MethodInfo GetMethod(
            Type implementingType,
            string methodName,
            Type[] types,
            ParameterModifier[] modifiers)
        {
            return GetMethod(implementingType, methodName, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public, null, types, modifiers);
        }

        /// <summary>
        /// Gets a MethodInfo that represents the public method specified via methodName parameter.
        /// The method is search on the type itself and all the implemented interfaces.
        /// The search is done using
        ///      specified BindingFlags
        ///      with specified parameter types
        /// </summary>
        /// <param name="implementingType">Type on which the methods executed via reflection are implemented</param>
        /// <param name="methodName">Name of the method to get method info of</param>
        /// <param name="bindingAttr">Binding flags to search for/param>
        /// <param name="types">Types of method parameters</param>
        /// <returns>MethodInfo, if found, otherwise null</returns>
        public static MethodInfo GetMethod(
            Type implementingType,
            string methodName,
            BindingFlags bindingAttr,
            Type[] types)
        {
            return GetMethod(implementingType, methodName, bindingAttr, null, types, null);
        }


        /// <summary>
        /// Gets a MethodInfo that represents the public method specified via methodName parameter.
        /// The method is search on the type itself and all the implemented interfaces.
        /// The search is done using
        ///      specified BindingFlags
        ///      with specified parameter types
        ///      with specified ParameterModifiers
        ///      with specified binder
        /// </summary>
        /// <param name="implementingType">Type on which the methods executed via reflection are implemented</param>
        /// <param name="methodName">Name of the method to get method info of</param>
        /// <param name="bindingAttr">Binding flags to search for/param>
        /// <param name="binder">An object that defines a set of methods and enables binding, which can involve selection of an overloaded method, coercion of argument types, and invocation of a member through reflection</param>
        /// <param name="types">Types of method parameters</param>
        /// <param name="modifiers">An array of ParameterModifier objects representing the attributes associated with the corresponding element in the types array. The default binder does not process this parameter</param>
        /// <returns>MethodInfo, if found, otherwise null</returns>
        public static MethodInfo GetMethod(
            Type implementingType,
            string methodName,
            BindingFlags bindingAttr,
            Binder binder,
            Type[] types,
            ParameterModifier[] modifiers)
        {
            // The lookup order and null rules match GetProperty: the type first, then its
            // interfaces, and the first non-null match wins. With types null, the name-only lookup
            // throws AmbiguousMatchException when overloads exist.
            return
                new Type[] { implementingType }.Union(implementingType.GetInterfaces())
                    .Select(type => types == null ? type.GetMethod(methodName, bindingAttr) : type.GetMethod(methodName, bindingAttr, binder, types, modifiers))
                    .Where(method => method != null)
                    .FirstOrDefault();
        }

        /// <summary>
        /// Gets an array of MethodInfo representing the methods specified via methodName parameter. 
        /// The methods are search on the type itself and all the implemented interfaces.
        /// The search is done using
        ///      BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public  
        /// </summary>
        /// <param name="implementingType">Type on which the methods executed via reflection are implemented</param>
        /// <returns>An array of method infos, in case of nothing resolved, an empty array</returns>
        public static MethodInfo[] GetMethods(
            Type implementingType)
        {
            return GetMethods(implementingType, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public);
        }


        /// <summary>
        /// Gets an array of MethodInfo representing the methods specified via methodName parameter.=
        /// The methods are search on the type itself and all the implemented interfaces.
        /// The search is done using
        ///      Search is done using specified BindingFlags
        /// </summary>
        /// <param name="implementingType">Type on which the methods executed via reflection are implemented</param>
        /// <param name="bindingAttr">Binding flags to search for/param>
        /// <returns>An array of method infos, in case of nothing resolved, an empty array</returns>
        public static MethodInfo[] GetMethods(
            Type implementingType,
            BindingFlags bindingAttr)
        {
            // Methods from the type and from each interface are concatenated, so the same method
            // can appear more than once. The result is empty when nothing matches.
            return
                new Type[] { implementingType }.Union(implementingType.GetInterfaces())
                    .SelectMany(type => type.GetMethods(bindingAttr))
                    .ToArray();
        }

        /// <summary>
        /// Gets a LINQ method
        /// </summary>
        /// <param name="methodName">Name of the LINQ method to get</param>
        /// <param name="genericMethodTypes">Types of LINQ method generic parameters</param>
        /// <param name="parameterTypes">Types of LINQ method parameters</param>
        /// <returns>MethodInfo, if found, otherwise Exception is thrown</returns>
        public static MethodInfo GetEnumerableMethod(
            string methodName,
            Type[] genericMethodTypes,
            Type[] parameterTypes)
        {
            // Overloads are told apart by closing each candidate generically and then comparing
            // its parameter types exactly and in order. genericMethodTypes must match every
            // candidate with this name in count and constraints, or MakeGenericMethod throws. If
            // no candidate matches, First throws InvalidOperationException instead of returning
            // null.
            return
                typeof(Enumerable)
                    .GetMethods(BindingFlags.Public | BindingFlags.Static)
                    .Where(x => x.Name == methodName)
                    .Select(x => x.MakeGenericMethod(genericMethodTypes))
                    .First(x => x.GetParameters()
                                .Select(y => y.ParameterType)
                                .SequenceEqual(parameterTypes));
        }

        /// <summary>
        /// Invokes the method
        /// </summary>
        /// <param name="method">The method</param>
        /// <param name="obj">The object to invoke the method on</param>
        /// <param name="parameters">Optional parameters to the method</param>
        /// <returns>The return value of the method</returns>
        public static object InvokeMethod(
            MethodInfo method,
            object obj,
            params object[] parameters)
        {
            try
            {
                return method.Invoke(obj, parameters);
            }
            catch (TargetInvocationException tie)
            {
                // With no inner exception there is nothing to unwrap, so the original exception is
                // rethrown unchanged.
                if (tie.InnerException == null)
                {
                    throw;
                }

                var ex = (Exception)tie;
                // Nested reflection wrappers are peeled so callers catch the invoked method's real
                // exception type.
                while (ex is TargetInvocationException &&
                       ex.InnerException != null)
                {
                    ex = ex.InnerException;
                }
                // "throw ex" restarts the unwrapped exception's stack trace at this point.
                throw ex;
            }
        }

        /// <summary>
        /// De-dupes ugly code for invoking LINQ methods
        /// </summary>
        /// <param name="enumerable">The enumerable</param>
        /// <param name="genericEnumerableType">The generic type to use</param>
        /// <param name="methodName">The name of the LINQ method</param>
        /// <param name="lambdaExpression">The lambda expression (selector, predicate, keySelector etc)</param>
        /// <returns>The resulting enumerable</returns>
        static IEnumerable InvokeEnumerableMethod(
            IEnumerable enumerable,
            Type genericEnumerableType,
            string methodName,
            LambdaExpression lambdaExpression)
        {
            // The element type comes from the lambda's single parameter, not from the collection.
            // The elements must therefore actually be of this type, or the invoke fails.
            Type enumerableType =
                lambdaExpression.Parameters.First().Type;

            Type genEnumerableType =
                genericEnumerableType.MakeGenericType(enumerableType);

            // The delegate type is built to match the compiled lambda. For example, a lambda from
            // Person to int gives Func<Person,int>, and the Enumerable method is closed over
            // <Person,int>.
            Type funcGenericType =
                typeof(Func<,>).MakeGenericType(enumerableType, lambdaExpression.ReturnType);

            // Every method routed here must take exactly two generic arguments, the source type
            // and the key or result type. Where takes only one, so it has its own path.
            return (IEnumerable)InvokeMethod(GetEnumerableMethod(methodName, new[] { enumerableType, lambdaExpression.ReturnType }, new[] { genEnumerableType, funcGenericType }),
                                             null,
                                             enumerable,
                                             lambdaExpression.Compile());
        }

        #region [  LINQ Methods  ]

        /// <summary>
        /// Cast(IEnumerable)
        /// </summary>
        /// <param name="enumerable">The enumerable</param>
        /// <param name="resultInnerType">The destination type</param>
        /// <returns>The resulting enumerable</returns>
        public static IEnumerable Cast(
            IEnumerable enumerable,
            Type resultInnerType)
        {
            Type genEnumerableType =
                typeof(IEnumerable);

            // Cast is non-generic on its input, so its parameter list is just the plain
            // IEnumerable and only the target type is supplied.
            MethodInfo methodInfo =
                GetEnumerableMethod(_castMethodName, new[] { resultInnerType }, new[] { genEnumerableType });

            return (IEnumerable)InvokeMethod(methodInfo, null, enumerable);
        }

        /// <summary>
        /// Select(Expression<Func<T, TResult>)
        /// </summary>
        /// <param name="enumerable">The enumerable</param>
        /// <param name="lambdaExpression">The selector lambda expression</param>
        /// <returns>The resulting enumerable</returns>
        public static IEnumerable Select(
            IEnumerable enumerable,
            LambdaExpression lambdaExpression)
        {
            return InvokeEnumerableMethod(enumerable,
                                          typeof(IEnumerable<>),
                                          _selectMethodName,
                                          lambdaExpression);
        }

        /// <summary>
        /// Where(Expression<Func<T, bool>)
        /// </summary>
        /// <param name="enumerable">The enumerable</param>
        /// <param name="lambdaExpression">The predicate lambda expression</param>
        /// <returns>The resulting enumerable</returns>
        public static IEnumerable Where(
            IEnumerable enumerable,
            LambdaExpression lambdaExpression)
        {
            // The null check has to come before the lambda's parameters are read, otherwise a
            // NullReferenceException would be thrown instead of ArgumentNullException.
            if (lambdaExpression == null) throw new ArgumentNullException("lambdaExpression");

            Type enumerableType =
                lambdaExpression.Parameters.First().Type;

            Type genEnumerableType =
                typeof(IEnumerable<>).MakeGenericType(enumerableType);

            Type funcGenericType =
                typeof(Func<,>).MakeGenericType(enumerableType, lambdaExpression.ReturnType);

            // Where is closed over the element type only, so it cannot share the two-argument path
            // in InvokeEnumerableMethod.
            return (IEnumerable)InvokeMethod(GetEnumerableMethod(_whereMethodName, new[] { enumerableType }, new[] { genEnumerableType, funcGenericType }),
                                             null,
                                             enumerable,
                                             lambdaExpression.Compile());
        }

        /// <summary>
        /// OrderBy(Expression<Func<T, K>)
        /// </summary>
        /// <param name="enumerable">The enumerable</param>
        /// <param name="lambdaExpression">The key selector lambda expression</param>
        /// <returns>The resulting enumerable</returns>
        public static IEnumerable OrderBy(
            IEnumerable enumerable,
            LambdaExpression lambdaExpression)
        {
            return InvokeEnumerableMethod(enumerable,
                                          typeof(IEnumerable<>),
                                          _orderByMethodName,
                                          lambdaExpression);
        }

        /// <summary>
        /// OrderByDescending(Expression<Func<T, K>)
        /// </summary>
        /// <param name="enumerable">The enumerable</param>
        /// <param name="lambdaExpression">The key selector lambda expression</param>
        /// <returns>The resulting enumerable</returns>
        public static IEnumerable OrderByDescending(
            IEnumerable enumerable,
            LambdaExpression lambdaExpression)
        {
            return InvokeEnumerableMethod(enumerable,
                                          typeof(IEnumerable<>),
                                          _orderByDescendingMethodName,
                                          lambdaExpression);
        }

        /// <summary>
        /// ThenBy(Expression<Func<T, K>)
        /// </summary>
        /// <param name="enumerable">The enumerable</param>
        /// <param name="lambdaExpression">The key selector lambda expression</param>
        /// <returns>The resulting enumerable</returns>
        public static IEnumerable ThenBy(
            IEnumerable enumerable,
            LambdaExpression lambdaExpression)
        {
            // The source must already be the result of OrderBy or OrderByDescending for the same
            // element type, because the parameter is matched as IOrderedEnumerable<T>.
            return InvokeEnumerableMethod(enumerable,
                                          typeof(IOrderedEnumerable<>),
                                          _thenByMethodName,
                                          lambdaExpression);
        }

        /// <summary>
        /// ThenByDescending(Expression<Func<T, K>)
        /// </summary>
        /// <param name="enumerable">The enumerable</param>
        /// <param name="lambdaExpression">The key selector lambda expression</param>
        /// <returns>The resulting enumerable</returns>
        public static IEnumerable ThenByDescending(
            IEnumerable enumerable,
            LambdaExpression lambdaExpression)
        {
            // As with ThenBy, the input must be an IOrderedEnumerable of the lambda's parameter
            // type.
            return InvokeEnumerableMethod(enumerable,
                                          typeof(IOrderedEnumerable<>),
                                          _thenByDescendingMethodName,
                                          lambdaExpression);
        }

        #endregion

        #endregion

        #region Name Extraction
        /// <summary>
        /// Gets the name of the member.
        /// </summary>
        /// <param name="expression">The expression.</param>
        /// <returns>The extracted name.</returns>
        public static string GetMemberName(Expression<Func<object>> expression)
        {
            return GetMemberName(expression as LambdaExpression);
        }

        /// <summary>
        /// Gets the name of the member.
        /// </summary>
        /// <param name="expression">The expression.</param>
        /// <returns>The extracted name.</returns>
        public static string GetMemberName(Expression<Action> expression)
        {
            return GetMemberName(expression as LambdaExpression);
        }

        /// <summary>
        /// Gets the name of the member.
        /// </summary>
        /// <param name="expression">The expression.</param>
        /// <returns>The extracted name.</returns>
        public static string GetMemberName(LambdaExpression expression)
        {
            // A null expression gives an empty name instead of throwing.
            return expression != null ? GetMemberName(expression.Body) : string.Empty;
        }

        /// <summary>
        /// Returns the member name of the expression.
        /// </summary>
        /// <param name="expression">The expression to be processed.</param>
        /// <returns>The member name.</returns>
        [SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
        static string GetMemberName(Expression expression)
        {
            MemberInfo memberInfo = null;

            // Conversions are unwrapped first. Boxing a value-type member into object shows up as
            // Convert, and that would otherwise hide the member.
            var unaryExpression = expression as UnaryExpression;
            if (unaryExpression != null)
                return GetMemberName(unaryExpression.Operand);

            if (expression is MemberExpression)
                memberInfo = ((MemberExpression)expression).Member;
            else if (expression is MethodCallExpression)
                memberInfo = ((MethodCallExpression)expression).Method;

            // Any other expression shape, such as a constant or a binary expression, gives an
            // empty string.
            return memberInfo != null ? memberInfo.Name : string.Empty;
        }

        #endregion
    }
}
