/*
 * Attribute that records a type string and a MethodType, both held in private properties set only
 * by the constructor.
 */
using System;

namespace SelneTro.Client
{
    class VisualizationExtensionAttribute : Attribute
    {
        string Type { get; set; }
        private MethodType MethodType { get; set; }
        public VisualizationExtensionAttribute(string type, MethodType methodType)
        {
            Type = type;
            MethodType = methodType;
        }

    }
}
