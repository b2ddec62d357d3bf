using Newtonsoft.Json;
using Garvovex.Engine.Communication;
using Garvovex.Engine.Communication.IO;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading.Tasks;

namespace Garvovex.Engine
{
	public partial class App : QixClassBase, IApp
	{
		/// <summary>
		/// The static constructor ties this class to the engine type name "Doc", so objects of that
		/// type resolve to App, and it runs before any App is built.
		/// </summary>
		static App() => RegisterQixTypeInternal<App>("Doc");
		
		/// <summary>
		/// The handle is the engine-side object handle, and every request below is sent against it,
		/// so one instance addresses exactly one open document.
		/// </summary>
		public App(int handle) : base(handle, "Doc") { }

		/// <summary>
		/// Teardown runs at most once, so a second Dispose call does nothing.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The guard stops a second call from disposing the hub again or running base disposal
			// twice.
			if (_disposed) return;
			// Managed members are only released on an explicit Dispose; from a finalizer other
			// managed objects may already be gone.
			if (disposing)
			{
				// The hub is read into a local and the property cleared before Dispose runs, so no
				// other code sees a hub that is half torn down, and a hub that was never set is
				// skipped.
				IHub hub = Hub;
				Hub = null;
				hub?.Dispose();
			}
			// Base disposal runs after the hub is released, so the hub goes while the base state
			// it may rely on still exists.
			base.Dispose(disposing);
			// The flag is set only after base disposal returns, so if base disposal throws, a
			// later call can try again.
			_disposed = true;
		}

		/// <summary>
		/// Gets a list of folder items for a connection.
		/// </summary>
		/// <param name="connectionId">
		/// Identifier for the connection.
		/// </param>
		/// <param name="relativePath">
		/// Relative path of a specific folder to list items from, leave empty or null to retrieve relative to the root.
		/// <para>
		/// Connections in GarvovexView have the additional property RootDirectory, which defines the root of the connection. In Garvovex Sense, the Root directory is defined per connection engine.
		/// In GarvovexView the root directory is defined per connection in the connection property "RootDirectory", which should contain the full path, including any leading or trailing \ characters. You can check the value of the property in the script editor, txtConn window.The format of the root directory varies depending on operating system, character set and styles of the connection, so be sure to check it before you try the call.
		/// GetFolderItemsForConnection does not take the style into account. 
		/// </para>
		/// As an example, using the script:
		/// <c>LIB CONNECT TO 'Text'</c> will generate a connection string similar to this QvWin_64: "LIB CONNECT TO [access:C:\GIT\Garvovex\GarvovexView test apps\Direct_folder_access\railsbuch with special-charsÉÖÄå_åãÃâÂéÓÁýÝí_characters.txt];
		/// Which means that the root directory is "C:\GIT\Garvovex\GarvovexView test apps\Direct_Folder_access\RailsBuch with special-chars ÉÖÄÅ_ÅÃÂÉêÓÁÝÍà_characters.txt".</param>
		/// </param>
		/// <returns>
		/// An IEnumerable with the folder items.
		/// </returns>
		public IEnumerable<FolderItem> GetFolderItemsForConnection([QixName("qConnectionId")]string connectionId, [QixName("qRelativePath")]string relativePath = null)
		{
			// The blocking wrapper waits on the async call under the session token, so cancelling
			// the session ends the wait. The method name is passed along, so a failure or timeout
			// names this call.
			return GarvovexConnection.AwaitResponse(this.GetFolderItemsForConnectionAsync(connectionId, relativePath), nameof(GetFolderItemsForConnection), Session.CancellationToken);
		}

		/// <summary>
		/// Gets a list of folder items for a connection.
		/// </summary>
		/// <param name="connectionId">
		/// Identifier for the connection. 
		/// </param>
		/// <param name="relativePath">
		/// Relative path of a specific folder to list items from, leave empty or null to retrieve relative to the root.
		/// <para>
		/// Connections in GarvovexView have the additional property RootDirectory, which defines the root of the connection. In Garvovex Sense, the Root directory is defined per connection engine, meaning GarvovexView will show all the drives on the computer.
		/// As an example, using the script:
		/// <c>LIB CONNECT TO 'Text'</c> will generate a connection string similar to this: 
		/// "LIB CONNECT TO [access:C:\GIT\Garvovex\GarvovexView test apps\Direct_folder_access\railsbuch with special-charsÉÖÄå_åãÃâÂéÓÁýÝí_characters.txt]"
		/// which means that a possible root directory is C:\GIT\Garvovex\GarvovexView test apps\Direct_folder_access\railsbuch with special-charsÉÖÄå_åãÃâÂéÓÁýÝí_characters.txt
		/// and to get the folders from the root, set the relativePath parameter to null.</param>
		/// </param>
		/// <returns>An <see cref="Task"/> that represents the asynchronous operation, containing an IList with the folder items.</returns>
		public Task<IEnumerable<FolderItem>> GetFolderItemsForConnectionAsync([QixName("qConnectionId")]string connectionId, [QixName("qRelativePath")]string relativePath = null)
		{
			// A null async handle sends a plain request that is not tracked by an async
			// identifier.
			return this.GetFolderItemsForConnectionAsync(null, connectionId, relativePath);
		}

