using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Garvovex.Engine;
using Garvovex.Engine.Communication;
using Garvovex.Engine.Communication.IO;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
	#region Structure UndoInfo

	/// <summary>
	/// Holds undo and redo step counts as a layout value; UndoInfoDef is its properties
	/// counterpart.
	/// </summary>
	[JsonObject(MemberSerialization.OptIn)]
	[ValueClass()]
	[LayoutFor("Garvovex.Engine.UndoInfoDef")]
	public class UndoInfo: AbstractStructure, IUndoInfo
	{
		/// <summary>
		/// Undo size (amount of steps in undo buffer)
		/// </summary>
		[JsonProperty("qUndoCount")]
		public int UndoCount { get { return Get<int>("qUndoCount"); } set { Set<int>("qUndoCount", value); } }

		/// <summary>
		/// Redo size (amount of steps in redo buffer)
		/// </summary>
		[JsonProperty("qRedoCount")]
		public int RedoCount { get { return Get<int>("qRedoCount"); } set { Set<int>("qRedoCount", value); } }

		#region Constructors

		public UndoInfo()
		{
		}

		#endregion
	}

    #endregion

	#region Structure UndoInfoDef

	/// <summary>
	/// Properties for UndoInfo. It has no members of its own.
	/// </summary>
	[JsonObject(MemberSerialization.OptIn)]
	[ValueClass()]
	[PropertiesFor("Garvovex.Engine.UndoInfo")]
	public class UndoInfoDef: AbstractStructure, IUndoInfoDef
	{

		#region Constructors

		public UndoInfoDef()
		{
		}

		#endregion
	}

    #endregion

	#region Structure ValueExpression

	/// <summary>
	/// Marked as properties for System.Double; the implicit conversions below let a double or a
	/// string stand where a ValueExpression is expected.
	/// </summary>
	[JsonObject(MemberSerialization.OptIn)]
	[ValueClass()]
	[PropertiesFor("System.Double")]
	public class ValueExpression: AbstractStructure, IValueExpression
	{
		/// <summary>
		/// Expression
		/// </summary>
		[JsonProperty("qExpr")]
		public string Expr { get { return Get<string>("qExpr"); } set { Set<string>("qExpr", value); } }

		#region Constructors

		public ValueExpression()
		{
		}

		#endregion

		#region implicit and explicit conversions

		public static implicit operator ValueExpression(double value)
		{
			// Prefixes '=' so the text is a constant expression, with invariant culture so the
			// decimal point is always '.'. For example, 3.5 becomes "=3.5" whatever the thread
			// culture; the double conversion below relies on this leading character.
			return new ValueExpression { Expr = '=' + value.ToString(System.Globalization.CultureInfo.InvariantCulture) };
		}

		public static implicit operator ValueExpression(string value)
		{
			// The string is stored unchanged, so it is sent as written; no '=' is added here.
			return new ValueExpression { Expr = value };
		}

		/// <summary>
		/// A null ValueExpression converts to a null string rather than throwing.
		/// </summary>
		public static implicit operator string(ValueExpression value)
		{
			return (null == value ? null : value.Expr);
		}

		public static implicit operator double(ValueExpression value)
		{
			// Strips the first character and parses the rest, so it only round-trips values built
			// by the double conversion above. An Expr without a leading character to drop, or a
			// non-numeric one, makes double.Parse throw, and a null Expr throws before parsing. A
			// null ValueExpression gives 0.0, not an exception.
			return (null == value ? 0.0 : double.Parse(value.Expr.Substring(1), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture));
		}

		public override string ToString()
		{
			// Uses the implicit string conversion, so this returns Expr as stored, including any
			// leading '='.
			return this;
		}

		#endregion
}

    #endregion

	#region Structure VariableList

	/// <summary>
	/// Layout for VariableListDef; Items lists the variables the definition selects.
	/// </summary>
	[JsonObject(MemberSerialization.OptIn)]
	[ValueClass()]
	[LayoutFor("Garvovex.Engine.VariableListDef")]
	public class VariableList: AbstractStructure, IVariableList
	{
		/// <summary>
		/// Items listed
		/// </summary>
		[JsonProperty("qItems")]
		public IEnumerable<NxVariableListItem> Items { get { return Get<IEnumerable<NxVariableListItem>>("qItems"); } set { Set<IEnumerable<NxVariableListItem>>("qItems", value); } }

		#region Constructors

		public VariableList()
        {
			// Starts Items as an empty sequence so a new list serializes qItems as empty rather
			// than null, and readers can enumerate it without a null check.
			Set<IEnumerable<NxVariableListItem>>("qItems", Enumerable.Empty<NxVariableListItem>());
        }
		#endregion
	}

    #endregion

	#region Structure VariableListDef

	/// <summary>
	/// Properties that choose which variables appear in a VariableList; the Show flags add
	/// reserved, configuration and session variables.
	/// </summary>
	[JsonObject(MemberSerialization.OptIn)]
	[ValueClass()]
	[PropertiesFor("Garvovex.Engine.VariableList")]
	public class VariableListDef: AbstractStructure, IVariableListDef
	{
		/// <summary>
		/// Type of variables to include in the list
		/// </summary>
		[JsonProperty("qType")]
		public string Type { get { return Get<string>("qType"); } set { Set<string>("qType", value); } }

		/// <summary>
		/// Flag to include reserved variables in list (e.g  ScriptErrorCount, ScriptError, ScriptErrorList, ReloadTime, SessionId, ...)
		/// </summary>
		[JsonProperty("qShowReserved")]
		public bool ShowReserved { get { return Get<bool>("qShowReserved"); } set { Set<bool>("qShowReserved", value); } }

		/// <summary>
		/// Flog to include configuration variables in list (e.g StateName, MinMemoryUsage,...)
		/// </summary>
		[JsonProperty("qShowConfig")]
		public bool ShowConfig { get { return Get<bool>("qShowConfig"); } set { Set<bool>("qShowConfig", value); } }

		/// <summary>
		/// Function parameters in JSON format in order to adapt the list to the specific APP
		/// </summary>
		[JsonProperty("qData")]
		public JsonObject Data { get { return Get<JsonObject>("qData"); } set { Set<JsonObject>("qData", value); } }

		/// <summary>
		/// Flag to include system variables in list (e.g SelectionState, LayoutMode, ...)
		/// </summary>
		[JsonProperty("qShowSession")]
		public bool ShowSession { get { return Get<bool>("qShowSession"); } set { Set<bool>("qShowSession", value); } }

		#region Constructors

		public VariableListDef()
		{
		}

		#endregion
	}

	#endregion

	#region Array ArrayOfNxValuePoint
	/// <summary>
	/// Typed list so the engine can treat these arrays as value classes; it adds nothing to List.
	/// </summary>
	[ValueClass()]
	public class ArrayOfNxValuePoint : List<NxPivotValuePoint>, IArrayOfNxValuePoint
	{
		#region Constructors

		public ArrayOfNxValuePoint()
		{
		}

		#endregion
	}


    #endregion

	#region Array NxCellRows
	[ValueClass()]
	public class NxCellRows : List<NxCell>, INxCellRows
	{
		#region Constructors

		public NxCellRows()
		{
		}

		#endregion
	}


    #endregion

	#region Array NxMiniChartRows
	[ValueClass()]
	public class NxMiniChartRows : List<NxMiniChartCell>, INxMiniChartRows
	{
		#region Constructors

		public NxMiniChartRows()
		{
		}

		#endregion
	}


    #endregion

	#region Array SearchAttributeArray
	[ValueClass()]
	public class SearchAttributeArray : List<SearchAttribute>, ISearchAttributeArray
	{
		#region Constructors

		public SearchAttributeArray()
		{
		}

		#endregion
	}


    #endregion

	#region Class GenericBookmark

	/// <summary>
	/// <p>A bookmark that contains stored selections in a specified Garvovex Sense app. To access a GenericBookmark instance, you use one of the following methods:</p><ul><li>OnDemandAppService::GetOnDemandBookmarkList</li><li>OnDemandAppService::GetOnDemandBookmark</li><li>Doc::GetAllBookmarks</li><li>Doc::GetBookmark</li><li>Doc::CreateBookmarkEx</li></ul>
	/// </summary>
	public class GenericBookmark : PropertyContainer, IGenericBookmark
	{
		#region IGenericBookmark Members

		/// <summary>
		/// Gets data of specified field in the current selection state.
		/// </summary>
		public IEnumerable<FieldValue> GetFieldValues(
			[QixName("qField")]
			string field,
			[QixName("qGetExcludedValues")]
			bool getExcludedValues,
			[QixName("qDataPage")]
			BookmarkFieldPage dataPage)
		{
			// Blocks the caller until the async request completes; the session's cancellation
			// token is passed so a cancelled session ends the wait. The string names the call for
			// the wait.
			return GarvovexConnection.AwaitResponse(GetFieldValuesAsync(field, getExcludedValues, dataPage), "GetFieldValues", this.Session.CancellationToken);
		}

		/// <summary>
		/// Gets data of specified field in the current selection state.
		/// </summary>
		public Task<IEnumerable<FieldValue>> GetFieldValuesAsync(
			[QixName("qField")]
			string field,
			[QixName("qGetExcludedValues")]
			bool getExcludedValues,
			[QixName("qDataPage")]
			BookmarkFieldPage dataPage)
		{
			// A null AsyncHandle is passed when the caller gives none.
			return GetFieldValuesAsync(null, field, getExcludedValues, dataPage);
		}
		/// <summary>
		/// Gets data of specified field in the current selection state.
		/// </summary>
		public Task<IEnumerable<FieldValue>> GetFieldValuesAsync(
			AsyncHandle asyncHandle,
			[QixName("qField")]
			string field,
			[QixName("qGetExcludedValues")]
			bool getExcludedValues,
			[QixName("qDataPage")]
			BookmarkFieldPage dataPage)
		{
			// OnGetFieldValuesAsync is virtual, so a subclass can change how the response is
			// turned into the result for every overload that routes here.
			return GetFieldValuesAsync(asyncHandle, OnGetFieldValuesAsync, field, getExcludedValues, dataPage);
		}
		/// <summary>
		/// Gets data of specified field in the current selection state.
		/// </summary>
		public Task<T> GetFieldValuesAsync<T>(AsyncHandle asyncHandle, Func<Response, T> onResult,
			[QixName("qField")]
			string field,
			[QixName("qGetExcludedValues")]
			bool getExcludedValues,
			[QixName("qDataPage")]
			BookmarkFieldPage dataPage)
		{
			// Arguments are positional and must stay in the order field, getExcludedValues,
			// dataPage. The method name string is what the server dispatches on, so renaming the
			// C# method does not change the call.
			return Session.SendAsync<T>(new Request(asyncHandle, Handle, "GetFieldValues", null, new object[] { field, getExcludedValues, dataPage }), onResult);
		}
		protected virtual IEnumerable<FieldValue> OnGetFieldValuesAsync(Response response)
		{
			// The value is read from the "qFieldValues" key of the response; a change of key here
			// must match the server's reply.
			return response.Result<IEnumerable<FieldValue>>("qFieldValues");
		}

		/// <summary>
		/// <p>Gets extended data of specified field in the specified state. For more information on the structure of the returned data structures, see StateFieldValues.</p><p>The current state is specified by one or more of the following names:</p><ul><li>$ : often the only state name needed</li><li>$1 and $2 : Undo and Redo steps</li><li>S1, S2, ..., Sn : alternate states</li><li>??? : A user-defined state name, defined using the API StateVariable::SetState.</li></ul>
		/// </summary>
		public IEnumerable<StateFieldValues> GetFieldValuesEx(
			[QixName("qField")]
			string field,
			[QixName("qGetExcludedValues")]
			bool getExcludedValues,
			[QixName("qDataPages")]
			BookmarkStateFieldPages dataPages)
		{
			return GarvovexConnection.AwaitResponse(GetFieldValuesExAsync(field, getExcludedValues, dataPages), "GetFieldValuesEx", this.Session.CancellationToken);
		}

		/// <summary>
		/// <p>Gets extended data of specified field in the specified state. For more information on the structure of the returned data structures, see StateFieldValues.</p><p>The current state is specified by one or more of the following names:</p><ul><li>$ : often the only state name needed</li><li>$1 and $2 : Undo and Redo steps</li><li>S1, S2, ..., Sn : alternate states</li><li>??? : A user-defined state name, defined using the API StateVariable::SetState.</li></ul>
		/// </summary>
		public Task<IEnumerable<StateFieldValues>> GetFieldValuesExAsync(
			[QixName("qField")]
			string field,
			[QixName("qGetExcludedValues")]
			bool getExcludedValues,
			[QixName("qDataPages")]
			BookmarkStateFieldPages dataPages)
		{
			return GetFieldValuesExAsync(null, field, getExcludedValues, dataPages);
		}
		/// <summary>
		/// <p>Gets extended data of specified field in the specified state. For more information on the structure of the returned data structures, see StateFieldValues.</p><p>The current state is specified by one or more of the following names:</p><ul><li>$ : often the only state name needed</li><li>$1 and $2 : Undo and Redo steps</li><li>S1, S2, ..., Sn : alternate states</li><li>??? : A user-defined state name, defined using the API StateVariable::SetState.</li></ul>
		/// </summary>
		public Task<IEnumerable<StateFieldValues>> GetFieldValuesExAsync(
			AsyncHandle asyncHandle,
			[QixName("qField")]
			string field,
			[QixName("qGetExcludedValues")]
			bool getExcludedValues,
			[QixName("qDataPages")]
			BookmarkStateFieldPages dataPages)
		{
			return GetFieldValuesExAsync(asyncHandle, OnGetFieldValuesExAsync, field, getExcludedValues, dataPages);
		}
		/// <summary>
		/// <p>Gets extended data of specified field in the specified state. For more information on the structure of the returned data structures, see StateFieldValues.</p><p>The current state is specified by one or more of the following names:</p><ul><li>$ : often the only state name needed</li><li>$1 and $2 : Undo and Redo steps</li><li>S1, S2, ..., Sn : alternate states</li><li>??? : A user-defined state name, defined using the API StateVariable::SetState.</li></ul>
		/// </summary>
		public Task<T> GetFieldValuesExAsync<T>(AsyncHandle asyncHandle, Func<Response, T> onResult,
			[QixName("qField")]
			string field,
			[QixName("qGetExcludedValues")]
			bool getExcludedValues,
			[QixName("qDataPages")]
			BookmarkStateFieldPages dataPages)
		{
			// Same positional order as GetFieldValues, with dataPages taking the third slot;
			// "GetFieldValuesEx" is the server method name.
			return Session.SendAsync<T>(new Request(asyncHandle, Handle, "GetFieldValuesEx", null, new object[] { field, getExcludedValues, dataPages }), onResult);
		}
		protected virtual IEnumerable<StateFieldValues> OnGetFieldValuesExAsync(Response response)
		{
			// Reads the same "qFieldValues" key as GetFieldValues but deserializes into
			// StateFieldValues.
			return response.Result<IEnumerable<StateFieldValues>>("qFieldValues");
		}

		public GenericBookmarkLayout GetLayout()
		{
			return GarvovexConnection.AwaitResponse(GetLayoutAsync(), "GetLayout", this.Session.CancellationToken);
		}

		public Task<GenericBookmarkLayout> GetLayoutAsync()
		{
			return GetLayoutAsync(null);
		}
		public Task<GenericBookmarkLayout> GetLayoutAsync(AsyncHandle asyncHandle)
		{
			// GetLayoutAsync with a result callback is not in this class; it is expected from
			// PropertyContainer. OnGetLayoutAsync picks the "qLayout" key.
			return GetLayoutAsync(asyncHandle, OnGetLayoutAsync);
		}
		protected virtual GenericBookmarkLayout OnGetLayoutAsync(Response response)
		{
			return response.Result<GenericBookmarkLayout>("qLayout");
		}

		/// <summary>
		/// <p>Applies the  JSON patches on an object. The patches can concern the properties or the layout of the object but the actual  changes are applied to the properties of the object. For information  about the format of a JSON patch, see NxPatch.</p><p>Notes: App properties cannot be patched with this method. Only qText,  qProperties/qThumbnail, qProperties/qDescription,  qProperties/qChildren and qProperties/qAnimations paths are supported for  story properties.</p>
		/// </summary>
		public void ApplyPatches(
			[QixName("qPatches")]
            IEnumerable<NxPatch> patches)
		{
			GarvovexConnection.AwaitResponse(ApplyPatchesAsync(patches), "ApplyPatches", this.Session.CancellationToken);
		}

		/// <summary>
		/// <p>Applies the  JSON patches on an object. The patches can concern the properties or the layout of the object but the actual  changes are applied to the properties of the object. For information  about the format of a JSON patch, see NxPatch.</p><p>Notes: App properties cannot be patched with this method. Only qText,  qProperties/qThumbnail, qProperties/qDescription,  qProperties/qChildren and qProperties/qAnimations paths are supported for  story properties.</p>
		/// </summary>
		public Task ApplyPatchesAsync(
			[QixName("qPatches")]
            IEnumerable<NxPatch> patches)
		{
			// The cast to AsyncHandle picks the overload that takes a handle first; without it a
			// null would be ambiguous.
			return ApplyPatchesAsync((AsyncHandle)null, patches);
		}
		/// <summary>
		/// <p>Applies the  JSON patches on an object. The patches can concern the properties or the layout of the object but the actual  changes are applied to the properties of the object. For information  about the format of a JSON patch, see NxPatch.</p><p>Notes: App properties cannot be patched with this method. Only qText,  qProperties/qThumbnail, qProperties/qDescription,  qProperties/qChildren and qProperties/qAnimations paths are supported for  story properties.</p>
		/// </summary>
		public Task ApplyPatchesAsync(AsyncHandle asyncHandle,
			[QixName("qPatches")]
            IEnumerable<NxPatch> patches)
		{
			// No result callback is passed, so the task completes with no value; only success or
			// failure of the request is observed.
			return Session.SendAsync(new Request(asyncHandle, Handle, "ApplyPatches", null, new object[] { patches }));
		}

		public void SetProperties(
			[QixName("qProp")]
			GenericBookmarkProperties prop)
		{
			GarvovexConnection.AwaitResponse(SetPropertiesAsync(prop), "SetProperties", this.Session.CancellationToken);
		}

		public Task SetPropertiesAsync( 
			[QixName("qProp")]
			GenericBookmarkProperties prop)
		{
			return SetPropertiesAsync(null, prop);
		}
		public Task SetPropertiesAsync(
			AsyncHandle asyncHandle,
			[QixName("qProp")]
			GenericBookmarkProperties prop)
		{
			// Sends the whole properties object as the single positional argument.
			return Session.SendAsync(new Request(asyncHandle, Handle, "SetProperties", null, new object[] { prop }));
		}

		public GenericBookmarkProperties GetProperties()
		{
			return GarvovexConnection.AwaitResponse(GetPropertiesAsync(), "GetProperties", this.Session.CancellationToken);
		}

		public Task<GenericBookmarkProperties> GetPropertiesAsync()
		{
			return GetPropertiesAsync(null);
		}
		public Task<GenericBookmarkProperties> GetPropertiesAsync(AsyncHandle asyncHandle)
		{
			// OnGetPropertiesAsync reads the "qProp" key; the same method feeds
			// GetPropertiesCallback below, so both paths parse properties alike.
			return GetPropertiesAsync(asyncHandle, OnGetPropertiesAsync);
		}
		protected virtual GenericBookmarkProperties OnGetPropertiesAsync(Response response)
		{
			return response.Result<GenericBookmarkProperties>("qProp");
		}

		/// <summary>
		/// <p>Gets information on the meta data base class. The meta data base class is what all meta data classes are derived from, with GetInfo as the only member.</p><p>This method is useful for proxy objects  that want to gather information on the internally stored meta data,  without knowing what type of meta data is stored.</p>
		/// </summary>
		public NxInfo GetInfo()
		{
			return GarvovexConnection.AwaitResponse(GetInfoAsync(), "GetInfo", this.Session.CancellationToken);
		}
		/// <summary>
		/// <p>Gets information on the meta data base class. The meta data base class is what all meta data classes are derived from, with GetInfo as the only member.</p><p>This method is useful for proxy objects  that want to gather information on the internally stored meta data,  without knowing what type of meta data is stored.</p>
		/// </summary>
		public Task<NxInfo> GetInfoAsync()
		{
			return GetInfoAsync(null);
		}

		/// <summary>
		/// <p>Gets information on the meta data base class. The meta data base class is what all meta data classes are derived from, with GetInfo as the only member.</p><p>This method is useful for proxy objects  that want to gather information on the internally stored meta data,  without knowing what type of meta data is stored.</p>
		/// </summary>
		public Task<NxInfo> GetInfoAsync(AsyncHandle asyncHandle)
		{
			return GetInfoAsync(asyncHandle, OnGetInfoAsync);
		}
		/// <summary>
		/// <p>Gets information on the meta data base class. The meta data base class is what all meta data classes are derived from, with GetInfo as the only member.</p><p>This method is useful for proxy objects  that want to gather information on the internally stored meta data,  without knowing what type of meta data is stored.</p>
		/// </summary>
		public Task<T> GetInfoAsync<T>(AsyncHandle asyncHandle, Func<Response, T> onResult)
		{
			// No argument array is given, as GetInfo takes no parameters.
			return Session.SendAsync<T>(new Request(asyncHandle, Handle, "GetInfo", null), onResult);
		}
		protected virtual NxInfo OnGetInfoAsync(Response response)
		{
			return response.Result<NxInfo>("qInfo");
		}

		/// <summary>
		/// Applies the selection state in the bookmark.
		/// </summary>
		public bool Apply()
		{
			return GarvovexConnection.AwaitResponse(ApplyAsync(), "Apply", this.Session.CancellationToken);
		}

		/// <summary>
		/// Applies the selection state in the bookmark.
		/// </summary>
		public Task<bool> ApplyAsync()
		{
			return ApplyAsync(null);
		}
		/// <summary>
		/// Applies the selection state in the bookmark.
		/// </summary>
		public Task<bool> ApplyAsync(AsyncHandle asyncHandle)
		{
			return ApplyAsync(asyncHandle, OnApplyAsync);
		}
		/// <summary>
		/// Applies the selection state in the bookmark.
		/// </summary>
		public Task<T> ApplyAsync<T>(AsyncHandle asyncHandle, Func<Response, T> onResult)
		{
			return Session.SendAsync<T>(new Request(asyncHandle, Handle, "Apply", null), onResult);
		}
		protected virtual bool OnApplyAsync(Response response)
		{
			// The "qSuccess" flag from the server is returned as is; false means the bookmark was
			// not applied, not that the request failed.
			return response.Result<bool>("qSuccess");
		}

		/// <summary>
		/// <p>Applies the selection state in the bookmark.</p><p>The method returns a value of BookmarkApplyAndVerifyResult type indicating that some of the selected values were not available.</p>
		/// </summary>
		public BookmarkApplyAndVerifyResult ApplyAndVerify()
		{
			return GarvovexConnection.AwaitResponse(ApplyAndVerifyAsync(), "ApplyAndVerify", this.Session.CancellationToken);
		}

		/// <summary>
		/// <p>Applies the selection state in the bookmark.</p><p>The method returns a value of BookmarkApplyAndVerifyResult type indicating that some of the selected values were not available.</p>
		/// </summary>
		public Task<BookmarkApplyAndVerifyResult> ApplyAndVerifyAsync()
		{
			return ApplyAndVerifyAsync(null);
		}
		/// <summary>
		/// <p>Applies the selection state in the bookmark.</p><p>The method returns a value of BookmarkApplyAndVerifyResult type indicating that some of the selected values were not available.</p>
		/// </summary>
		public Task<BookmarkApplyAndVerifyResult> ApplyAndVerifyAsync(AsyncHandle asyncHandle)
		{
			return ApplyAndVerifyAsync(asyncHandle, OnApplyAndVerifyAsync);
		}
		/// <summary>
		/// <p>Applies the selection state in the bookmark.</p><p>The method returns a value of BookmarkApplyAndVerifyResult type indicating that some of the selected values were not available.</p>
		/// </summary>
		public Task<T> ApplyAndVerifyAsync<T>(AsyncHandle asyncHandle, Func<Response, T> onResult)
		{
			return Session.SendAsync<T>(new Request(asyncHandle, Handle, "ApplyAndVerify", null), onResult);
		}
		protected virtual BookmarkApplyAndVerifyResult OnApplyAndVerifyAsync(Response response)
		{
			// The result comes from the "qResult" key.
			return response.Result<BookmarkApplyAndVerifyResult>("qResult");
		}

		/// <summary>
		/// Set "publish time" to current server time.
		/// </summary>
		public void Publish()
		{
			GarvovexConnection.AwaitResponse(PublishAsync(), "Publish", this.Session.CancellationToken);
		}

		/// <summary>
		/// Set "publish time" to current server time.
		/// </summary>
		public Task PublishAsync()
		{
			return PublishAsync(null);
		}
		/// <summary>
		/// Set "publish time" to current server time.
		/// </summary>
		public Task PublishAsync(AsyncHandle asyncHandle)
		{
			// Publish, UnPublish, Approve and UnApprove send no arguments and return no value;
			// only failure of the request surfaces.
			return Session.SendAsync(new Request(asyncHandle, Handle, "Publish", null));
		}

		/// <summary>
		/// Unpublishes the bookmark.
		/// </summary>
		public void UnPublish()
		{
			GarvovexConnection.AwaitResponse(UnPublishAsync(), "UnPublish", this.Session.CancellationToken);
		}

		/// <summary>
		/// Unpublishes the bookmark.
		/// </summary>
		public Task UnPublishAsync()
		{
			return UnPublishAsync(null);
		}
		/// <summary>
		/// Unpublishes the bookmark.
		/// </summary>
		public Task UnPublishAsync(AsyncHandle asyncHandle)
		{
			return Session.SendAsync(new Request(asyncHandle, Handle, "UnPublish", null));
		}

		/// <summary>
		/// Set "approved" flag on the object.
		/// </summary>
		public void Approve()
		{
			GarvovexConnection.AwaitResponse(ApproveAsync(), "Approve", this.Session.CancellationToken);
		}

		/// <summary>
		/// Set "approved" flag on the object.
		/// </summary>
		public Task ApproveAsync()
		{
			return ApproveAsync(null);
		}
		/// <summary>
		/// Set "approved" flag on the object.
		/// </summary>
		public Task ApproveAsync(AsyncHandle asyncHandle)
		{
			return Session.SendAsync(new Request(asyncHandle, Handle, "Approve", null));
		}

		/// <summary>
		/// Clear "approved" flag on the object.
		/// </summary>
		public void UnApprove()
		{
			GarvovexConnection.AwaitResponse(UnApproveAsync(), "UnApprove", this.Session.CancellationToken);
		}

		/// <summary>
		/// Clear "approved" flag on the object.
		/// </summary>
		public Task UnApproveAsync()
		{
			return UnApproveAsync(null);
		}
		/// <summary>
		/// Clear "approved" flag on the object.
		/// </summary>
		public Task UnApproveAsync(AsyncHandle asyncHandle)
		{
			return Session.SendAsync(new Request(asyncHandle, Handle, "UnApprove", null));
		}


		/// <summary>
		/// Registers the type under the server's class name "GenericBookmark" once per process,
		/// before the first instance is used, so objects of that type can be mapped to this class.
		/// </summary>
		static GenericBookmark()
        {
            RegisterQixTypeInternal<GenericBookmark>("GenericBookmark");
		}

		/// <summary>
		/// The handle identifies the remote object; every request above sends it so the server acts
		/// on this bookmark.
		/// </summary>
		public GenericBookmark(int handle) : base(handle, "GenericBookmark")
		{
		}

		#endregion

		#region Generated Members for Properties and Layout

		/// <summary>
		/// Lets the base class parse properties with the same parser as GetProperties, keeping the
		/// cached Properties typed as GenericBookmarkProperties.
		/// </summary>
		internal override Func<Response, AbstractStructure> GetPropertiesCallback() { return OnGetPropertiesAsync; }
		new public GenericBookmarkProperties Properties
		{
			// The cast holds only while the base stores the value produced by the callback above;
			// any other AbstractStructure type would throw InvalidCastException.
			get { return (GenericBookmarkProperties) base.Properties; }
			set { base.Properties = value; }
		}

		internal override Func<Response, AbstractStructure> GetLayoutCallback() { return OnGetLayoutAsync; }
		/// <summary>
		/// Layout is read-only here; it comes only from the server through GetLayoutCallback.
		/// </summary>
		new public GenericBookmarkLayout Layout { get { return (GenericBookmarkLayout) base.Layout; } }

		public NxInfo Info => Layout.Info;

        #endregion
     
	}

    #endregion

	#region Class GenericDerivedDefinition

	class GenericDerivedDefinition : QixClassBase, IGenericDerivedDefinition
	{


		#region IGenericDerivedDefinition Members

		static GenericDerivedDefinition()
        {

            // Registers the server class name "GenericDerivedDefinition" so handles of that type
            // map to this class.
            RegisterQixTypeInternal<GenericDerivedDefinition>("GenericDerivedDefinition");
			
		}

		public GenericDerivedDefinition(int handle) : base(handle, "GenericDerivedDefinition")
		{
		}

		#endregion
	}

	#endregion
}
