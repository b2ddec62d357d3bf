namespace SelneTro.Client.Visualizations
{


}
