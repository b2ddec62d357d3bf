/*
 * Presentation settings for a distribution plot, pairing which components are visible with the
 * data point settings. The default is the Points_box choice plus a fresh DataPoint that carries
 * its own defaults.
 */
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client.Visualizations.DistributionplotComponents
{
	public class PresentationSettings : AbstractStructure, IPresentationSettings
	{
		[JsonProperty("visibleComponents")]
		public PresentationSettingsVisibleComponents VisibleComponents
		{
			get { return Get<PresentationSettingsVisibleComponents>("visibleComponents"); } 
			set { Set("visibleComponents", value); }
		}

		[JsonProperty("dataPoint")]
		public DataPoint DataPoint
		{
			get { return Get<DataPoint>("dataPoint"); } 
			set { Set("dataPoint", value); }
		}

		public PresentationSettings()
		{
			Set("visibleComponents", PresentationSettingsVisibleComponents.Points_box);
			Set("dataPoint", new DataPoint());
		}
	}
}
