/*
 * Table measure type giving HyperCubeMeasure a distinct type and a LayoutFor tag.
 */
using SelneTro.Client.Visualizations.Components;

namespace SelneTro.Client.Visualizations
{
	[Garvovex.Engine.LayoutFor("SelneTro.Client.Visualizations.TableHyperCubeMeasureDef")]
	public class TableHyperCubeMeasure : HyperCubeMeasure, ITableHyperCubeMeasure
	{
	}
}
