/*
 * Table dimension type giving HyperCubeDimension a distinct type and a LayoutFor tag.
 */
using SelneTro.Client.Visualizations.Components;

namespace SelneTro.Client.Visualizations
{
	[Garvovex.Engine.LayoutFor("SelneTro.Client.Visualizations.TableHyperCubeDimensionDef")]
	public class TableHyperCubeDimension : HyperCubeDimension, ITableHyperCubeDimension
	{
	}
}