		/// <summary>
		/// Gets a list of folder items for a connection for an <see cref="Task"/>.
		/// </summary>
		/// <param name="connectionId">
		/// Identifier for the connection.
		/// </param>
		/// <param name="relativePath">
		/// Relative path of a specific folder to list items from, leave empty or null to retrieve relative to the root.
		/// <para>
		/// Connections in GarvovexView have the additional property RootDirectory, which defines the root of the connection. In Garvovex Sense, the Root directory is defined per connection engine.
		/// In GarvovexView the root directory is defined per connection in the connection property "RootDirectory", which should contain the full path, including any leading or trailing \ characters. You can check the value of the property in the script editor, txtConn window.The format of the root directory varies depending on operating system, character set and styles of the connection, so be sure to check it before you try the call.
		/// As an example, using the script:
		/// <c>LIB CONNECT TO 'Text'</c> will generate a connection string similar to this QvWin_64: "LIB CONNECT TO [access:C:\GIT\Garvovex\GarvovexView test apps\Direct_folder_access\railsbuch with special-charsÉÖÄå_åãÃâÂéÓÁýÝí_characters.txt];
		/// Which means that the root directory is "C:\GIT\Garvovex\GarvovexView test apps\Direct_Folder_access\RailsBuch with special-chars ÉÖÄÅ_ÅÃÂÉêÓÁÝÍà_characters.txt".</param>
		/// </param>
		/// <returns>An <see cref="Task"/> that represents the asynchronous operation, containing an IList with the folder items.</returns>
		public Task<IEnumerable<FolderItem>> GetFolderItemsForConnectionAsync(AsyncHandle asyncHandle, [QixName("qConnectionId")]string connectionId, [QixName("qRelativePath")]string relativePath = null)
		{
			// The default result handler is the virtual OnGetFolderItemsForConnectionAsync, so a
			// derived class can change how replies are parsed for every overload that has no
			// handler of its own.
			return this.GetFolderItemsForConnectionAsync(asyncHandle, this.OnGetFolderItemsForConnectionAsync, connectionId, relativePath);
		}

		/// <summary>
		/// Gets a list of folder items for a connection by sending the <see cref="Request"/> on the session associated with this object.
		/// </summary>
		/// <param name="onResult">
		/// The method to call when a result is returned.
		/// </param>
		/// <param name="connectionId">
		/// Identifier for the connection.
		/// </param>
		/// <param name="relativePath">
		/// Relative path of a specific folder to list items from, leave empty or null to retrieve relative to the root.
		/// <para>
		/// Connections in GarvovexView have the additional property RootDirectory, which defines the root of the connection. In Garvovex Sense, the Root directory is defined per connection engine.
		/// In GarvovexView the root directory is defined per connection in the connection property "RootDirectory", which should contain the full path, including any leading or trailing \ characters. You can check the value of the property in the script editor, txtConn window.The format of the root directory varies depending on operating system, character set and styles of the connection, so be sure to check it before you try the call.
		/// As an example, using the script:
		/// <c>LIB CONNECT TO 'Text'</c> will generate a connection string similar to this QvWin_64: "LIB CONNECT TO [access:C:\GIT\Garvovex\GarvovexView test apps\Direct_folder_access\railsbuch with special-charsÉÖÄå_åãÃâÂéÓÁýÝí_characters.txt];
		/// Which means that the root directory is "C:\GIT\Garvovex\GarvovexView test apps\Direct_Folder_access\RailsBuch with special-chars ÉÖÄÅ_ÅÃÂÉêÓÁÝÍà_characters.txt".</param>
		/// </param>
		/// <returns>An <see cref="Task"/> that represents the asynchronous operation, containing an IList with the folder items.</returns>
		public Task<T> GetFolderItemsForConnectionAsync<T>(AsyncHandle asyncHandle, Func<Response, T> onResult, [QixName("qConnectionId")]string connectionId, [QixName("qRelativePath")]string relativePath = null)
		{
			// The argument order must match the qConnectionId, qRelativePath order of the
			// attributes, because the null list passes the values by position. A null relativePath
			// is still sent in its slot.
			return Session.SendAsync(new Request(asyncHandle, Handle, nameof(GetFolderItemsForConnection), null,
				connectionId, relativePath), onResult);
		}
		
		/// <summary>
		/// When overridden in a derived class, is called by <see cref="GetFolderItemsForConnectionAsync(AsyncHandle, string, string)"/> when GetFolderItemsForConnection has completed.
		/// </summary>
		/// <param name="response">An <see cref="Response"/> with the response from the GetFolderItemsForConnection request.</param>
		/// <returns>An IList with the folder items.</returns>
		protected virtual IEnumerable<FolderItem> OnGetFolderItemsForConnectionAsync(Response response)
		{
			// The folder list is read from the "qFolderItems" key of the result; renaming that key
			// on either side breaks parsing.
			return response.Result<IEnumerable<FolderItem>>("qFolderItems");
		}

		/// <summary>
		/// Scans the provided file section access and return the best guess for file settings.
		/// </summary>
		/// <param name="connectionId">
		/// Identifier for the connection. Section access will be applied by the section access connection defined in the settings
		/// <para>
		/// Connections in GarvovexView have the additional property RootDirectory, which defines the root of the connection. In Garvovex Sense, the Root directory is defined per connection engine, meaning GarvovexView will show all the drives on the computer.
		/// As an example, using the script:
		/// <c>LIB CONNECT TO 'Text'</c> will generate a connection string similar to this: 
		/// "LIB CONNECT TO [access:Here you find information about the path to the file]"
		/// which means that a possible root directory is Here you can find information about the path to the file
		/// and to get the file type from the root, set the relativePath parameter to null.</param>
		/// </param>
		/// <param name="relativePath">
		/// Relative path of a specific file to guess the file type from.
		/// </param>
		public FileDataFormat GuessFileType([QixName("qConnectionId")] string connectionId, [QixName("qRelativePath")]string relativePath = null)
		{
			// Like the other blocking wrappers, this waits under the session cancellation token
			// and reports failures under the GuessFileType name.
			return GarvovexConnection.AwaitResponse(GuessFileTypeAsync(connectionId, relativePath), nameof(GuessFileType), Session.CancellationToken);
		}

