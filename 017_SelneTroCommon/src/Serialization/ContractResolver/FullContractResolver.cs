using System;
using Newtonsoft.Json.Serialization;

namespace SelneTro.Common.Serialization.ContractResolver
{
    /// <summary>
    /// Resolves each type's contract through the type resolver, so a requested type is read and
    /// written as the type that stands in its place.
    /// </summary>
    internal class FullContractResolver : DefaultContractResolver
    {
        private readonly ITypeResolver _typeResolver;

        public FullContractResolver(ITypeResolver typeResolver)
        {
            _typeResolver = typeResolver;
        }

        protected override JsonContract CreateContract(Type objectType)
        {
            return base.CreateContract(_typeResolver.GetType(objectType));
        }
    }
}
