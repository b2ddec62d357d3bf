using Newtonsoft.Json;
using System.Collections.Generic;
using System.Threading.Tasks;
using Garvovex.Engine.Communication.IO;

namespace Garvovex.Engine
{
    /// <summary>
    /// An instance of the GenericDimension class, is created with the method <see cref="App.CreateSessionObjectAsync"/> 
    /// or as a child of its parent object (dimension are normally not children of other objects but see below
    /// <see cref="IGenericObject"/>).
    /// <br/>
    /// <br/>
    /// <h3>Special exceptions for this generic object</h3>
    /// <br/>
    /// <br/>
    /// See <see cref="GenericObject"/> for base class definition
    /// <br/>
    /// <br/>
    ///</summary> 
    public interface IGenericDimension : IPropertyContainer, IQixClassBase, System.IDisposable, IChangeNotifier
    {
        /// <summary>
        /// Returns a structure <see cref="GenericDimensionLayout"/> .
        /// </summary>
        /// <see cref="GetLayoutAsync"/>
        GenericDimensionLayout GetLayout();
        /// <summary>
        /// Async version of <see cref="GetLayout"/>
        /// </summary> 
        /// <see cref="GetLayout"/>
        Task<GenericDimensionLayout> GetLayoutAsync();
        /// <see cref="GetLayout()"/>
        /// <see cref="GetLayoutAsync"/>
        Task<GenericDimensionLayout> GetLayoutAsync(AsyncHandle asyncHandle);

        /// <summary>
        /// Applies a set of patches on the properties model. This method will trigger an update of the
        /// layout if the properties are modified and a valid <c>qStateName</c> is specified.
        /// <br/>
        /// <br/>Throws an exception if the layout update fails.
        /// <br/>
        /// <br/>This method may only be used by the creator of the object (i.e same JSON-RPC connection).
        /// </summary>
        /// <remarks>
        /// <code>
        /// var nKeysProp = (IVariableProperties)_variableNKeys.GetPropertiesAsync().Result;
        /// NxPatch[] nKeysPatch =
        /// {
        ///     new NxPatch{ Op = NxPatchOperation.Replace, Path = "/qNum", Value =  "124"},
        ///     new NxPatch{ Op = NxPatchOperation.Replace, Path = "/qInfo/qId", Value =  "VariableNKeys2" },
        ///     new NxPatch{ Op = NxPatchOperation.Replace, Path = "/qName", Value =  "NKeys2" }
        /// };
        /// _variableNKeys.ApplyPatchesAsync(nKeysPatch);
	    /// </code>
        /// </remarks>
        /// <param name="patches">The list of patches to apply (as defined in http://tools.ietf.org/html/rfc6902).
        /// Make sure to also apply the change to <c>qEnigmaModification</c> if you modify <c>qHyperCubeDef</c>.</param>
        /// <see cref="ApplyPatchesAsync"/>
        void ApplyPatches([QixName("qPatches")]IEnumerable<NxPatch> patches);
        /// <summary>
        /// Async version of <see cref="ApplyPatches"/>
        /// </summary> 
        /// <see cref="ApplyPatches"/>
        Task ApplyPatchesAsync([QixName("qPatches")]IEnumerable<NxPatch> patches);
        /// <see cref="ApplyPatches(IEnumerable{NxPatch})"/>
        /// <see cref="ApplyPatchesAsync"/>
        Task ApplyPatchesAsync(AsyncHandle asyncHandle, [QixName("qPatches")]IEnumerable<NxPatch> patches);