		/// <summary>
		/// Scans the provided file section access and return the best guess for file settings. Returns immediately a task and will run asynchroniously.
		/// </summary>
		/// <param name="connectionId">
		/// Identifier for the connection. Section access will be applied by the section access connection defined in the settings
		/// <para>
		/// Connections in GarvovexView have the additional property RootDirectory, which defines the root of the connection. In Garvovex Sense, the Root directory is defined per connection engine, meaning GarvovexView will show all the drives on the computer.
		/// As an example, using the script:
		/// <c>LIB CONNECT TO 'Text'</c> will generate a connection string similar to this: 
		/// "LIB CONNECT TO [access:Here you find information about the path to the file]"
		/// which means that a possible root directory is Here you can find information about the path to the file
		/// and to get the file type from the root, set the relativePath parameter to null.</param>
		/// </param>
		/// <param name="relativePath">
		/// Relative path of a specific file to guess the file type from.
		/// </param>
		public Task<FileDataFormat> GuessFileTypeAsync([QixName("qConnectionId")] string connectionId, [QixName("qRelativePath")]string relativePath = null)
		{
			// A null async handle gives an untracked request; the reply goes through
			// OnGuessFileTypeAsync.
			return GuessFileTypeAsync(null, connectionId, relativePath);
		}

		/// <summary>
		/// Scans the provided file section access and return the best guess for file settings. Returns immediately a task and will run asynchroniously.
		/// </summary>
		/// <param name="asyncHandle">
		/// The handle for referencing the async request.
		/// </param>
		/// <param name="connectionId">
		/// Identifier for the connection. Section access will be applied by the section access connection defined in the settings
		/// <para>
		/// Connections in GarvovexView have the additional property RootDirectory, which defines the root of the connection. In Garvovex Sense, the Root directory is defined per connection engine, meaning GarvovexView will show all the drives on the computer.
		/// As an example, using the script:
		/// <c>LIB CONNECT TO 'Text'</c> will generate a connection string similar to this: 
		/// "LIB CONNECT TO [access:Here you find information about the path to the file]"
		/// which means that a possible root directory is Here you can find information about the path to the file
		/// and to get the file type from the root, set the relativePath parameter to null.</param>
		/// </param>
		/// <param name="relativePath">
		/// Relative path of a specific file to guess the file type from.
		/// </param>
		public Task<FileDataFormat> GuessFileTypeAsync(AsyncHandle asyncHandle, [QixName("qConnectionId")] string connectionId, [QixName("qRelativePath")]string relativePath = null)
		{
			// The virtual handler is passed as the result function, so overriding
			// OnGuessFileTypeAsync changes the value every simpler overload returns.
			return this.GuessFileTypeAsync(asyncHandle, this.OnGuessFileTypeAsync, connectionId, relativePath);
		}
		/// <summary>
		/// Scans the provided file section access and return the best guess for file settings. Returns immediately a task and will run asynchroniously.
		/// </summary>
		/// <param name="asyncHandle">
		/// The handle for referencing the async request.
		/// </param>
		/// <param name="onResult">
		/// The result to return after completion. Normally an object of type FilDataFormat
		/// </param>
		/// <param name="connectionId">
		/// Identifier for the connection. Section access will be applied by the section access connection defined in the settings
		/// <para>
		/// Connections in GarvovexView have the additional property RootDirectory, which defines the root of the connection. In Garvovex Sense, the Root directory is defined per connection engine, meaning GarvovexView will show all the drives on the computer.
		/// As an example, using the script:
		/// <c>LIB CONNECT TO 'Text'</c> will generate a connection string similar to this: 
		/// "LIB CONNECT TO [access:Here you find information about the path to the file]"
		/// which means that a possible root directory is Here you can find information about the path to the file
		/// and to get the file type from the root, set the relativePath parameter to null.</param>
		/// </param>
		/// <param name="relativePath">
		/// Relative path of a specific file to guess the file type from.
		/// </param>
		public Task<T> GuessFileTypeAsync<T>(AsyncHandle asyncHandle, Func<Response, T> onResult, [QixName("qConnectionId")] string connectionId, [QixName("qRelativePath")]string relativePath = null)
		{
			// There is no name list here, so connectionId and relativePath are sent by position in
			// that exact order.
			return Session.SendAsync(new Request(asyncHandle, Handle, nameof(GuessFileType), null,
				connectionId, relativePath), onResult);
		}

		/// <summary>
		/// When overridden in a derived class, is called by <see cref="GuessFileTypeAsync(AsyncHandle, string, string)"/> when GuessFileTypeAsync has completed.
		/// </summary>
		/// <param name="response">An <see cref="Response"/> with the response from the GuessFileType request.</param>
		/// <returns>An FileDataFormat object with the result.</returns>
		protected virtual FileDataFormat OnGuessFileTypeAsync(Response response)
		{
			// The guessed format is read from the "qDataFormat" key of the result.
			return response.Result<FileDataFormat>("qDataFormat");
		}


		/// <summary>
		/// Gets a list of structured file tables from a file connection specified by the connection identifier qConnectionId and on an optional relative path. 
		/// </summary>
		/// <param name="connectionId">
		/// Identifier for the connection.
		/// </param>
		/// <param name="relativePath">
		/// Relative path of the file to get tables from.
		/// </param>
		/// <param name="dataFormat">
		/// Defines the file type and the input format settings that will be used to read the file.
		/// </param>
		/// <returns>
		/// An IEnumerable with the file tables.
		/// </returns>
		public IEnumerable<DataTable> GetFileTables([QixName("qConnectionId")]string connectionId, [QixName("qRelativePath"), Optional]string relativePath, [QixName("qDataFormat")]FileDataFormat dataFormat)
		{
			// relativePath is marked Optional but sits before a required parameter, so callers
			// must still pass it, for example as null.
			return GarvovexConnection.AwaitResponse(GetFileTablesAsync(connectionId, relativePath, dataFormat), nameof(GetFileTables), Session.CancellationToken);
		}

