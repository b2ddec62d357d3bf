using System;
using System.ComponentModel;
using System.CodeDom.Compiler;
using System.Diagnostics;

namespace Garvovex.Connectors.SFDC.SOAPService
{

	/// <remarks/>
	[GeneratedCodeAttribute("System.Web.Services", "4.0.30319.34209")]
	[DebuggerStepThroughAttribute()]
	[DesignerCategoryAttribute("code")]
	public class describeAvailableQuickActionsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
	{
		private object[] results;

		internal describeAvailableQuickActionsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
				base(exception, cancelled, userState)
		{
			this.results = results;
		}

		/// <remarks/>
		public DescribeAvailableQuickActionResult[] Result
		{
			get
			{
				this.RaiseExceptionIfNecessary();
				return ((DescribeAvailableQuickActionResult[])(this.results[0]));
			}
		}
	}
}