        /// <summary>
        /// Sets new values for the properties, completely replacing all the old properties.It is possible to
        /// set properties that define the layout, state name, etc.
        /// <br/>
        /// <br/>
        /// Invalid <c>qInfo</c> or <c>qHyperCubeDef</c> will generate an error message and the properties are
        /// not changed.
        /// <br/>
        /// Invalid layout definition, for example not existing fields or measures, also
        /// generate an error message. The properties are modified, but the layout is not and the object can
        /// not be evaluated nor calculated. This error can also occur if (a) an inline table is modified and
        /// the table header does not match the existing (like an added or removed field or wrong header
        /// name), (b) a source table does not exists, (c) an association is no longer valid.
        /// <br/>
        /// <br/>
        /// There might be other changes to the properties that causes the layout the be incompatible with
        /// Garvovex Sense charts and GarvovexView Desktop, for example changed selection state name or definition
        /// of direct discovery. Normally this is not likely to happen.
        /// </summary>
        /// <param name="prop">New properties for the generic dimension object.</param>
        /// <see cref="SetPropertiesAsync"/>
        void SetProperties([QixName("qProp")]GenericDimensionProperties prop);
        /// <summary>
        /// Async version of <see cref="SetProperties"/> 
        /// </summary>
        /// <see cref="SetProperties"/>
        Task SetPropertiesAsync([QixName("qProp")]GenericDimensionProperties prop);
        /// <see cref="SetProperties(GenericDimensionProperties)"/>
        /// <see cref="SetPropertiesAsync"/>
        Task SetPropertiesAsync(AsyncHandle asyncHandle, [QixName("qProp")]GenericDimensionProperties prop);
        /// <summary>
        /// Returns a structure <see cref="GenericDimensionProperties"/> .
        /// </summary>
        /// <see cref="GetPropertiesAsync"/>
        GenericDimensionProperties GetProperties();
        /// <summary>
        /// Async version of <see cref="GetProperties"/>
        /// </summary> 
        /// <see cref="GetProperties"/>
        Task<GenericDimensionProperties> GetPropertiesAsync();
        /// <see cref="GetProperties()"/>
        /// <see cref="GetPropertiesAsync"/>
        Task<GenericDimensionProperties> GetPropertiesAsync(AsyncHandle asyncHandle);
        /// <summary>
        /// Returns a structure <see cref="NxInfo"/> .
        /// </summary>
        /// <see cref="GetInfoAsync"/>
        NxInfo GetInfo();
        /// <summary>
        /// Async version of <see cref="GetInfo"/>
        /// </summary> 
        /// <see cref="GetInfo"/>
        Task<NxInfo> GetInfoAsync();
        /// <see cref="GetInfo()"/>
        /// <see cref="GetInfoAsync"/>
        Task<NxInfo> GetInfoAsync(AsyncHandle asyncHandle);
        /// <see cref="GetInfoAsync"/>
        Task<T> GetInfoAsync<T>(AsyncHandle asyncHandle, System.Func<Response, T> onResult);
        /// <summary>
        /// Returns a structure <see cref="NxLibraryDimensionDef"/> .
        /// </summary>
        /// <see cref="GetGenericDimensionAsync"/>
        [QixName("GetDimension")]
        NxLibraryDimensionDef GetGenericDimension();
        /// <summary>
        /// Async version of <see cref="GetGenericDimension"/>
        /// </summary> 
        /// <see cref="GetGenericDimension"/>
        [QixName("GetDimension")]
        Task<NxLibraryDimensionDef> GetGenericDimensionAsync();
        /// <see cref="GetGenericDimension()"/>
        /// <see cref="GetGenericDimensionAsync"/>
        [QixName("GetDimension")]
        Task<NxLibraryDimensionDef> GetGenericDimensionAsync(AsyncHandle asyncHandle);
        /// <see cref="GetGenericDimensionAsync"/>
        [QixName("GetDimension")]
        Task<T> GetGenericDimensionAsync<T>(AsyncHandle asyncHandle, System.Func<Response, T> onResult);
        /// <summary>
        /// Returns a list of <see cref="NxLinkedObjectInfo"/> .
        /// </summary>
        /// <see cref="GetLinkedObjectsAsync"/>
        IEnumerable<NxLinkedObjectInfo> GetLinkedObjects();
        /// <summary>
        /// Async version of <see cref="GetLinkedObjects"/>
        /// </summary> 
        /// <see cref="GetLinkedObjects"/>
        Task<IEnumerable<NxLinkedObjectInfo>> GetLinkedObjectsAsync();
        /// <see cref="GetLinkedObjects()"/>
        /// <see cref="GetLinkedObjectsAsync"/>
        Task<IEnumerable<NxLinkedObjectInfo>> GetLinkedObjectsAsync(AsyncHandle asyncHandle);
        /// <see cref="GetLinkedObjectsAsync"/>
        Task<T> GetLinkedObjectsAsync<T>(AsyncHandle asyncHandle, System.Func<Response, T> onResult);