		/// <summary>
		/// Gets a list of structured file tables from a file connection specified by the connection identifier connectionId and on an optional relative path for an <see cref="Task"/>.
		/// </summary>
		/// <param name="connectionId">
		/// Identifier for the connection.
		/// </param>
		/// <param name="relativePath">
		/// Relative path of the file to get tables from.
		/// </param>
		/// <param name="dataFormat">
		/// Defines the file type and the input format settings that will be used to read the file.
		/// </param>
		/// <returns>
		/// An <see cref="Task"/> that represents the asynchronous operation, containing an IEnumerable with the file tables.
		/// </returns>
		public Task<IEnumerable<DataTable>> GetFileTablesAsync([QixName("qConnectionId")]string connectionId, [QixName("qRelativePath"), Optional]string relativePath, [QixName("qDataFormat")]FileDataFormat dataFormat)
		{
			// A null async handle gives an untracked request; the reply goes through
			// OnGetFileTablesAsync.
			return this.GetFileTablesAsync(null, connectionId, relativePath, dataFormat);
		}

		/// <summary>
		/// Gets a list of structured file tables from a file connection specified by the connection identifier connectionId and on an optional relative path for an <see cref="Task"/>.
		/// </summary>
		/// <param name="asyncHandle">
		/// The handle for referencing the async request.
		/// </param>
		/// <param name="connectionId">
		/// Identifier for the connection.
		/// </param>
		/// <param name="relativePath">
		/// Relative path of the file to get tables from.
		/// </param>
		/// <param name="dataFormat">
		/// Defines the file type and the input format settings that will be used to read the file.
		/// </param>
		/// <returns>
		/// An <see cref="Task"/> that represents the asynchronous operation, containing an IEnumerable with the file tables.
		/// </returns>
		public Task<IEnumerable<DataTable>> GetFileTablesAsync(AsyncHandle asyncHandle, [QixName("qConnectionId")]string connectionId, [QixName("qRelativePath"), Optional]string relativePath, [QixName("qDataFormat")]FileDataFormat dataFormat)
		{
			// The virtual handler is passed as the result function, so overriding
			// OnGetFileTablesAsync changes the value every simpler overload returns.
			return this.GetFileTablesAsync(asyncHandle, this.OnGetFileTablesAsync, connectionId, relativePath, dataFormat);
		}

		/// <summary>
		/// Gets a list of structured file tables from a file connection specified by the connection identifier connectionId and on an optional relative path for an <see cref="Task"/>.
		/// </summary>
		/// <param name="asyncHandle">
		/// The handle for referencing the async request.
		/// </param>
		/// <param name="onResult">
		/// The method to call when a result is returned.
		/// </param>
		/// <param name="connectionId">
		/// Identifier for the connection.
		/// </param>
		/// <param name="relativePath">
		/// Relative path of the file to get tables from.
		/// </param>
		/// <param name="dataFormat">
		/// Defines the file type and the input format settings that will be used to read the file.
		/// </param>
		/// <returns>
		/// An <see cref="Task"/> that represents the asynchronous operation, containing the result of <paramref name="onResult"/>.
		/// </returns>
		public Task<T> GetFileTablesAsync<T>(AsyncHandle asyncHandle, Func<Response, T> onResult, [QixName("qConnectionId")]string connectionId, [QixName("qRelativePath"), Optional]string relativePath, [QixName("qDataFormat")]FileDataFormat dataFormat)
		{
			// These names give the parameter names for the values that follow, in the same order.
			// Example: index 1 is "qRelativePath" with relativePath. Adding or reordering a value
			// without this array puts values under the wrong names.
			string[] opt = { "qConnectionId", "qRelativePath", "qDataFormat" };
			// The values must stay in the same order as the opt array above.
			return Session.SendAsync(new Request(asyncHandle, Handle, nameof(GetFileTables), opt,
				connectionId,relativePath, dataFormat), onResult);
		}

		/// <summary>
		/// When overridden in a derived class, is called by <see cref="GetFileTablesAsync(AsyncHandle, string, string, FileDataFormat)"/> when GetFileTables has completed.
		/// </summary>
		/// <param name="response">An <see cref="Response"/> with the response from the GetFileTables request.</param>
		/// <returns>An <see cref="IEnumerable{T}"/> with the file tables.</returns>
		protected virtual IEnumerable<DataTable> OnGetFileTablesAsync(Response response)
		{
			// The tables are read from the "qTables" key of the result.
			return response.Result<IEnumerable<DataTable>>("qTables");
		}

		/// <summary>
		/// Gets a structured file table fields from a file connection specified by the connection identifier qConnectionId, the optional relative path qRelativePath, the file type qDataFormat and the table name qTable
		/// </summary>
		/// <param name="connectionId">
		/// Identifier for the connection.
		/// </param>
		/// <param name="relativePath">
		/// Relative path of the file to get table fields from.
		/// </param>
		/// <param name="dataFormat">
		/// Defines the file type and the input format settings that will be used to read the file.
		/// </param>
		/// <param name="table">
		/// Name of the table.
		/// </param>
		/// <returns>
		/// An <see cref="GetFileTableFieldsResult"/> with the file table fields.
		/// </returns>
		public GetFileTableFieldsResult GetFileTableFields([QixName("qConnectionId")]string connectionId, [QixName("qRelativePath"), Optional]string relativePath, [QixName("qDataFormat")]FileDataFormat dataFormat, [QixName("qTable")]string table)
		{
			// The wait uses the session cancellation token, and failures are reported under the
			// GetFileTableFields name.
			return GarvovexConnection.AwaitResponse(GetFileTableFieldsAsync(connectionId, relativePath, dataFormat, table), nameof(GetFileTableFields), Session.CancellationToken);
		}

