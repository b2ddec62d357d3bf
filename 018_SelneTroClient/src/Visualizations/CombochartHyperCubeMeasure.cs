/*
 * Combo chart measure type that adds nothing to HyperCubeMeasure beyond its own type identity and
 * LayoutFor tag.
 */
using SelneTro.Client.Visualizations.Components;

namespace SelneTro.Client.Visualizations
{
	[Garvovex.Engine.LayoutFor("SelneTro.Client.Visualizations.CombochartHyperCubeMeasureDef")]
	public class CombochartHyperCubeMeasure : HyperCubeMeasure, ICombochartHyperCubeMeasure
	{
	}
}
