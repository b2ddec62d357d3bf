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
	public class retrieveQuickActionTemplatesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
	{
		private object[] results;

		internal retrieveQuickActionTemplatesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
				base(exception, cancelled, userState)
		{
			this.results = results;
		}

		/// <remarks/>
		public QuickActionTemplateResult[] Result
		{
			get
			{
				this.RaiseExceptionIfNecessary();
				return ((QuickActionTemplateResult[])(this.results[0]));
			}
		}
	}
}