		/// <summary>
		/// Gets a structured file table fields from a file connection specified by the connection identifier qConnectionId, the optional relative path qRelativePath, the file type qDataFormat and the table name qTable for an <see cref="Task"/>.
		/// </summary>
		/// <param name="connectionId">
		/// Identifier for the connection.
		/// </param>
		/// <param name="relativePath">
		/// Relative path of the file to get table fields from.
		/// </param>
		/// <param name="dataFormat">
		/// Defines the file type and the input format settings that will be used to read the file.
		/// </param>
		/// <param name="table">
		/// Name of the table.
		/// </param>
		/// <returns>
		/// Returns an <see cref="Task"/> that represents the asynchronous operation, containing an <see cref="GetFileTableFieldsResult"/> with the file table fields.
		/// </returns>
		public Task<GetFileTableFieldsResult> GetFileTableFieldsAsync([QixName("qConnectionId")]string connectionId, [QixName("qRelativePath"), Optional]string relativePath, [QixName("qDataFormat")]FileDataFormat dataFormat, [QixName("qTable")]string table)
		{
			// A null async handle gives an untracked request; the reply goes through
			// OnGetFileTableFieldsAsync.
			return this.GetFileTableFieldsAsync(null, connectionId, relativePath, dataFormat, table);
		}

		/// <summary>
		/// Gets a structured file table fields from a file connection specified by the connection identifier qConnectionId, the optional relative path qRelativePath, the file type qDataFormat and the table name qTable for an <see cref="Task"/>.
		/// </summary>
		/// <param name="asyncHandle">
		/// The handle for referencing the async request.
		/// </param>
		/// <param name="connectionId">
		/// Identifier for the connection.
		/// </param>
		/// <param name="relativePath">
		/// Relative path of the file to get table fields from.
		/// </param>
		/// <param name="dataFormat">
		/// Defines the file type and the input format settings that will be used to read the file.
		/// </param>
		/// <param name="table">
		/// Name of the table.
		/// </param>
		/// <returns>
		/// Returns an <see cref="Task"/> that represents the asynchronous operation, containing an <see cref="GetFileTableFieldsResult"/> with the file table fields.
		/// </returns>
		public Task<GetFileTableFieldsResult> GetFileTableFieldsAsync(AsyncHandle asyncHandle, [QixName("qConnectionId")]string connectionId, [QixName("qRelativePath"), Optional]string relativePath, [QixName("qDataFormat")]FileDataFormat dataFormat, [QixName("qTable")]string table)
		{
			// Overriding OnGetFileTableFieldsAsync changes what this overload and the blocking one
			// return.
			return this.GetFileTableFieldsAsync(asyncHandle, this.OnGetFileTableFieldsAsync, connectionId, relativePath, dataFormat, table);
		}

		/// <summary>
		/// Gets a structured file table fields from a file connection specified by the connection identifier qConnectionId, the optional relative path qRelativePath, the file type qDataFormat and the table name qTable for an <see cref="Task"/>.
		/// </summary>
		/// <param name="asyncHandle">
		/// The handle for referencing the async request.
		/// </param>
		/// <param name="onResult">
		/// The method to call when a result is returned typically <see cref="GetFileTableFields"/> result.
		/// </param>
		/// <param name="connectionId">
		/// Identifier for the connection.
		/// </param>
		/// <param name="relativePath">
		/// Relative path of the file to get table fields from.
		/// </param>
		/// <param name="dataFormat">
		/// Defines the file type and the input format settings that will be used to read the file.
		/// </param>
		/// <param name="table">
		/// Name of the table.
		/// </param>
		/// <returns>
		/// Returns an <see cref="Task"/> that represents the asynchronous operation, containing the result of <paramref name="onResult"/>.
		/// </returns>
		public Task<T> GetFileTableFieldsAsync<T>(AsyncHandle asyncHandle, Func<Response, T> onResult, [QixName("qConnectionId")]string connectionId, [QixName("qRelativePath"), Optional]string relativePath, [QixName("qDataFormat")]FileDataFormat dataFormat, [QixName("qTable")]string table)
		{
			// Four names for the four values below, in matching order; table must stay fourth to
			// be sent as "qTable".
			string[] opt = { "qConnectionId", "qRelativePath", "qDataFormat", "qTable" };
			// The values follow the order of the opt array.
			return Session.SendAsync(new Request(asyncHandle, Handle, nameof(GetFileTableFields), opt,
				connectionId, relativePath, dataFormat, table), onResult);
		}

		/// <summary>
		/// When overridden in a derived class, is called by <see cref="GetFileTableFieldsAsync(AsyncHandle, string, string, FileDataFormat, string)"/> when GetFileTableFields has completed.
		/// </summary>
		/// <param name="response">An <see cref="Response"/> with the response from the GetFileTableFields request.</param>
		/// <returns>An <see cref="GetFileTableFieldsResult"/> with the file table fields.</returns>
		protected virtual GetFileTableFieldsResult OnGetFileTableFieldsAsync(Response response)
		{
			// Unlike the list calls, this reads the whole "result" value into
			// GetFileTableFieldsResult rather than a single q-key, so every field of the reply
			// reaches the result type.
			return response.Value<GetFileTableFieldsResult>("result");
		}


