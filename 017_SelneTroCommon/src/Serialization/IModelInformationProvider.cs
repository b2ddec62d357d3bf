/*
 * Reports the model object interface type and the collection of model class types.
 */
namespace SelneTro.Common.Serialization
{
    using System;
    using System.Collections.Generic;

    public interface IModelInformationProvider
    {
        Type ModelObjectInterfaceType { get; }

        IEnumerable<Type> ModelClasses { get; }
    }
}