        /// <summary>
        /// Publishes the dimension. This method works in Garvovex Sense only, and the object has to be a master
        /// dimension. The object has to have an Id defined.
        /// <br/>
        /// <br/>
        /// The type of the object is changed from GenericDimension to MasterDimension.
        /// <br/>
        /// <br/>
        /// Possible error codes are:
        /// <list type="table">
        /// <listheader>
        /// <term>Error message</term>
        /// <description>Description</description>
        /// </listheader>
        /// <item>
        /// <term>"Need to be of type Dimension" </term>
        /// <description>Object is not a master dimension </description>
        /// </item>
        /// </list>
        /// </summary>
        /// <see cref="PublishAsync"/>
        void Publish();
        /// <summary>
        /// Async version of <see cref="Publish"/> 
        /// </summary>
        /// <see cref="Publish"/>
        Task PublishAsync();
        /// <see cref="Publish()"/>
        /// <see cref="PublishAsync"/>
        Task PublishAsync(AsyncHandle asyncHandle);
        /// <summary>
        /// Un-publishes the dimension. This method works in Garvovex Sense only, and the object has to be a master
        /// dimension. The object has to have an Id defined.
        /// <br/>
        /// <br/>
        /// The type of the object is changed from MasterDimension to GenericDimension.
        /// <br/>
        /// <br/>Possible error codes are:
        /// <list type="table">
        /// <listheader>
        /// <term>Error message</term>
        /// <description>Description</description>
        /// </listheader>
        /// <item>
        /// <term>"Need to be of type Dimension"</term>
        /// <description>Object is not a master dimension </description>
        /// </item>
        /// </list>
        /// </summary>
        /// <see cref="UnPublishAsync"/>
        void UnPublish();
        /// <summary>
        /// Async version of <see cref="UnPublish"/> 
        /// </summary>
        /// <see cref="UnPublish"/>
        Task UnPublishAsync();
        /// <see cref="UnPublish()"/>
        /// <see cref="UnPublishAsync"/>
        Task UnPublishAsync(AsyncHandle asyncHandle);
        /// <summary>
        /// Approves the published dimension. This method works in Garvovex Sense only, and the object has to be a
        /// master dimension and already published. The object has to have an Id defined.
        /// <br/>
        /// <br/>
        /// The type of the object is NOT changed, the approval does not only apply to dimensions but also to
        /// measures.
        /// <br/>
        /// <br/>
        /// Possible error codes are:
        /// <list type="table">
        /// <listheader>
        /// <term>Error message</term>
        /// <description>Description</description>
        /// </listheader>
        /// <item>
        /// <term>"Need to be of type Dimension" </term>
        /// <description>Object is not a master dimension </description>
        /// </item>
        /// <item>
        /// <term>"Is not published" </term>
        /// <description>Object is not published </description>
        /// </item>
        /// </list>
        /// </summary>
        /// <see cref="ApproveAsync"/>
        void Approve();
        /// <summary>
        /// Async version of <see cref="Approve"/> 
        /// </summary>
        /// <see cref="Approve"/>
        Task ApproveAsync();
        /// <see cref="Approve()"/>
        /// <see cref="ApproveAsync"/>
        Task ApproveAsync(AsyncHandle asyncHandle);
        /// <summary>
        /// Un-approves the published dimension. This method works in Garvovex Sense only, and the object has to be
        /// a master dimension and already published. The object has to have an Id defined.
        /// <br/>
        /// <br/>
        /// The type of the object is NOT changed, the approval does not only apply to dimensions but also to
        /// measures.
        /// <br/>
        /// <br/>Possible error codes are:
        /// <list type="table">
        /// <listheader>
        /// <term>Error message</term>
        /// <description>Description</description>
        /// </listheader>
        /// <item>
        /// <term>"Need to be of type Dimension" </term>
        /// <description>Object is not a master dimension </description>
        /// </item>
        /// <item>
        /// <term>"Is not published" </term>
        /// <description>Object is not published </description>
        /// </item>
        /// </list>
        /// </summary>
        /// <see cref="UnApproveAsync"/>
        void UnApprove();
        /// <summary>
        /// Async version of <see cref="UnApprove"/> 
        /// </summary>
        /// <see cref="UnApprove"/>
        Task UnApproveAsync();
        /// <see cref="UnApprove()"/>
        /// <see cref="UnApproveAsync"/>
        Task UnApproveAsync(AsyncHandle asyncHandle);