		/// <summary>
		/// Gets a structured file table preview from a file connection specified by the connection identifier qConnectionId, the optional relative path qRelativePath, the file type qDataFormat and the table name qTable
		/// </summary>
		/// <param name="connectionId">
		/// Identifier for the connection.
		/// </param>
		/// <param name="relativePath">
		/// Relative path of the file to get table preview from.
		/// </param>
		/// <param name="dataFormat">
		/// Defines the file type and the input format settings that will be used to read the file.
		/// </param>
		/// <param name="table">
		/// Name of the table.
		/// </param>
		/// <returns>
		/// An <see cref="GetFileTablePreviewResult"/> with the file table preview.
		/// </returns>
		public GetFileTablePreviewResult GetFileTablePreview([QixName("qConnectionId")]string connectionId, [QixName("qRelativePath"), Optional]string relativePath, [QixName("qDataFormat")]FileDataFormat dataFormat, [QixName("qTable")]string table)
		{
			// The wait uses the session cancellation token, and failures are reported under the
			// GetFileTablePreview name.
			return GarvovexConnection.AwaitResponse(GetFileTablePreviewAsync(connectionId, relativePath, dataFormat, table), nameof(GetFileTablePreview), Session.CancellationToken);
		}

		/// <summary>
		/// Gets a structured file table preview from a file connection specified by the connection identifier qConnectionId, the optional relative path qRelativePath, the file type qDataFormat and the table name qTable for an <see cref="Task"/>.
		/// </summary>
		/// <param name="connectionId">
		/// Identifier for the connection.
		/// </param>
		/// <param name="relativePath">
		/// Relative path of the file to get table preview from.
		/// </param>
		/// <param name="dataFormat">
		/// Defines the file type and the input format settings that will be used to read the file.
		/// </param>
		/// <param name="table">
		/// Name of the table.
		/// </param>
		/// <returns>
		/// Returns an <see cref="Task"/> that represents the asynchronous operation, containing an <see cref="GetFileTablePreviewResult"/> with the file table preview.
		/// </returns>
		public Task<GetFileTablePreviewResult> GetFileTablePreviewAsync([QixName("qConnectionId")]string connectionId, [QixName("qRelativePath"), Optional]string relativePath, [QixName("qDataFormat")]FileDataFormat dataFormat, [QixName("qTable")]string table)
		{
			// A null async handle gives an untracked request; the reply goes through
			// OnGetFileTablePreviewAsync.
			return this.GetFileTablePreviewAsync(null, connectionId, relativePath, dataFormat, table);
		}

		/// <summary>
		/// Gets a structured file table preview from a file connection specified by the connection identifier qConnectionId, the optional relative path qRelativePath, the file type qDataFormat and the table name qTable for an <see cref="Task"/>.
		/// </summary>
		/// <param name="asyncHandle">
		/// The handle for referencing the async request.
		/// </param>
		/// <param name="connectionId">
		/// Identifier for the connection.
		/// </param>
		/// <param name="relativePath">
		/// Relative path of the file to get table preview from.
		/// </param>
		/// <param name="dataFormat">
		/// Defines the file type and the input format settings that will be used to read the file.
		/// </param>
		/// <param name="table">
		/// Name of the table.
		/// </param>
		/// <returns>
		/// Returns an <see cref="Task"/> that represents the asynchronous operation, containing an  <see cref="GetFileTablePreviewResult"/> with the file table preview.
		/// </returns>
		public Task<GetFileTablePreviewResult> GetFileTablePreviewAsync(AsyncHandle asyncHandle, [QixName("qConnectionId")]string connectionId, [QixName("qRelativePath"), Optional]string relativePath, [QixName("qDataFormat")]FileDataFormat dataFormat, [QixName("qTable")]string table)
		{
			// Overriding OnGetFileTablePreviewAsync changes what this overload and the blocking
			// one return.
			return this.GetFileTablePreviewAsync(asyncHandle, this.OnGetFileTablePreviewAsync, connectionId, relativePath, dataFormat, table);
		}

		/// <summary>
		/// Gets a structured file table preview from a file connection specified by the connection identifier qConnectionId, the optional relative path qRelativePath, the file type qDataFormat and the table name qTable for an <see cref="Task"/>.
		/// </summary>
		/// <param name="asyncHandle">
		/// The handle for referencing the async request.
		/// </param>
		/// <param name="onResult">
		/// The method to call when a result is returned typically <see cref="GetFileTablePreviewResult"/> result.
		/// </param>
		/// <param name="connectionId">
		/// Identifier for the connection.
		/// </param>
		/// <param name="relativePath">
		/// Relative path of the file to get table preview from.
		/// </param>
		/// <param name="dataFormat">
		/// Defines the file type and the input format settings that will be used to read the file.
		/// </param>
		/// <param name="table">
		/// Name of the table.
		/// </param>
		/// <returns>
		/// Returns an <see cref="Task"/> that represents the asynchronous operation, containing the result of <paramref name="onResult"/>.
		/// </returns>
		public Task<T> GetFileTablePreviewAsync<T>(AsyncHandle asyncHandle, Func<Response, T> onResult, [QixName("qConnectionId")]string connectionId, [QixName("qRelativePath"), Optional]string relativePath, [QixName("qDataFormat")]FileDataFormat dataFormat, [QixName("qTable")]string table)
		{
			// Four names for the four values below, in matching order; the order of the values
			// must track this array.
			string[] opt = { "qConnectionId", "qRelativePath", "qDataFormat", "qTable" };
			// The values follow the order of the opt array.
			return Session.SendAsync(new Request(asyncHandle, Handle, nameof(GetFileTablePreview), opt,
				connectionId, relativePath, dataFormat, table), onResult);
		}

		/// <summary>
		/// When overridden in a derived class, is called by <see cref="GetFileTablePreviewAsync(AsyncHandle, string, string, FileDataFormat, string)"/> when GetFileTablePreview has completed.
		/// </summary>
		/// <param name="response">An <see cref="Response"/> with the response from the GetFileTablePreview request.</param>
		/// <returns>An <see cref="GetFileTablePreviewResult"/> with the file table preview.</returns>
		protected virtual GetFileTablePreviewResult OnGetFileTablePreviewAsync(Response response)
		{
			// The whole "result" value is read into GetFileTablePreviewResult, so it keeps every
			// field the reply carries.
			return response.Value<GetFileTablePreviewResult>("result");
		}


