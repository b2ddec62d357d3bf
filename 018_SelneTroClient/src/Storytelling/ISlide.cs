namespace SelneTro.Client.Storytelling
{
    using global::System;
    using global::System.Collections;
    using global::System.Collections.Generic;
    using global::System.Linq;
    using global::System.Threading.Tasks;
    using global::Newtonsoft.Json;
    using global::SelneTro.JsonRpc;
    using global::Garvovex.Engine;
    using global::Garvovex.Engine.Communication;

    /// <summary>Deprecating client specific functionality. Use GenericObject methods.</summary>
    public partial interface ISlide
    {
        /// <summary>Deprecating client specific functionality. Use GenericObject methods.</summary>
        [Obsolete("Deprecating client specific functionality. Use GenericObject methods.")]
        [VisualizationExtension("slideitem", MethodType.Sync)]
        ISlideItem GetSlideItem(string id);
        /// <summary>Deprecating client specific functionality. Use GenericObject methods.</summary>
        [Obsolete("Deprecating client specific functionality. Use GenericObject methods.")]
        [VisualizationExtension("slideitem", MethodType.Async)]
        System.Threading.Tasks.Task<ISlideItem> GetSlideItemAsync(string id);
        /// <summary>Deprecating client specific functionality. Use GenericObject methods.</summary>
        [Obsolete("Deprecating client specific functionality. Use GenericObject methods.")]
        [VisualizationExtension("slideitem", MethodType.Async)]
        System.Threading.Tasks.Task<ISlideItem> GetSlideItemAsync(Garvovex.Engine.AsyncHandle asyncHandle, string id);
        /// <summary>Deprecating client specific functionality. Use GenericObject methods.</summary>
        [Obsolete("Deprecating client specific functionality. Use GenericObject methods.")]
        [VisualizationExtension("slideitem", MethodType.Async)]
        ISlideItem CreateSlideItem(string id = null, SlideItemProperties properties = null);
        /// <summary>Deprecating client specific functionality. Use GenericObject methods.</summary>
        [Obsolete("Deprecating client specific functionality. Use GenericObject methods.")]
        [VisualizationExtension("slideitem", MethodType.Async)]
        System.Threading.Tasks.Task<ISlideItem> CreateSlideItemAsync(string id = null, SlideItemProperties properties = null);
        /// <summary>Deprecating client specific functionality. Use GenericObject methods.</summary>
        [Obsolete("Deprecating client specific functionality. Use GenericObject methods.")]
        [VisualizationExtension("slideitem", MethodType.Async)]
        System.Threading.Tasks.Task<ISlideItem> CreateSlideItemAsync(Garvovex.Engine.AsyncHandle asyncHandle, string id = null, SlideItemProperties properties = null);
    }
}
