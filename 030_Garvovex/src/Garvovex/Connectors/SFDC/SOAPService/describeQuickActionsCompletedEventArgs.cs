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
	public class describeQuickActionsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
	{
		private object[] results;

		internal describeQuickActionsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
				base(exception, cancelled, userState)
		{
			this.results = results;
		}

		/// <remarks/>
		public DescribeQuickActionResult[] Result
		{
			get
			{
				this.RaiseExceptionIfNecessary();
				return ((DescribeQuickActionResult[])(this.results[0]));
			}
		}
	}
}