		/// <summary>
		/// Gets a list of structured file tables from a file connection specified by the connection identifier qConnectionId and on an optional relative path. 
		/// </summary>
		/// <param name="connectionId">
		/// Identifier for the connection.
		/// </param>
		/// <param name="relativePath">
		/// Relative path of the file to get tables from.
		/// </param>
		/// <param name="dataFormat">
		/// Defines the file type and the input format settings that will be used to read the file.
		/// </param>
		/// <returns>
		/// An IEnumerable with the file tables.
		/// </returns>
		public IEnumerable<DataTableEx> GetFileTablesEx([QixName("qConnectionId")]string connectionId, [QixName("qRelativePath"), Optional]string relativePath, [QixName("qDataFormat")]FileDataFormat dataFormat)
		{
			// This is the same request shape as GetFileTables, but it goes to the GetFileTablesEx
			// method and yields DataTableEx items.
			return GarvovexConnection.AwaitResponse(GetFileTablesExAsync(connectionId, relativePath, dataFormat), nameof(GetFileTablesEx), Session.CancellationToken);
		}

		/// <summary>
		/// Gets a list of structured file tables from a file connection specified by the connection identifier connectionId and on an optional relative path for an <see cref="Task"/>.
		/// </summary>
		/// <param name="connectionId">
		/// Identifier for the connection.
		/// </param>
		/// <param name="relativePath">
		/// Relative path of the file to get tables from.
		/// </param>
		/// <param name="dataFormat">
		/// Defines the file type and the input format settings that will be used to read the file.
		/// </param>
		/// <returns>
		/// An <see cref="Task"/> that represents the asynchronous operation, containing an IEnumerable with the file tables.
		/// </returns>
		public Task<IEnumerable<DataTableEx>> GetFileTablesExAsync([QixName("qConnectionId")]string connectionId, [QixName("qRelativePath"), Optional]string relativePath, [QixName("qDataFormat")]FileDataFormat dataFormat)
		{
			// A null async handle gives an untracked request; the reply goes through
			// OnGetFileTablesExAsync.
			return this.GetFileTablesExAsync(null, connectionId, relativePath, dataFormat);
		}

		/// <summary>
		/// Gets a list of structured file tables from a file connection specified by the connection identifier connectionId and on an optional relative path for an <see cref="Task"/>.
		/// </summary>
		/// <param name="asyncHandle">
		/// The handle for referencing the async request.
		/// </param>
		/// <param name="connectionId">
		/// Identifier for the connection.
		/// </param>
		/// <param name="relativePath">
		/// Relative path of the file to get tables from.
		/// </param>
		/// <param name="dataFormat">
		/// Defines the file type and the input format settings that will be used to read the file.
		/// </param>
		/// <returns>
		/// An <see cref="Task"/> that represents the asynchronous operation, containing an IEnumerable with the file tables.
		/// </returns>
		public Task<IEnumerable<DataTableEx>> GetFileTablesExAsync(AsyncHandle asyncHandle, [QixName("qConnectionId")]string connectionId, [QixName("qRelativePath"), Optional]string relativePath, [QixName("qDataFormat")]FileDataFormat dataFormat)
		{
			// Overriding OnGetFileTablesExAsync changes what this overload and the blocking one
			// return.
			return this.GetFileTablesExAsync(asyncHandle, this.OnGetFileTablesExAsync, connectionId, relativePath, dataFormat);
		}

		/// <summary>
		/// Gets a list of structured file tables from a file connection specified by the connection identifier connectionId and on an optional relative path for an <see cref="Task"/>.
		/// </summary>
		/// <param name="asyncHandle">
		/// The handle for referencing the async request.
		/// </param>
		/// <param name="onResult">
		/// The method to call when a result is returned.
		/// </param>
		/// <param name="connectionId">
		/// Identifier for the connection.
		/// </param>
		/// <param name="relativePath">
		/// Relative path of the file to get tables from.
		/// </param>
		/// <param name="dataFormat">
		/// Defines the file type and the input format settings that will be used to read the file.
		/// </param>
		/// <returns>
		/// An <see cref="Task"/> that represents the asynchronous operation, containing the result of <paramref name="onResult"/>.
		/// </returns>
		public Task<T> GetFileTablesExAsync<T>(AsyncHandle asyncHandle, Func<Response, T> onResult, [QixName("qConnectionId")]string connectionId, [QixName("qRelativePath"), Optional]string relativePath, [QixName("qDataFormat")]FileDataFormat dataFormat)
		{
			// Three names for the three values below; their order must match.
			string[] opt = { "qConnectionId", "qRelativePath", "qDataFormat" };
			// The values follow the order of the opt array.
			return Session.SendAsync(new Request(asyncHandle, Handle, nameof(GetFileTablesEx), opt,
				connectionId, relativePath, dataFormat), onResult);
		}

		/// <summary>
		/// When overridden in a derived class, is called by <see cref="GetFileTablesExAsync(AsyncHandle, string, string, FileDataFormat)"/> when GetFileTablesEx has completed.
		/// </summary>
		/// <param name="response">An <see cref="Response"/> with the response from the GetFileTablesEx request.</param>
		/// <returns>An <see cref="IEnumerable{T}"/> with the file tables.</returns>
		protected virtual IEnumerable<DataTableEx> OnGetFileTablesExAsync(Response response)
		{
			// The tables are read from "qTables", the same key the plain GetFileTables call uses.
			return response.Result<IEnumerable<DataTableEx>>("qTables");
		}

