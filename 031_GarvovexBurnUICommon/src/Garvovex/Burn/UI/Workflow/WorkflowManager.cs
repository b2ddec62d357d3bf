/*
 * Runs one Windows Workflow Foundation activity in a WorkflowApplication and lets the UI resume
 * its bookmarks. StartWorkflow checks that the activity and the required flow-tool dependencies
 * are present, creates the application with Unloaded and unhandled-exception handlers, then starts
 * it without waiting. Once the application unloads, UnloadedWorkflow stays true, and StopWorkflow
 * and RunBookmark then do nothing.
 */
using System;
using System.Activities;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.UI.Workflow
{
	[Export(typeof (IWorkflowManager))]
	public class WorkflowManager : IWorkflowManager
	{
		private readonly IFlowTools _flowTools;

		/// <summary>
		/// Null until StartWorkflow passes validation; a later successful call replaces it.
		/// </summary>
		private WorkflowApplication _workflowApplication;

		public bool UnloadedWorkflow { get; private set; }

		[ImportingConstructor]
		public WorkflowManager(IFlowTools flowTools)
		{
			_flowTools = flowTools;
			UnloadedWorkflow = false;
		}

		/// <summary>
		///   When called it will stop the Workflow and call terminate
		/// </summary>
		public void StopWorkflow()
		{
			// Terminate is skipped before any start and after the workflow has unloaded.
			if (!UnloadedWorkflow && _workflowApplication != null)
			{
				_workflowApplication.Terminate("User exited application");
			}
        }

        /// <summary>
        ///   Starts execution of the specified activity.
        /// </summary>
        public bool StartWorkflow(Activity activity)
		{
			// If validation fails, it returns false without creating an application.
			if (!ValidateStartWorkflowParameters(activity)) return false;

			CreateWorkflowApplication(activity);

			RegisterOnUnhandledException(_flowTools.BootstrapperApp);

			// BeginRun returns at once, and the empty callback ignores the end of the begin call.
			_workflowApplication.BeginRun(x => { }, null);
			return true;
		}

		private void CreateWorkflowApplication(Activity activity)
		{
			// The empty dictionary passes no input arguments to the activity.
			_workflowApplication = new WorkflowApplication(activity, new Dictionary<string, object>
			{
			})
			{
				Unloaded = Unloaded
			};
		}

		private bool ValidateStartWorkflowParameters(Activity activity)
		{
			if (activity == null ||
				_flowTools.BootstrapperApp == null ||
				_flowTools.BurnLogger == null ||
				_flowTools.ValidationManager == null ||
				_flowTools.FeatureHandler == null ||
				_flowTools.PropertyHandler == null ||
				_flowTools.SystemDependencyManager == null ||
				_flowTools.IsolatedStorageManager == null ||
				_flowTools.BootstrapperApp.ResourceHandler == null)
			{
				// The failure is logged only when a logger can be reached; either way the method
				// returns false.
				if (_flowTools.BootstrapperApp != null && _flowTools.BurnLogger != null)
				{
					_flowTools.BurnLogger.AppendToLog("Failed to start workflow due to null dependencies.");
				}

				return false;
			}

			return true;

		}

		private void RegisterOnUnhandledException(IBootstrapperApp bootstrapperApp)
		{
			// The message goes to the bootstrapper's Logger when there is one, and always to the
			// console. Returning Cancel makes the runtime cancel the workflow instead of
			// terminating or aborting it.
			_workflowApplication.OnUnhandledException = args =>
			{
				var message = "Unhandled exception in workflow: " + args.UnhandledException.Message;

				if (bootstrapperApp.Logger != null)
				{
					bootstrapperApp.Logger.AppendToLog(message);
				}
				Console.WriteLine(message);
				return UnhandledExceptionAction.Cancel;
			};
		}

		private void Unloaded(WorkflowApplicationEventArgs workflowApplicationEventArgs)
		{
			UnloadedWorkflow = true;
		}

		/// <summary>
		/// Returns false before a start or after unload. ResumeBookmark's result is discarded, so
		/// true means only that the resume was attempted, not that a bookmark with that name
		/// existed.
		/// </summary>
		public bool RunBookmark(string bookmarkName, object message)
		{
			if (_workflowApplication == null || UnloadedWorkflow)
			{
				return false;
			}

			_workflowApplication.ResumeBookmark(bookmarkName, message);

			return true;
		}
	}
}
