using System.Security;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.Common.Sense.Config;
using Garvovex.Burn.Common.Sense.Config.Navigation;
using Garvovex.Burn.Flow.Common.ActionFlows;

namespace Garvovex.Burn.Flow.Sense.Desktop
{
	/// <summary>
	/// Applies the desktop install and sets CustomPath from the chosen paths before the base apply
	/// runs.
	/// </summary>
	public class DesktopApplyFlow : ApplyFlow
	{
		private readonly DesktopApplyFlowConfig _applyFlowConfig;
		public DesktopApplyFlow(IFlowTools flowTools, DesktopApplyFlowConfig applyFlowConfig) : base(flowTools, applyFlowConfig)
		{
			_applyFlowConfig = applyFlowConfig;
		}

		public override void Execute()
		{
			if (!SetupHasRun)
				Setup();

			// Takes care of custom installation.
			var currentStorageDir = FlowTools.PropertyHandler.GetStringProperty("STORAGEPATH");
			var currentInstallDir = FlowTools.PropertyHandler.GetStringProperty("INSTALLDIR");

			// Any difference between the configured paths and the current STORAGEPATH or
			// INSTALLDIR properties counts as a custom install. A mismatch in either one is
			// enough.
			if (!_applyFlowConfig.DesktopMsiProperties.Storagedir.Equals(currentStorageDir)
				|| !_applyFlowConfig.DesktopMsiProperties.Installdir.Equals(currentInstallDir))
			{
				// If here, custom installation is selected. Let's set CustomPath to true.
				_applyFlowConfig.DesktopMsiProperties.CustomPath = "1";
				UpdateProperties();
			}

			// Takes care of upgrades.
			// If the property InstalledVersion is populated, then this is an upgrade which should use the old paths.
			if (!string.IsNullOrEmpty(_applyFlowConfig.ProductConfig.InstalledVersion))
			{
				// This runs after the custom-path check, so an upgrade always clears CustomPath,
				// even when the paths differ. That keeps the old install locations.
				_applyFlowConfig.DesktopMsiProperties.CustomPath = string.Empty;
				UpdateProperties();
			}

			// The base apply runs last so it picks up the rebuilt property dictionaries.
			base.Execute();
		}

		protected override void SerializeMsiProperties(string serializationPath)
		{
			// Saves the desktop-specific property set, which includes CustomPath and both paths.
			FlowTools.FileDataAccess.SaveEntity(serializationPath, _applyFlowConfig.DesktopMsiProperties);
		}

		private void UpdateProperties()
		{
			// The properties in crucial places, such as the FlowConfig, need to be updated.
			// In this case, the way we want it updated we need to recreate the recerences.

			var propertyRetriever = FlowTools.MsiPropertyRetriever;
			// The dictionaries are rebuilt from CommonMsiProperties, so a CustomPath change
			// becomes visible to the apply. Without this step the earlier values would be used.
			FlowConfig.StringProperties = propertyRetriever.GetPropertyDictionary<string>(FlowConfig.CommonMsiProperties);
			FlowConfig.BoolProperties = propertyRetriever.GetPropertyDictionary<bool>(FlowConfig.CommonMsiProperties);
			FlowConfig.SecureStringProperties = propertyRetriever.GetPropertyDictionary<SecureString>(FlowConfig.CommonMsiProperties);
		}
	}
}