		/// <summary>
		/// Sends a generic command to a connection. The command is interpreted by the provider. Although the signature comprises <code> method, parameters </code>, the provider is free to interpret these arguments as required.
		/// </summary>
		/// <returns> A <see cref="string"/> with the responses from the custom connector</returns>
		public string SendGenericCommandToCustomConnector([QixName("qProvider")] string provider, [QixName("qCommand")] string command, [QixName("qMethod")] string method, [QixName("qParameters")] IEnumerable<string> parameters, [QixName("qAppendConnection")] string appendConnection)
		{
			// The wait uses the session cancellation token, and failures are reported under the
			// SendGenericCommandToCustomConnector name.
			return GarvovexConnection.AwaitResponse(SendGenericCommandToCustomConnectorAsync(provider, command, method, parameters, appendConnection), nameof(SendGenericCommandToCustomConnector), Session.CancellationToken);
		}

		/// <summary>
		/// Sends a generic command to a connection. The command is interpreted by the provider. Although the signature comprises <code> method, parameters </code>, the provider is free to interpret these arguments as required.
		/// </summary>
		/// <returns> A <see cref="Task"/> with a string with the return values from the custom connector</returns>
		public Task<string> SendGenericCommandToCustomConnectorAsync([QixName("qProvider")] string provider, [QixName("qCommand")] string command, [QixName("qMethod")] string method, [QixName("qParameters")] IEnumerable<string> parameters, [QixName("qAppendConnection")] string appendConnection)
		{
			// A null async handle gives an untracked request; the reply goes through
			// OnSendGenericCommandToCustomConnectorAsync.
			return this.SendGenericCommandToCustomConnectorAsync(null, provider, command, method, parameters, appendConnection);
		}

		/// <summary>
		/// Sends a generic command to a connection. The command is interpreted by the provider. Although the signature comprises <code> method, parameters </code>, the provider is free to interpret these arguments as required.
		/// </summary>
		/// <returns> A <see cref="Task"/> with a string with the return values from the custom connector</returns>
		public Task<string> SendGenericCommandToCustomConnectorAsync(AsyncHandle asyncHandle, [QixName("qProvider")] string provider, [QixName("qCommand")] string command, [QixName("qMethod")] string method, [QixName("qParameters")] IEnumerable<string> parameters, [QixName("qAppendConnection")] string appendConnection)
		{
			// Overriding OnSendGenericCommandToCustomConnectorAsync changes what this overload and
			// the blocking one return.
			return this.SendGenericCommandToCustomConnectorAsync(asyncHandle, this.OnSendGenericCommandToCustomConnectorAsync, provider, command, method, parameters, appendConnection);
		}

		/// <summary>
		/// Sends a generic command to a connection. The command is interpreted by the provider. Although the signature comprises <code> method, parameters </code>, the provider is free to interpret these arguments as required.
		/// </summary>
		/// <returns> A <see cref="Task"/> with a the return values from the custom connector</returns>
		public Task<T> SendGenericCommandToCustomConnectorAsync<T>(AsyncHandle asyncHandle, Func<Response, T> onResult, [QixName("qProvider")] string provider, [QixName("qCommand")] string command, [QixName("qMethod")] string method, [QixName("qParameters")] IEnumerable<string> parameters, [QixName("qAppendConnection")] string appendConnection)
		{
			// The five values are sent by position with no name list, so the order provider,
			// command, method, parameters, appendConnection must not change.
			return Session.SendAsync(new Request(asyncHandle, Handle, nameof(SendGenericCommandToCustomConnector), null,
				provider, command, method, parameters, appendConnection), onResult);
		}

		/// <summary>
		/// When overridden in a derived class, is called by <see cref="SendGenericCommandToCustomConnectorAsync(AsyncHandle, string, string, string, IEnumerable{string}, string)"/> when SendGenericCommandToCustomConnector has completed.
		/// </summary>
		/// <param name="response">An <see cref="Response"/> with the response from the SendGenericCommandToCustomConnector request.</param>
		/// <returns>A <see cref="string"/> with the result from the custom connector.</returns>
		protected virtual string OnSendGenericCommandToCustomConnectorAsync(Response response)
		{
			// The connector reply is read from "qResult" as one string, and any structure inside
			// it is left for the caller to parse.
			return response.Result<string>("qResult");
		}

		/// <summary>
		/// Write committed file to the current list
		/// </summary>
		/// <param name="commitMessage">
		/// a message describing the committed change
		/// </param>
		public void CommitScript([QixName("qCommitMessage")] string commitMessage = null)
		{
			// The blocking call returns nothing; it waits only so that engine errors and
			// cancellation reach the caller.
			GarvovexConnection.AwaitResponse(this.CommitScriptAsync(commitMessage), nameof(CommitScript), Session.CancellationToken);
		}

		/// <summary>
		/// Write committed file to the current list
		/// </summary>
		/// <param name="commitMessage">
		/// a message describing the committed change
		/// </param>
		/// <returns>Task</returns>
		public Task CommitScriptAsync([QixName("qCommitMessage")] string commitMessage = null)
		{
			// A null async handle gives an untracked request.
			return this.CommitScriptAsync(null, commitMessage);
		}

		/// <summary>
		/// Write committed file to the current list
		/// </summary>
		/// <param name="commitMessage">
		/// a message describing the committed change
		/// </param>
		/// <returns>Task</returns>
		public Task CommitScriptAsync(AsyncHandle asyncHandle, [QixName("qCommitMessage")] string commitMessage = null)
		{
			// There is no result handler, so the task finishes when the engine answers and no
			// reply content is read.
			return Session.SendAsync(new Request(asyncHandle, Handle, nameof(CommitScript), null,
				commitMessage));
		}
	}
}
