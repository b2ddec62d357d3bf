using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;
using SelneTro.ExtendedFramework.Extensions;

namespace SelneTro.ExtendedFramework.Reflection
{
    /// <summary>
    /// Extended support to facilitate building types on the fly
    /// </summary>
    public static class TypeBuilderSupport
    {
        /// <summary>
        /// Creates a new type builder to support run time defined class external accessibility
        /// </summary>
        /// <param name="assemblyName">The name of the assembly</param>
        /// <param name="moduleName">The name the module</param>
        /// <param name="typeName">The name of the type</param>
        /// <returns>The TypeBuilder</returns>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "Assembly Builder will get disposed when module and type get disposed")]
        public static TypeBuilder CreateType(string assemblyName, string moduleName, string typeName)
        {
            var appDomain = AppDomain.CurrentDomain;

            // Each call defines a new run-only dynamic assembly in the current AppDomain. That
            // assembly cannot be saved or unloaded, so calling this repeatedly keeps adding
            // assemblies.
            var typeBuilder = appDomain
                .DefineDynamicAssembly(new AssemblyName(assemblyName),
                                       AssemblyBuilderAccess.Run)
                .DefineDynamicModule(moduleName)
                .DefineType(typeName, TypeAttributes.Public);

            // The public parameterless constructor lets the finished type be created with
            // Activator.CreateInstance.
            typeBuilder.DefineDefaultConstructor(MethodAttributes.Public);

            return typeBuilder;
        }

        /// <summary>
        /// Creates a custom attribute builder
        /// </summary>
        /// <param name="attributeType">The type of the attribute</param>
        /// <param name="parameterTypes">The parameter types to resolve constructor info</param>
        /// <param name="parameterValues">The parameter values to pass to constructor info</param>
        /// <returns>The custom attribute builder</returns>
        public static CustomAttributeBuilder CreateCustomAttribute(Type attributeType, Type[] parameterTypes, object[] parameterValues)
        {
            // GetConstructor finds only public instance constructors whose parameter types match
            // exactly.
            var constructorInfo = attributeType.GetConstructor(parameterTypes);
            if (constructorInfo == null)
            {
                string parameterTypeNames = string.Join(", ", parameterTypes.Select(x => x.FullName));
                // The message text contains a literal "$" before the parameter type list.
                throw new ArgumentException(Format.AsInvariant($"Failed to find constructor in {attributeType.FullName}, with parameter types ${parameterTypeNames}"));
            }
            // parameterValues must line up with parameterTypes by count and type, or the
            // CustomAttributeBuilder constructor throws.
            return new CustomAttributeBuilder(constructorInfo, parameterValues);
        }

        /// <summary>
        /// Adds an attribute on a type builder
        /// </summary>
        /// <param name="typeBuilder">The type builder</param>
        /// <param name="attributeType">The type of the attribute</param>
        /// <param name="parameterTypes">The parameter types to resolve constructor info</param>
        /// <param name="parameterValues">The parameter values to pass to constructor info</param>
        public static void AddAttribute(this TypeBuilder typeBuilder, Type attributeType, Type[] parameterTypes, object[] parameterValues)
        {
            typeBuilder.SetCustomAttribute(CreateCustomAttribute(attributeType, parameterTypes, parameterValues));
        }

        /// <summary>
        /// Adds interface to type builder and creates all of the interface defined properties with accessibility as passed into CreateType method
        /// </summary>
        /// <param name="typeBuilder">The dynamically defined assembly type to add interface to</param>
        /// <param name="interfaceType">The interface type</param>
        /// <param name="attributeBuilder">The custom attribute builder used on created properties</param>
        public static void AddInterfaceAndProperties(this TypeBuilder typeBuilder, Type interfaceType, CustomAttributeBuilder attributeBuilder = null)
        {
            typeBuilder.AddInterfaceImplementation(interfaceType);

            // Properties declared on interfaceType and on each of its base interfaces are created,
            // since GetProperties on an interface type does not include inherited ones.
            foreach (var type in new[] { interfaceType }.Concat(interfaceType.GetInterfaces()))
            {
                foreach (var property in type.GetProperties())
                {
                    CreateAutoImplementedProperty(typeBuilder, property.Name, property.PropertyType, attributeBuilder, type);
                }
            }
        }

