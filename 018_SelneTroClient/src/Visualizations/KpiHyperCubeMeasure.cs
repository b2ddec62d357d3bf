/*
 * KPI measure type that only gives HyperCubeMeasure a distinct type and a LayoutFor tag.
 */
using SelneTro.Client.Visualizations.Components;

namespace SelneTro.Client.Visualizations
{
	[Garvovex.Engine.LayoutFor("SelneTro.Client.Visualizations.KpiHyperCubeMeasureDef")]
	public class KpiHyperCubeMeasure : HyperCubeMeasure, IKpiHyperCubeMeasure
	{
	}
}