        /// <summary>
        /// Used to step through a cycle dimension (see
        /// ExplicitType.CYCLE). The new active field is returned in <c>qActiveField</c>. This method only
        /// works on a cyclic dimensions, no other.
        /// <br/>
        /// <br/>A value of 1 or -1 in <c>qStep</c>, indicate that the method should step to the next or
        /// previous field that is not used in another dimension in the same cycle.
        /// <br/>
        /// <br/>A value of 0 in <c>qStep</c> indicate that the method should step to the next or previous
        /// field that is not used in another dimension in the same cycle, only taking the associations and
        /// selections into account.
        /// <br/>
        /// <br/>
        /// The new method <see cref="SetActiveField"/> is in many cases a better alternative, as it sets
        /// the field directly.
        /// </summary>
        /// <param name="step">1 or -1 to step to next or previous field.In practice, the method
        /// sets ActiveField to ActiveField+qStep.
        /// </param>
        /// <see cref="StepCycleAsync"/>
        void StepCycle([QixName("qStep")]int step);
        /// <summary>
        /// Async version of <see cref="StepCycle"/> 
        /// </summary>
        /// <see cref="StepCycle"/>
        Task StepCycleAsync([QixName("qStep")]int step);
        /// <see cref="StepCycle(int)"/>
        /// <see cref="StepCycleAsync"/>
        Task StepCycleAsync(AsyncHandle asyncHandle, [QixName("qStep")]int step);

        /// <summary>
        /// Sets the active field for a cyclic dimension (see
        /// ExplicitType.CYCLE). This method only works on a cyclic dimensions, no other.
        /// <br/>
        /// <br/>The new method is in many cases a better alternative than the method <see
        /// cref="StepCycle"/>, as sets the field directly.
        /// <br/>
        /// <br/>Note: It is not guaranteed that the specified active field is set, in some cases a field from
        /// another table will be chosen instead.
        /// </summary>
        /// <param name="ix">Index of field. ix should be an index to a field name in qDim for the master
        /// dimension or called generic dimension. The index is zero based.
        /// </param>
        /// <see cref="SetActiveFieldAsync"/>
        void SetActiveField([QixName("qIx")]int ix);
        /// <summary>
        /// Async version of <see cref="SetActiveField"/> 
        /// </summary>
        /// <see cref="SetActiveField"/>
        Task SetActiveFieldAsync([QixName("qIx")]int ix);
        /// <see cref="SetActiveField(int)"/>
        /// <see cref="SetActiveFieldAsync"/>
        Task SetActiveFieldAsync(AsyncHandle asyncHandle, [QixName("qIx")]int ix);
        /// <summary>Returns an int
        /// <br/>
        /// <br/> For a cyclic dimension, the method returns the index of the active field within qDim.
        /// <br/>
        /// <br/> For a drilldown dimension, the method returns if this dimension is active.
        /// <br/>
        /// <br/>This method only works on a cyclic dimensions.
        /// </summary>
        /// <see cref="GetActiveFieldAsync"/>
        int GetActiveField();
        /// <summary>
        /// Async version of <see cref="GetActiveField"/>
        /// </summary> 
        /// <see cref="GetActiveField"/>
        Task<int> GetActiveFieldAsync();
        /// <summary>
        /// Async version of <see cref="GetActiveField"/>
        /// </summary>
        /// <see cref="GetActiveField"/>
        Task<int> GetActiveFieldAsync(AsyncHandle asyncHandle);
        /// <see cref="GetActiveFieldAsync"/>
        Task<T> GetActiveFieldAsync<T>(AsyncHandle asyncHandle, System.Func<Response, T> onResult);
        /// <summary>
        /// Properties returned by the <see cref="GetPropertiesAsync"/> method and sent
        /// to the <see cref="SetPropertiesAsync"/> 
        /// </summary>
        /// <see cref="GetPropertiesAsync"/>
        /// <see cref="SetPropertiesAsync"/>
        GenericDimensionProperties Properties { get; set; }
        /// <summary>
        /// Layout returned by the <see cref="GetLayoutAsync"/> method.
        /// </summary>
        /// <see cref="GetLayoutAsync"/>
        GenericDimensionLayout Layout { get; }

    }
}