        /// <summary>
        /// Creates an auto implemented property with optional backing field and backing property
        /// </summary>
        /// <param name="typeBuilder">The TypeBuilder</param>
        /// <param name="propertyName">The of the property to create</param>
        /// <param name="propertyType">The type of the property to create</param>
        /// <param name="customAttributeBuilder">The optional custom attribute builder for the property</param>
        /// <param name="typeToOverride">The optional type to override get/set method from</param>
        public static void CreateAutoImplementedProperty(this TypeBuilder typeBuilder, string propertyName, Type propertyType, CustomAttributeBuilder customAttributeBuilder = null, Type typeToOverride = null)
        {
            // The backing field is named "_" plus the property name. Creating two properties with
            // the same name on one builder defines duplicate members.
            var field = typeBuilder.DefineField("_" + propertyName,
                                                propertyType,
                                                FieldAttributes.Private);

            var property = typeBuilder.DefineProperty(propertyName,
                                                      PropertyAttributes.HasDefault,
                                                      propertyType,
                                                      null);
            if (customAttributeBuilder != null)
            {
                property.SetCustomAttribute(customAttributeBuilder);
            }

            // The accessors are Virtual so they can satisfy interface methods through
            // DefineMethodOverride. Without this, the type fails when CreateType is called.
            var getMethodBuilder = typeBuilder.DefineMethod("get_" + propertyName,
                                                            MethodAttributes.Public |
                                                            MethodAttributes.SpecialName |
                                                            MethodAttributes.HideBySig |
                                                            MethodAttributes.Virtual,
                                                            propertyType,
                                                            Type.EmptyTypes);

            var getIlGenerator = getMethodBuilder.GetILGenerator();
            // The getter pushes this, loads the field and returns it.
            getIlGenerator.Emit(OpCodes.Ldarg_0);
            getIlGenerator.Emit(OpCodes.Ldfld, field);
            getIlGenerator.Emit(OpCodes.Ret);


            var setMethodBuilder = typeBuilder.DefineMethod("set_" + propertyName,
                                                            MethodAttributes.Public |
                                                            MethodAttributes.SpecialName |
                                                            MethodAttributes.HideBySig |
                                                            MethodAttributes.Virtual,
                                                            null,
                                                            new[] { propertyType });

            var setIlGenerator = setMethodBuilder.GetILGenerator();
            // The setter pushes this and the value, then stores the value into the field.
            setIlGenerator.Emit(OpCodes.Ldarg_0);
            setIlGenerator.Emit(OpCodes.Ldarg_1);
            setIlGenerator.Emit(OpCodes.Stfld, field);
            setIlGenerator.Emit(OpCodes.Ret);

            property.SetGetMethod(getMethodBuilder);
            property.SetSetMethod(setMethodBuilder);

            // Interface methods get an explicit override link. typeToOverride must declare a
            // public getter, or ArgumentException is thrown; the setter is linked only when
            // typeToOverride declares one.
            if (typeToOverride != null)
            {
                var getMethod = typeToOverride.GetMethod("get_" + propertyName);
                if (getMethod == null) throw new ArgumentException(Format.AsInvariant($"Type {typeToOverride.FullName} does not contain an overrideable method get_{propertyName}"));
                var setMethod = typeToOverride.GetMethod("set_" + propertyName);

                typeBuilder.DefineMethodOverride(getMethodBuilder, getMethod);
                if (setMethod != null) typeBuilder.DefineMethodOverride(setMethodBuilder, setMethod);
            }
        }
    }
}
